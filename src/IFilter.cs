/*
 * Defines the single-file test that every filter in the copy loop must pass.
 */
using System.IO;

namespace cacheCopy.filters
{
    interface IFilter
    {
        bool checkFile(FileInfo file);
    }
}
