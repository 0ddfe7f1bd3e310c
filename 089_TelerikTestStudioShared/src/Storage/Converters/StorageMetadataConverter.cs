/*
 * Reads values as T with a private serializer built from default settings, while writing goes
 * through whichever serializer the caller passes.
 */
using System;
using Newtonsoft.Json;

namespace Telerik.TestStudio.Shared.Storage.Converters
{
    public class StorageMetadataConverter<T> : JsonConverter
    {
        private static readonly JsonSerializer _defaultSerializer = JsonSerializer.Create(new JsonSerializerSettings());

        public override bool CanConvert(Type objectType)
        {
            // Accepts every type; which members it covers depends only on where it is registered.
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return _defaultSerializer.Deserialize<T>(reader);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }
    }
}
