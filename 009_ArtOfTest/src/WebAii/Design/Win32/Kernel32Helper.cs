using System.Collections.Generic;
using System.IO;

namespace Telerik.TestingFramework.Interop.Win32
{
    /// <summary>
    /// File enumeration as the Win32 FindFirstFile/FindNextFile pair gives it: one entry (name and attributes) for
    /// each file or folder that matches a path with a wildcard pattern.
    /// </summary>
    public static class Kernel32Helper
    {
        /// <summary>
        /// One match: its attributes and its name without the folder.
        /// </summary>
        public struct FindData
        {
            public FileAttributes dwFileAttributes;
            public string cFileName;
        }

        /// <summary>
        /// Enumerates the entries of a folder that match the pattern of a path such as "C:\Lists\*.aiilist";
        /// none when the folder is missing.
        /// </summary>
        public static IEnumerable<FindData> EnumFiles(string filter)
        {
            DirectoryInfo folder = new DirectoryInfo(Path.GetDirectoryName(filter));
            if (!folder.Exists)
                yield break;

            foreach (FileSystemInfo entry in folder.EnumerateFileSystemInfos(Path.GetFileName(filter)))
            {
                yield return new FindData { dwFileAttributes = entry.Attributes, cFileName = entry.Name };
            }
        }
    }
}
