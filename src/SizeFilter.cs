/*
 * Accepts a file whose length lies in a byte range, with a zero bound on either side left open; a
 * negative bound fails every branch.
 */
using System.IO;

namespace cacheCopy.filters
{
    class SizeFilter : IFilter
    {
        int minSize { set; get; }
        int maxSize { set; get; }

        public SizeFilter(int minSize)
        {
            this.minSize = minSize;
        }

        public bool checkFile(FileInfo file)
        {                 
           if (minSize >= 0 && maxSize >= 0 && file.Length >= minSize && file.Length <= maxSize)
            {
                return true;
            }

            // For example, with minSize 100 and maxSize 0, a 500-byte file fails the first test
            // but passes here.
            if (minSize >= 0 && maxSize == 0 && file.Length >= minSize)
            {
                return true;
            }

            if (minSize == 0 && maxSize >= 0 && file.Length <= maxSize)
            {
                return true;
            }

            return false;
        }
    }
}
