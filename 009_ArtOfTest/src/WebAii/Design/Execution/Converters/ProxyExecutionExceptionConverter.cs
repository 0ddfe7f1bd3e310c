/*
 * Writes an execution exception through SerializerService as raw JSON and reads it back only as a
 * proxy that keeps the object's JSON text, so the full deserialization happens later.
 */
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Exceptions;
using ArtOfTest.WebAii.Design.Execution.ProxyClasses;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace ArtOfTest.WebAii.Design.Execution.Converters
{
    public class ProxyExecutionExceptionConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var serializerService = new SerializerService();

            var jsonString = serializerService.SerializeToJSON(value, true);
            // WriteRawValue inserts the produced text unchanged, so that text must already be
            // valid JSON for the output to parse.
            writer.WriteRawValue(jsonString);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var value = JObject.Load(reader);
            return new ProxyExecutionException { SerializedBaseClass = value.ToString() };
        }

        public override bool CanConvert(Type objectType)
        {
            // The types are compared exactly, so subclasses of ExecutionException, the proxy
            // included, are not handled by this converter.
            return objectType == typeof(ExecutionException);
        }
    }
}
