/*
 * Converts between a JSON string and an HttpMethod: reading wraps the token's string value in a
 * new HttpMethod, and writing emits the method's name.
 */
using System;
using Newtonsoft.Json;

namespace PuppeteerSharp.Helpers.Json
{
    using System.Net.Http;

    internal class HttpMethodConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(string);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) => new HttpMethod((string)reader.Value);

        /// <summary>
        /// The name is written through the serializer, so it comes out as an ordinary JSON string.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => serializer.Serialize(writer, ((HttpMethod)value).Method);
    }
}
