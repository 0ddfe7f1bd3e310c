/*
 * Wraps a FileInfo to expose its last write time in UTC; a null FileInfo yields null rather than
 * throwing.
 */
using System;
using System.IO;
using Telerik.TestStudio.Interfaces.Storage.Local;

namespace Telerik.TestStudio.Shared.Storage.Local
{
    public class FileMetadata : IFileMetadata
    {
        private readonly FileInfo _fileInfo;

        public DateTime? LastWriteTimeUtc
        {
            get
            {
                return _fileInfo?.LastWriteTimeUtc;
            }
        }

        public FileMetadata(FileInfo fileInfo) {
            _fileInfo = fileInfo;
        }
    }
}
