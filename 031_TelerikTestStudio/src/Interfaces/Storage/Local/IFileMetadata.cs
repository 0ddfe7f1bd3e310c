/*
 * File metadata with a nullable UTC last-write time.
 */
namespace Telerik.TestStudio.Interfaces.Storage.Local
{
    using System;

    public interface IFileMetadata
    {
        DateTime? LastWriteTimeUtc { get; }
    }
}
