/*
 * Wraps Amazon S3 access for one default bucket. It reads and writes the version manifest as JSON,
 * the release notes as text and installer files, and it offers plain get, put, delete and list
 * calls for any bucket. Each call builds a request, opens a new AmazonS3Client with the stored
 * credentials in the US East 1 region, sends one request and disposes the client before returning.
 * Puts report success only on HTTP 200 and deletes only on 204, and nothing catches SDK
 * exceptions, so they reach the caller. The only shared state is the credentials and IsReadOnly,
 * both set at construction, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

using Telerik.TestStudio.Aws.ObjectModel;

using Amazon;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.Runtime;

using Newtonsoft.Json;

namespace Telerik.TestStudio.Aws
{
    public class Connector : IConnector
    {
        private readonly IAmazonS3 client;

        private readonly AWSCredentials credentials;

        /// <summary>
        /// Marks the connector read-only through IsReadOnly, which callers can check before trying
        /// a write.
        /// </summary>
        public Connector()
        {
            credentials = new BasicAWSCredentials("", "");
            IsReadOnly = true;
        }

        /// <summary>
        /// Credentials supplied here are used for every request, and the connector reports itself
        /// as writable.
        /// </summary>
        public Connector(string accessKey, string secretKey)
        {
            credentials = new BasicAWSCredentials(accessKey, secretKey);
            IsReadOnly = false;
        }

        public bool IsReadOnly { get; private set; }

        /// <summary>
        /// Downloads the manifest text from the default bucket and turns it into a Manifest with
        /// Json.NET, so the stored JSON must use Manifest's property names.
        /// </summary>
        public async Task<Manifest> GetVersionManifestAsync()
        {
            var manifestJson = await GetObjectAsync(Constants.VersionManifestKey, Constants.TestStudioBucket);
            return JsonConvert.DeserializeObject<Manifest>(manifestJson);
        }

        public async Task<string> GetRelaseNotesAsync()
        {
            return await GetObjectAsync(Constants.ReleaseNotesKey, Constants.TestStudioBucket);
        }

        public async Task<bool> PutReleaseNotesAsync(string notes)
        {
            return await PutObjectAsync(Constants.ReleaseNotesKey, notes);
        }

        public async Task<string> GetInternalRelaseNotesAsync()
        {
            return await GetObjectAsync(Constants.InternalReleaseNotesKey, Constants.TestStudioBucket);
        }

        public async Task<bool> PutInternalReleaseNotesAsync(string notes)
        {
            return await PutObjectAsync(Constants.InternalReleaseNotesKey, notes);
        }

        public async Task<bool> PutVersionManifestAsync(Stream payLoad)
        {
            return await PutObjectAsync(Constants.VersionManifestKey, payLoad);
        }

        /// <summary>
        /// Serializes with Json.NET defaults, which keep Manifest's property names, so
        /// GetVersionManifestAsync reads back the same shape.
        /// </summary>
        public async Task<bool> PutVersionManifestAsync(Manifest manifest)
        {
            var manifestJson = JsonConvert.SerializeObject(manifest);
            return await PutObjectAsync(Constants.VersionManifestKey, manifestJson);
        }

        /// <summary>
        /// The channel key is used as the object key in the default bucket as-is;
        /// Release.DownloadChannelKey chooses one of the manifest's channel keys for this.
        /// </summary>
        public async Task<bool> PutInstallerAsync(string channelKey, Stream payLoad)
        {
            return await PutObjectAsync(channelKey, payLoad);
        }

        /// <summary>
        /// Streams the object straight into the file at localPath, replacing any existing file
        /// (append is false); the call cannot be cancelled.
        /// </summary>
        public async Task GetInstallerAsync(string channelKey, string localPath)
        {
            var request = new GetObjectRequest
            {
                BucketName = Constants.TestStudioBucket,
                Key = channelKey,
            };
            using (var client = new AmazonS3Client(this.credentials, RegionEndpoint.USEast1))
            using (var response = await client.GetObjectAsync(request))
            {
                await response.WriteResponseStreamToFileAsync(localPath, append: false, cancellationToken: CancellationToken.None);
            }
        }

        public async Task<bool> DeleteObjectAsync(string keyName)
        {
            return await DeleteObjectAsync(keyName, Constants.TestStudioBucket);
        }

        public async Task<bool> DeleteObjectAsync(string keyName, string bucketName)
        {
            var gObjectRequest = new DeleteObjectRequest
            {
                BucketName = bucketName,
                Key = keyName,
            };

            using (var client = new AmazonS3Client(this.credentials, RegionEndpoint.USEast1))
            {
                var response = await client.DeleteObjectAsync(gObjectRequest);
                // S3 answers a successful delete with 204 No Content, so any other status gives
                // false.
                return response.HttpStatusCode == HttpStatusCode.NoContent;
            }
        }

        /// <summary>
        /// Returns one page of keys, listed in key order: at most maxKeys keys that sort after
        /// readFromKey. For example, with keys a, b, c, d, readFromKey "b" and maxKeys 1, the
        /// result is only "c". There is no continuation, so callers page by passing the last key
        /// back in.
        /// </summary>
        public async Task<IEnumerable<string>> ListObjectKeysAsync(string readFromKey, int maxKeys, string bucketName)
        {
            var request = new ListObjectsV2Request
            {
                BucketName = bucketName,
                StartAfter = readFromKey,
                MaxKeys = maxKeys,
            };

            using (var client = new AmazonS3Client(this.credentials, RegionEndpoint.USEast1))
            {
                var response = await client.ListObjectsV2Async(request);
                // The Select is deferred, but it reads the S3Objects list that is already
                // downloaded, so enumerating it later does not touch the disposed client.
                return response?.S3Objects.Select(x => x.Key);
            }
        }

        /// <summary>
        /// With isPublicRead the object gets the public-read canned ACL, which lets plain links
        /// like those Release builds fetch it without credentials.
        /// </summary>
        public async Task<bool> PutObjectAsync(string keyName, string bodyContent, string bucketName, bool isPublicRead = false)
        {
            var gObjectRequest = new PutObjectRequest
            {
                BucketName = bucketName,
                Key = keyName,
                ContentBody = bodyContent
            };

            if (isPublicRead)
            {
                gObjectRequest.CannedACL = S3CannedACL.PublicRead;
            }

            using (var client = new AmazonS3Client(this.credentials, RegionEndpoint.USEast1))
            {
                var response = await client.PutObjectAsync(gObjectRequest);
                return response.HttpStatusCode == HttpStatusCode.OK;
            }
        }

        public async Task<bool> PutObjectAsync(string keyName, Stream payLoad, string bucketName, bool isPublicRead = false)
        {
            var gObjectRequest = new PutObjectRequest
            {
                BucketName = bucketName,
                Key = keyName,
                InputStream = payLoad
            };

            if (isPublicRead)
            {
                gObjectRequest.CannedACL = S3CannedACL.PublicRead;
            }

            using (var client = new AmazonS3Client(this.credentials, RegionEndpoint.USEast1))
            {
                var response = await client.PutObjectAsync(gObjectRequest);
                return response.HttpStatusCode == HttpStatusCode.OK;
            }
        }

        /// <summary>
        /// The reader, then the response, then the client are disposed when the block ends, so the
        /// whole body is read into a string before the method returns.
        /// </summary>
        public async Task<string> GetObjectAsync(string keyName, string bucketName)
        {
            var gObjectRequest = new GetObjectRequest
            {
                BucketName = bucketName,
                Key = keyName
            };

            using (var client = new AmazonS3Client(this.credentials, RegionEndpoint.USEast1))
            using (var response = await client.GetObjectAsync(gObjectRequest))
            using (var sr = new StreamReader(response.ResponseStream))
            {
                return sr.ReadToEnd();
            }
        }

        /// <summary>
        /// Same as GetInstallerAsync, but for any bucket and key.
        /// </summary>
        public async Task GetObjectAsync(string keyName, string bucketName, string localPath)
        {
            var request = new GetObjectRequest
            {
                BucketName = bucketName,
                Key = keyName,
            };
            using (var client = new AmazonS3Client(this.credentials, RegionEndpoint.USEast1))
            using (var response = await client.GetObjectAsync(request))
            {
                await response?.WriteResponseStreamToFileAsync(localPath, append: false, cancellationToken: CancellationToken.None);
            }
        }

        /// <summary>
        /// Writes the stream to the default bucket without a public ACL. ConfigureAwait(false)
        /// stops the continuation from going back to the caller's synchronization context.
        /// </summary>
        protected async Task<bool> PutObjectAsync(string keyName, Stream payLoad)
        {
            var gObjectRequest = new PutObjectRequest
            {
                BucketName = Constants.TestStudioBucket,
                Key = keyName
            };

            gObjectRequest.InputStream = payLoad;

            using (var client = new AmazonS3Client(this.credentials, RegionEndpoint.USEast1))
            {
                var response = await client.PutObjectAsync(gObjectRequest).ConfigureAwait(false);
                return response.HttpStatusCode == HttpStatusCode.OK;
            }
        }

        /// <summary>
        /// Takes the default of isPublicRead false, so release notes and manifests written this way
        /// stay private.
        /// </summary>
        protected async Task<bool> PutObjectAsync(string keyName, string bodyContent)
        {
            return await PutObjectAsync(keyName, bodyContent, Constants.TestStudioBucket);
        }
    }
}
