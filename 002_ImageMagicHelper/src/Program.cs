/*
 * Reads source and destination paths from command-line flags and, for operation type 1, loads the
 * source image with Magick.NET and writes it to the destination path.
 */
using ImageMagick;

namespace ImageMagicHelper
{
    class Program
    {
        static void Main(string[] args)
        {
            var srcFilePath = string.Empty;
            var destFilePath = string.Empty;
            var optType = 1;

            // Each flag takes the next argument as its value, so a repeated flag keeps its last
            // value.
            for (var x = 0; x < args.Length; x ++)
            {
                var arg = args[x];
                if (arg == "/src")
                {
                    srcFilePath = args[x + 1];
                }
                if (arg == "/dest")
                {
                    destFilePath = args[x + 1];
                }
                if (arg == "/optType")
                {
                    optType = int.Parse(args[x + 1]);
                }
            }

            // Missing either path ends the program silently.
            if (string.IsNullOrEmpty(srcFilePath) || string.IsNullOrEmpty(destFilePath)) { return; }

            // Any optType other than the default 1 does nothing.
            if (optType == 1) // just convert
            {
                using (MagickImage image = new MagickImage(srcFilePath))
                {
                    image.Write(destFilePath);
                }
            }
        }
    }
}
