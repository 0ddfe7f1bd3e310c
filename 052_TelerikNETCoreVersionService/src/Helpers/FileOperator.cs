/*
 * Passes the two file-system calls the version service needs straight to Directory.Exists and
 * DirectoryInfo.GetDirectories, so tests can replace them.
 */
using System.IO;

namespace Telerik.NETCore.VersionService.Helpers
{
    internal class FileOperator : IFileOperator
    {
        public bool CheckDirectoryExists(string directoryName)
        {
            return Directory.Exists(directoryName);
        }

        public DirectoryInfo[] GetDirectories(DirectoryInfo directoryInfo)
        {
            return directoryInfo.GetDirectories();
        }
    }
}
