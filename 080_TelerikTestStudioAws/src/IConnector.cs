using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

using Telerik.TestStudio.Aws.ObjectModel;

namespace Telerik.TestStudio.Aws
{
    /// <summary>
    /// This is the storage abstraction for the update channel. Operations without a bucket
    /// parameter act on Constants.TestStudioBucket.
    /// </summary>
    public interface IConnector
    {
        /// <summary>
        /// Gets a value that indicates if the connector was created without write API keys.
        /// </summary>
        bool IsReadOnly { get; }

        /// <summary>
        /// Asynchronously returns the TestStudio version manifest.
        /// </summary>
        Task<Manifest> GetVersionManifestAsync();

        /// <summary>
        /// Asynchronously returns the TestStudio stable release notes.
        /// </summary>
        Task<string> GetRelaseNotesAsync();

        /// <summary>
        /// Asynchronously puts the TestStudio stable release notes.
        /// </summary>
        Task<bool> PutReleaseNotesAsync(string notes);

        /// <summary>
        /// Asynchronously uploads a new TestStudio version manifest.
        /// </summary>
        Task<bool> PutVersionManifestAsync(Stream payLoad);

        /// <summary>
        /// Asynchronously uploads a new TestStudio version manifest.
        /// </summary>
        Task<bool> PutVersionManifestAsync(Manifest manifest);

        /// <summary>
        /// Asynchronously uploads a new TestStudio installer by the channel key.
        /// </summary>
        Task<bool> PutInstallerAsync(string channelKey, Stream payLoad);

        /// <summary>
        /// Asynchronously gets the TestStudio installer by the channel key, and saves it to the given path.
        /// </summary>
        /// <param name="channelKey">The channel key (object name) on the bucket that contains the installer.</param>
        /// <param name="localPath">The local path where the file should be saved. The path should contain the filename and extension.</param>
        /// <returns>An async task</returns>
        Task GetInstallerAsync(string channelKey, string localPath);

        /// <summary>
        /// Deletes from the TestStudio bucket and returns true only on HTTP 204.
        /// </summary>
        Task<bool> DeleteObjectAsync(string keyName);

        Task<bool> DeleteObjectAsync(string keyName, string bucketName);

        /// <summary>
        /// Downloads the object to localPath, overwriting any existing file.
        /// </summary>
        Task GetObjectAsync(string keyName, string bucketName, string localPath);

        /// <summary>
        /// Returns the whole object body as a string.
        /// </summary>
        Task<string> GetObjectAsync(string keyName, string bucketName);

        /// <summary>
        /// Returns at most maxKeys keys that come after readFromKey, from a single listing page.
        /// </summary>
        Task<IEnumerable<string>> ListObjectKeysAsync(string readFromKey, int maxKeys, string bucketName);

        /// <summary>
        /// Returns true only on HTTP 200. Set isPublicRead to make the object publicly readable.
        /// </summary>
        Task<bool> PutObjectAsync(string keyName, Stream payLoad, string bucketName, bool isPublicRead = false);

        Task<bool> PutObjectAsync(string keyName, string bodyContent, string bucketName, bool isPublicRead = false);
    }
}
