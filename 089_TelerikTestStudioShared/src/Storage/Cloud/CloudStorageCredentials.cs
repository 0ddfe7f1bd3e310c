/*
 * Stores the storage service address and turns it into a session via a replaceable factory that by
 * default builds a CloudStorageSession for it.
 */
using System;
using Newtonsoft.Json;
using Telerik.TestStudio.Interfaces.Storage.Cloud;

namespace Telerik.TestStudio.Shared.Storage.Cloud
{
    public class CloudStorageCredentials
    {
        public Uri StorageUri { get; set; }

        /// <summary>
        /// Excluded from JSON; a deserialized instance still gets the default factory from the
        /// parameterless constructor.
        /// </summary>
        [JsonIgnore]
        public Func<Uri, ICloudStorageSession> StorageSessionFactory { get; set; }

        public CloudStorageCredentials()
        {
            this.StorageSessionFactory = (uri) => new CloudStorageSession(uri);
        }

        public CloudStorageCredentials(Uri storageServiceUri) : this()
        {
            this.StorageUri = storageServiceUri;
        }

        public ICloudStorageSession CreateStorageSession()
        {
            return this.StorageSessionFactory(this.StorageUri);
        }
    }
}
