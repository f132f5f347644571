/*
 * Runs the Markdown2Html program in-process and checks the page it writes. The page must hold the
 * rendered heading, list item and inline code, with the flags' background, text and scrollbar
 * colours in its styles. Without /color, no file is written.
 */
using System.IO;
using Xunit;

namespace Suite.Tests
{
    public class Markdown2HtmlTests
    {
        private static void Run(params string[] args)
        {
            // Invokes the entry point with the flags as Main's string array.
            System.Reflection.Assembly.Load("Markdown2Html").EntryPoint.Invoke(null, new object[] { args });
        }

        [Fact]
        public void WritesStyledPageWithRenderedMarkdown()
        {
            string output = Path.GetTempFileName();
            Run("/markdownContent", "# Title\n\n- item\n\n`x`", "/htmlOutPath", output, "/background", "#101010", "/color", "#fafafa", "/scrollbarcolor", "#555");
            string html = File.ReadAllText(output);
            Assert.Contains("<h1>Title</h1>", html);
            Assert.Contains("<li>item</li>", html);
            Assert.Contains("<code>x</code>", html);
            Assert.Contains("background-color: #101010; color: #fafafa;", html);
            Assert.Contains("background-color: #555;", html);
        }

        [Fact]
        public void MissingColorWritesNothing()
        {
            // Unlike GetTempFileName, this path does not yet exist, so File.Exists shows whether
            // the program wrote anything.
            string output = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".html");
            Run("/markdownContent", "# Title", "/htmlOutPath", output, "/background", "#101010");
            Assert.False(File.Exists(output));
        }
    }
}
