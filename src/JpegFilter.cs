/*
 * Accepts a file as JPEG only if its first three bytes match the JPEG start marker and
 * System.Drawing can also load it as an image. A file that fails decoding is rejected, while
 * failing to open or read it raises an ApplicationException instead.
 */
using System;
using System.Linq;
using System.IO;
using System.Drawing;

namespace cacheCopy.filters
{
    class JpegFilter : IFilter
    {
        public bool checkFile(FileInfo file)
        {
            byte[] jpegFirstBytes = new byte[] { 0xFF, 0xD8, 0xFF };
            byte[] fileFirstBytes = new byte[jpegFirstBytes.Length];
            try
            {
                using (var fs = new FileStream(file.FullName, FileMode.Open, FileAccess.Read))
                {
                    // A file shorter than three bytes leaves trailing zeros in the buffer, so the
                    // comparison below fails.
                    fs.Read(fileFirstBytes, 0, fileFirstBytes.Length);
                }
                if (!jpegFirstBytes.SequenceEqual(fileFirstBytes))
                {
                    return false;
                }

                try
                {
                    Image img = Image.FromFile(file.FullName);
                    img.Dispose();
                }
                catch (Exception)
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                throw new ApplicationException("Could not read file:" + file.Name);
            }

        }
    }
}
