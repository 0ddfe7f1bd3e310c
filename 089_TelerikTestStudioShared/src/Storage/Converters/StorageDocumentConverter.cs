/*
 * Lets Newtonsoft deserialize the interface type IStorageDocument<U> by reading a concrete
 * StorageDocument<U> in its place.
 */
using System;
using Newtonsoft.Json;
using Telerik.TestStudio.Interfaces.Storage;

namespace Telerik.TestStudio.Shared.Storage.Converters
{
    public class StorageDocumentConverter<T, U> : JsonConverter where T : IStorageDocument<U> where U : class, IDataTransport
    {
        public override bool CanConvert(Type objectType)
        {
            var criteria = typeof(IStorageDocument<U>);
            // Only that exact interface type matches; StorageDocument<U> and other implementing
            // types are left to default handling.
            return objectType.Equals(criteria);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return serializer.Deserialize<StorageDocument<U>>(reader);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Writing passes the value straight back to the calling serializer.
            serializer.Serialize(writer, value);
        }
    }
}
