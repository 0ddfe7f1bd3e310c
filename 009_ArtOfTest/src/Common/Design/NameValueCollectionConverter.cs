using System;
using System.Collections.Specialized;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ArtOfTest.Common.Design
{
    /// <summary>
    /// Writes a NameValueCollection as an object of name to list of values, and reads it back.
    /// </summary>
    public class NameValueCollectionConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(NameValueCollection).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;
            var collection = existingValue as NameValueCollection ?? (NameValueCollection)Activator.CreateInstance(objectType);
            foreach (JProperty property in JObject.Load(reader).Properties())
            {
                foreach (JToken value in property.Value)
                    collection.Add(property.Name, value.Type == JTokenType.Null ? null : value.ToString());
            }
            return collection;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var collection = (NameValueCollection)value;
            writer.WriteStartObject();
            foreach (string key in collection.AllKeys)
            {
                writer.WritePropertyName(key ?? string.Empty);
                writer.WriteStartArray();
                foreach (string item in collection.GetValues(key) ?? new string[0])
                    writer.WriteValue(item);
                writer.WriteEndArray();
            }
            writer.WriteEndObject();
        }
    }
}
