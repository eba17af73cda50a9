/*
 * Validates the three arguments and then walks the top-level files of the cache folder. Each file
 * goes through the filters, and accepted files are copied into the target folder under a .jpg
 * name.
 */
using System;
using System.IO;
using cacheCopy.filters;

namespace cacheCopy
{
    static class Program
    {
        // Copies each file of the cache folder that every filter accepts into the target folder.
        public static int Main(string[] args)
        {
            int minSize = 0;
            // An unparsable size or a missing cache folder ends the run with exit code 1.
            if (args.Length != 3 || !Directory.Exists(args[0]) || !int.TryParse(args[2], out minSize))
            {
                Console.Error.WriteLine("usage: cacheCopy <cacheFolder> <targetFolder> <minSize>");
                return 1;
            }
            IFilter[] filters = { new SizeFilter(minSize), new JpegFilter() };
            Directory.CreateDirectory(args[1]);
            foreach (FileInfo file in new DirectoryInfo(args[0]).GetFiles())
            {
                try
                {
                    // TrueForAll stops at the first rejecting filter, so the JPEG check only runs
                    // on files that passed the size check.
                    if (Array.TrueForAll(filters, f => f.checkFile(file)))
                    {
                        // "big" becomes "big.jpg", and any existing copy is overwritten.
                        file.CopyTo(Path.Combine(args[1], Path.ChangeExtension(file.Name, ".jpg")), true);
                        Console.WriteLine(file.Name);
                    }
                }
                catch (ApplicationException e)
                {
                    // A filter failure on one file is reported, and the loop goes on with the next
                    // file.
                    Console.Error.WriteLine(e.Message);
                }
            }
            return 0;
        }
    }
}
