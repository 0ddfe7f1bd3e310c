/*
 * Turns an absolute path into one relative to a root folder by letting System.Uri compute the
 * relative form and converting it back to local path syntax.
 */
using System;
using System.IO;

namespace CompareDirectories
{
    public static class FileSystemHelpers
    {
        public static string MakeRelativePath(string rootPath, string path)
        {
            // Without the trailing separator, the root would be treated as a file. The result
            // would then start with the root folder's own name: C:\a and C:\a\b give a\b rather
            // than b.
            rootPath = AddTrailingSlash(rootPath);

            var rootUri = new Uri(rootPath);
            var pathUri = new Uri(path);

            var rel = Uri.UnescapeDataString(rootUri.MakeRelativeUri(pathUri).ToString()).Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);

            return rel;
        }

        public static string AddTrailingSlash(string path)
        {
            return path.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        }
    }
}
