// Stand-in for the maker's utility library DelftTools.Utils: file and path helpers.
using System.IO;

namespace DelftTools.Utils.IO
{
    public static class FileUtils
    {
        /// <summary>True for a path that is not rooted; null is no path and so not relative.</summary>
        public static bool PathIsRelative(string path)
        {
            return path != null && !Path.IsPathRooted(path);
        }
    }
}
