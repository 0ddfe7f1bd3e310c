/*
 * Holds a stored item's id, data and metadata for JSON storage. Metadata is read and written
 * through a converter for StorageMetadata, and Attachments is left out of the JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Shared.Storage.Converters;

namespace Telerik.TestStudio.Shared.Storage
{
    public class StorageDocument<T> : IStorageDocument<T>
    {
        public string Id { get; set; }

        public T Data { get; set; }

        [JsonConverter(typeof(StorageMetadataConverter<StorageMetadata>))]
        public IStorageMetadata Metadata { get; set; }

        [JsonIgnore]
        public IList<IBinaryStorageDocument> Attachments { get; set; }
    }
}
