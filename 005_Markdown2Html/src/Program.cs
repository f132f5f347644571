/*
 * Turns Markdown passed on the command line into a full HTML page and writes it to a file. Main
 * reads slash-prefixed flags, each taking the next argument as its value. It renders the Markdown
 * with Markdig and wraps it in a page whose CSS takes the background, text and scrollbar colours
 * from those flags.
 */
using System.IO;
using Markdig;

namespace Markdown2Html
{
    class Program
    {
        static void Main(string[] args)
        {
            string markdownContent = string.Empty;
            string htmlOutPath = string.Empty;
            string background = string.Empty;
            string color = string.Empty;
            string scrollbarcolor = string.Empty;
            string scrollbarhovercolor = string.Empty;

            // If a flag appears twice, the later value wins. Each value is also checked as a
            // command, but it matches nothing unless it equals a flag name.
            for (int i = 0; i < args.Length; i++)
            {
                string command = args[i];
                if (command == "/markdownContent") 
                    markdownContent = args[i + 1];
                if (command == "/htmlOutPath") 
                    htmlOutPath = args[i + 1];
                if (command == "/background") 
                    background = args[i + 1];
                if (command == "/color") 
                    color = args[i + 1];
                if (command == "/scrollbarcolor") 
                    scrollbarcolor = args[i + 1];
                if (command == "/scrollbarhovercolor") 
                    scrollbarhovercolor = args[i + 1];
            }

            // Nothing is written without an output path, background and colour. Markdown and
            // scrollbar colours may stay empty, so empty Markdown gives a page with an empty body.
            if(string.IsNullOrEmpty(htmlOutPath) || string.IsNullOrEmpty(background) || string.IsNullOrEmpty(color)) 
                return;

            string html = Markdig.Markdown.ToHtml(markdownContent);

            // Doubled braces become literal CSS braces. Single braces insert the flag values and
            // the rendered HTML without escaping.
            string updatedhtml = $@"
            <!DOCTYPE html>
            <html>
            <head>
            <meta charset='utf-8'>
            <style>
            body {{ font-family: 'Tahoma', sans-serif; padding: 0px; line-height: 1.6; background-color: {background}; color: {color}; }}
            ::-webkit-scrollbar {{
                width: 5px;
                height: 5px;
                background:transparent;
            }}
            ::-webkit-scrollbar-track {{
                background: transparent;
                margin: 0px 4px 0px 4px;
            }}
            ::-webkit-scrollbar-thumb {{
                background-color: {scrollbarcolor};
                border-radius: 3px;
            }}
            ::-webkit-scrollbar-thumb:hover {{
                background-color: {scrollbarhovercolor};
            }}
            .hidden-scrollbar::-webkit-scrollbar {{
                display: none;
            }}
            .hidden-scrollbar {{
                scrollbar-width: none;
            }}
            pre {{ background: #f4f4f4; padding: 10px; border-radius: 5px; }}
            code {{ background: #eee; padding: 2px 4px; border-radius: 3px; }}
            </style>
            </head>
            <body>
            {html}
            </body>
            </html>";

            // Replaces any existing file at that path.
            File.WriteAllText(htmlOutPath, updatedhtml);
        }
    }
}
