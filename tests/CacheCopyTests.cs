/*
 * Builds real files in fresh temp folders and checks the program's end-to-end copy and exit codes.
 * It also checks each filter's accept, reject and throw cases directly.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using cacheCopy.filters;
using Xunit;

namespace cacheCopy.Tests
{
    public class CacheCopyTests
    {
        /// <summary>
        /// A GUID name gives each call its own empty folder.
        /// </summary>
        static string tempDir()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        }

        /// <summary>
        /// Writes a blank square bitmap in the given format, so file size grows with side.
        /// </summary>
        static void image(string path, int side, ImageFormat format)
        {
            using (var bitmap = new Bitmap(side, side))
            {
                bitmap.Save(path, format);
            }
        }

        [Fact]
        public void copiesLargeJpegsOnly()
        {
            // Target is a nested folder that does not yet exist, so Main must create it.
            string cache = tempDir(), target = Path.Combine(tempDir(), "out");
            image(Path.Combine(cache, "big"), 300, ImageFormat.Jpeg);
            image(Path.Combine(cache, "small"), 1, ImageFormat.Jpeg);
            // This PNG is large enough to pass the size filter and must be dropped by the JPEG
            // filter.
            image(Path.Combine(cache, "png"), 1000, ImageFormat.Png);
            Assert.Equal(0, Program.Main(new[] { cache, target, "1000" }));
            // Only the large JPEG survives both filters, and it is renamed with a .jpg extension.
            Assert.Equal(new[] { "big.jpg" }, Directory.GetFiles(target).Select(Path.GetFileName));
            // A non-numeric minimum size must fail with exit code 1.
            Assert.Equal(1, Program.Main(new[] { cache, target, "many" }));
        }

        [Fact]
        public void jpegFilterRejectsUndecodableAndThrowsOnUnreadable()
        {
            string dir = tempDir(), path = Path.Combine(dir, "fake");
            File.WriteAllBytes(path, new byte[] { 0xFF, 0xD8, 0xFF, 0 });
            Assert.False(new JpegFilter().checkFile(new FileInfo(path)));
            // A missing file is expected to raise ApplicationException, which Main catches per
            // file.
            Assert.Throws<ApplicationException>(() => new JpegFilter().checkFile(new FileInfo(Path.Combine(dir, "missing"))));
        }

        [Fact]
        public void sizeFilterAcceptsFromMinSize()
        {
            string path = Path.Combine(tempDir(), "data");
            File.WriteAllBytes(path, new byte[10]);
            // The bound is inclusive: a 10-byte file passes at 10 and fails at 11.
            Assert.True(new SizeFilter(10).checkFile(new FileInfo(path)));
            Assert.False(new SizeFilter(11).checkFile(new FileInfo(path)));
        }
    }
}
