/*
 * Abstracts the directory checks the version service runs so a substitute can be injected.
 */
using System.IO;

namespace Telerik.NETCore.VersionService.Helpers
{
    public interface IFileOperator
    {
        bool CheckDirectoryExists(string directoryName);

        DirectoryInfo[] GetDirectories(DirectoryInfo directoryInfo);
    }
}
