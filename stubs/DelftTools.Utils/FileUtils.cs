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

        public static void DeleteIfExists(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            else if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }

        /// <summary>Creates the directory when it is missing; with deleteIfExists an existing one is emptied first.</summary>
        public static void CreateDirectoryIfNotExists(string path, bool deleteIfExists)
        {
            if (deleteIfExists && Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
            Directory.CreateDirectory(path);
        }

        /// <summary>Copies the files and folders in sourcePath into targetPath, except the one at ignorePath.</summary>
        public static void CopyDirectory(string sourcePath, string targetPath, string ignorePath)
        {
            Directory.CreateDirectory(targetPath);
            foreach (var entry in new DirectoryInfo(sourcePath).GetFileSystemInfos())
            {
                var target = Path.Combine(targetPath, entry.Name);
                if (entry.FullName == ignorePath)
                {
                    continue;
                }
                if (entry is DirectoryInfo)
                {
                    CopyDirectory(entry.FullName, target, ignorePath);
                }
                else
                {
                    ((FileInfo)entry).CopyTo(target, true);
                }
            }
        }
    }
}
