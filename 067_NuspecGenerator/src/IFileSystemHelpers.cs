/*
 * File-path operations that package creation relies on, gathered behind an interface so they can
 * be replaced.
 */
namespace NuspecGenerator
{
    public interface IFileSystemHelpers
    {
        void CreateContainingDirectory(string filePath);

        string AddTrailingSlash(string path);

        string MakeRelativePath(string rootPath, string path);

        string GetDirectoryName(string relativePath);

        string GetFileNameWithoutExtension(string assemblyPath);

        string GetExtension(string file);

        string Combine(string directory, string fileName);
    }
}
