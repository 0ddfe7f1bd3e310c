/*
 * Holds shared serializer settings that camel-case property names and leave out null values when
 * writing.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace PuppeteerSharp.Helpers.Json
{
    internal static class JsonHelper
    {
        public static readonly JsonSerializerSettings DefaultJsonSerializerSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            ContractResolver = new CamelCasePropertyNamesContractResolver()
        };
    }
}
