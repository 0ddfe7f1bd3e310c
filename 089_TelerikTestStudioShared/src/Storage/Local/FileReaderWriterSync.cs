/*
 * Wraps System.IO file and directory calls behind the file reader/writer interface. Whole-file
 * text reads and writes retry on IOException, which includes a file briefly held by another
 * process, and report only the first failure. Directory listing skips reparse points, temp folders
 * are created on demand, and several helpers report exceptions and return false, null or empty
 * results instead of throwing.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Telerik.TestStudio.Interfaces.Storage.Local;
using static ArtOfTest.Common.TraceInfo;

namespace Telerik.TestStudio.Shared.Storage.Local
{
    public class FileReaderWriterSync : IFileReaderWriterSync
    {
        /// <summary>
        /// Shifted left by 2 this gives 40 attempts; with 250 ms between attempts a read or write
        /// keeps trying for about 10 seconds.
        /// </summary>
        private readonly int _maxRetryTime = 10;

        public async Task<string> ReadFileAsync(string path)
        {
            int maxRetries = _maxRetryTime << 2;
            int retry = 0;

            while (retry++ < maxRetries)
            {
                try
                {
                    // file stream access type
                    var fileStreamAccess = System.IO.FileAccess.Read;

                    // file stream share access mode
                    var fileStreamShareMode = System.IO.FileShare.Read;

                    // Sharing Read admits other readers; if another handle has the file open for
                    // writing, Open throws IOException and the loop retries.
                    using (var fs = File.Open(path, FileMode.Open, fileStreamAccess, fileStreamShareMode))
                    using (var sr = new StreamReader(fs))
                    {
                        return await sr.ReadToEndAsync();
                    }
                }
                catch (IOException ex)
                {
                    // Only the first failure is reported so a long wait does not flood the trace;
                    // later failures stay silent.
                    if (retry == 1)
                    {
                        Execution.ReportException(ex);
                    }
                }

                await Task.Delay(250);
            }

            // After all 40 attempts fail the caller gets an empty string, which looks the same as
            // an empty file.
            return string.Empty;
        }

        public async Task<bool> WriteFileAsync(string path, string contents)
        {
            int maxRetries = _maxRetryTime << 2;
            int retry = 0;

            while (retry++ < maxRetries)
            {
                try
                {
                    // Creating the parent folder inside the try means an IOException there is
                    // retried like a failed open.
                    var directoryName = GetDirectoryName(path);
                    if (!DirectoryExists(directoryName))
                    {
                        CreateDirectory(directoryName);
                    }

                    // Create truncates an existing file, and FileShare.None blocks any other
                    // handle while the text is written.
                    using (var fs = File.Open(path, FileMode.Create, FileAccess.Write, FileShare.None))
                    using (var sw = new StreamWriter(fs, Encoding.UTF8))
                    {
                        // Encoding.UTF8 writes a byte order mark first; the StreamReader in
                        // ReadFileAsync detects it and strips it when reading back.
                        await sw.WriteAsync(contents);
                    }

                    return true;
                }
                catch (IOException ex)
                {
                    if (retry == 1)
                    {
                        Execution.ReportException(ex);
                    }
                }

                await Task.Delay(250);
            }

            // False means every attempt hit an IOException; other exception types are not caught
            // and reach the caller.
            return false;
        }

        public bool FileExists(string filename)
        {
            return File.Exists(filename);
        }

        public bool DirectoryExists(string directory)
        {
            return Directory.Exists(directory);
        }

        public bool CreateDirectory(string directory)
        {
            return Directory.CreateDirectory(directory) != null;
        }

        /// <summary>
        /// Returns full paths of immediate subfolders; a missing or reparse-point folder gives an
        /// empty array, and child junctions or links are left out.
        /// </summary>
        public string[] GetDirectories(string directory)
        {
            var dirInfo = new DirectoryInfo(directory);
            if (!dirInfo.Exists || (dirInfo.Attributes & FileAttributes.ReparsePoint) == FileAttributes.ReparsePoint)
            {
                return new string[] { };
            }

            return dirInfo.GetDirectories()
                          .Where(di => (di.Attributes & FileAttributes.ReparsePoint) == 0)
                          .Select(di => di.FullName)
                          .ToArray();
        }

        public string[] GetFiles(string directory)
        {
            return Directory.GetFiles(directory);
        }

        public string[] GetFiles(string directory, string filter)
        {
            return Directory.GetFiles(directory, filter);
        }

        public string PathCombine(params string[] parts)
        {
            return Path.Combine(parts);
        }

        public string GetFileNameWithoutExtension(string fullFilePath)
        {
            return Path.GetFileNameWithoutExtension(fullFilePath);
        }

        public string GetFolderName(string fullPath)
        {
            var di = new DirectoryInfo(fullPath);
            return di != null ? di.Name : string.Empty;
        }

        /// <summary>
        /// A path counts as a directory only if it has the Directory attribute and Directory.Exists
        /// agrees; directories are removed with all their contents.
        /// </summary>
        public bool Delete(string path)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(path);
                if ((fileInfo.Attributes & FileAttributes.Directory) == FileAttributes.Directory &&
                         Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
                else if (File.Exists(path))
                {
                    File.Delete(path);
                }

                // A path that is neither a file nor a directory still returns true; false means an
                // exception was reported.
                return true;
            }
            catch (Exception ex)
            {
                Execution.ReportException(ex);
            }
            return false;
        }

        public string GetFullPath(string path)
        {
            return Path.GetFullPath(path);
        }

        public string GetTempPath()
        {
            var tempPath = Path.GetTempPath();
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }

            return tempPath;
        }

        public string GetTempFileName()
        {
            return Path.GetTempFileName();
        }

        public string GetRandomFileName()
        {
            return Path.GetRandomFileName();
        }

        public string GetDirectoryName(string path)
        {
            return Path.GetDirectoryName(path);
        }

        /// <summary>
        /// Tries up to 10 new GUID-named folders under the temp path and returns the first one that
        /// did not exist; null means all 10 existed or an exception was reported.
        /// </summary>
        public string GetTempDirectory()
        {
            try
            {
                const int MaxNumberOfAttempts = 10;
                for (int attemptIndex = 0; attemptIndex < MaxNumberOfAttempts; attemptIndex++)
                {
                    var directory = Path.Combine(GetTempPath(), Guid.NewGuid().ToString());
                    if (!Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                        return directory;
                    }
                }
            }
            catch (Exception ex)
            {
                Execution.ReportException(ex);
            }
            return null;
        }

        public FileStream OpenRead(string path)
        {
            // ReadWrite sharing lets other processes keep writing while this stream is open; the
            // caller owns the stream and must dispose it.
            return File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        }

        public Task<Stream> SaveFileToStreamAsync(string filename)
        {
            if (FileExists(filename))
            {
                // The whole file is copied into memory with a 16 KB buffer and rewound to 0, so
                // the caller gets a readable stream detached from the closed file and must dispose
                // it.
                var memoryStream = new MemoryStream();
                using (Stream fileStream = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    fileStream.CopyTo(memoryStream, 16384);
                    memoryStream.Seek(0, SeekOrigin.Begin);

                    return Task.FromResult((Stream)memoryStream);
                }
            }
            else
            {
                // A missing file returns a Task holding null, so awaiting the result gives a null
                // stream.
                return Task.FromResult<Stream>(null);
            }
        }

        public async Task<bool> SaveStreamToFileAsync(string filename, Stream stream)
        {
            var directoryName = GetDirectoryName(filename);
            if (!DirectoryExists(directoryName))
            {
                CreateDirectory(directoryName);
            }

            using (Stream fileStream = File.Open(filename, FileMode.Create))
            {
                // The source is rewound first, so it must support seeking; a non-seekable stream
                // throws NotSupportedException.
                stream.Seek(0, SeekOrigin.Begin);
                await stream.CopyToAsync(fileStream, 16384);
            }
            return true;
        }

        /// <summary>
        /// Failures such as an invalid path are reported and give metadata built from null instead
        /// of an exception.
        /// </summary>
        public IFileMetadata GetFileInfo(string path)
        {
            try
            {
                var fileInfo = new FileInfo(path);
                return new FileMetadata(fileInfo);
            }
            catch (Exception ex)
            {
                Execution.ReportException(ex);
                return new FileMetadata(null);
            }
        }

        public bool CheckIfDirectoryIsWritable(string pathToDirectory)
        {
            try
            {
                // DeleteOnClose removes the probe file when the stream closes, so success leaves
                // no file behind; any failure returns false and is reported under the TestStudio
                // trace.
                using (var fileStream = new FileStream(Path.Combine(pathToDirectory, "temp-file-to-delete.tmp"), FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite, 512, FileOptions.DeleteOnClose))
                using (TextWriter writer = new StreamWriter(fileStream))
                {
                    writer.WriteLine("test");
                }

                return true;
            }
            catch (Exception ex)
            {
                ArtOfTest.Common.TraceInfo.TestStudio.ReportException(ex);
                return false;
            }
        }
    }
}
