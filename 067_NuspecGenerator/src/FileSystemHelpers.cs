/*
 * Thin path helpers behind IFileSystemHelpers, so NugetPackageFormatter can take a substitute
 * through its constructor. Most of them forward straight to System.IO.Path.
 */
using System;
using System.IO;

namespace NuspecGenerator
{
    public class FileSystemHelpers : IFileSystemHelpers
    {
        public void CreateContainingDirectory(string filePath)
        {
            var directory = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }

        /// <summary>
        /// Trims every trailing separator and adds exactly one back, so a, a\ and a\\ all become
        /// a\.
        /// </summary>
        public string AddTrailingSlash(string path)
        {
            var trimmedPath = path.TrimEnd(Path.DirectorySeparatorChar);
            return trimmedPath + Path.DirectorySeparatorChar;
        }

        public string MakeRelativePath(string rootPath, string path)
        {
            // Uri.MakeRelativeUri treats a last segment without a slash as a file name. With root
            // C:\bin and path C:\bin\WPF\A.dll, the slash gives WPF\A.dll; without it the result
            // is bin/WPF/A.dll. Both paths must be absolute for Uri.
            rootPath = AddTrailingSlash(rootPath);
            var rootUri = new Uri(rootPath);
            var pathUri = new Uri(path);
            return Uri.UnescapeDataString(rootUri.MakeRelativeUri(pathUri).ToString()).Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
        }

        public string GetDirectoryName(string relativePath)
        {
            return Path.GetDirectoryName(relativePath);
        }

        public string GetFileNameWithoutExtension(string assemblyPath)
        {
            return Path.GetFileNameWithoutExtension(assemblyPath);
        }

        public string GetExtension(string file)
        {
            return Path.GetExtension(file);
        }

        public string Combine(string directory, string fileName)
        {
            return Path.Combine(directory, fileName);
        }
    }




}
