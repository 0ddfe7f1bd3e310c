/*
 * File-system and path operations behind one interface, letting callers list, read, write, create,
 * delete and locate files and folders without calling System.IO directly.
 */
namespace Telerik.TestStudio.Interfaces.Storage.Local
{
    using System.IO;
    using System.Threading.Tasks;

    public interface IFileReaderWriterSync
    {
        string[] GetFiles(string directory);

        string[] GetFiles(string directory, string filter);

        string[] GetDirectories(string directory);

        string PathCombine(params string[] parts);

        IFileMetadata GetFileInfo(string path);

        string GetFileNameWithoutExtension(string fullFilePath);

        string GetFolderName(string fullPath);

        /// <summary>
        /// Text reads and writes are asynchronous, and the write reports success as a Boolean.
        /// </summary>
        Task<string> ReadFileAsync(string path);

        Task<bool> WriteFileAsync(string path, string contents);

        bool FileExists(string filename);

        bool DirectoryExists(string directory);

        bool CreateDirectory(string directory);

        bool Delete(string path);

        string GetFullPath(string path);

        string GetTempPath();

        FileStream OpenRead(string path);

        /// <summary>
        /// Streams move both ways here: a file loaded into a stream, or a stream saved to a file
        /// with a success flag.
        /// </summary>
        Task<Stream> SaveFileToStreamAsync(string filename);

        Task<bool> SaveStreamToFileAsync(string filename, Stream stream);

        string GetTempFileName();

        string GetTempDirectory();

        string GetRandomFileName();

        string GetDirectoryName(string path);

        bool CheckIfDirectoryIsWritable(string pathToDirectory);
    }
}
