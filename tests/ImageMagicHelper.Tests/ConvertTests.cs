/*
 * Runs the ImageMagicHelper program in-process on an 8 by 6 PNG made with Magick.NET, then checks
 * what lands on disk. One test expects the destination's extension to choose the written format.
 * The other expects no new file in the folder when /dest is absent.
 */
using System.IO;
using ImageMagick;
using Xunit;

namespace ImageMagicHelper.Tests
{
    public class ConvertTests
    {
        private static void Run(params string[] args)
        {
            // Calls the assembly's entry point as its Main, with all flags in one string array.
            System.Reflection.Assembly.Load("ImageMagicHelper").EntryPoint.Invoke(null, new object[] { args });
        }

        private static string MakePng()
        {
            string png = Path.Combine(Directory.CreateTempSubdirectory().FullName, "in.png");
            using (var image = new MagickImage(MagickColors.Red, 8, 6))
            {
                image.Write(png, MagickFormat.Png);
            }
            return png;
        }

        [Fact]
        public void WritesPngAsJpegByTheDestinationExtension()
        {
            string png = MakePng();
            string jpg = Path.ChangeExtension(png, ".jpg");
            Run("/src", png, "/dest", jpg, "/optType", "1");
            using (var result = new MagickImage(jpg))
            {
                Assert.Equal(MagickFormat.Jpeg, result.Format);
                // 8 is the width MakePng gave the source, so the converted image keeps its size.
                Assert.Equal(8u, result.Width);
            }
        }

        [Fact]
        public void MissingDestWritesNothing()
        {
            string png = MakePng();
            string dir = Path.GetDirectoryName(png);
            int before = Directory.GetFiles(dir).Length;
            Run("/src", png);
            Assert.Equal(before, Directory.GetFiles(dir).Length);
        }
    }
}
