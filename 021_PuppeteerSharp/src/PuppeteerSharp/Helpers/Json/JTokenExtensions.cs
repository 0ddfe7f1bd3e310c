/*
 * Adds JToken.ToObject overloads that choose serializer settings. A camelCase flag selects
 * camel-cased property names with null values ignored; the other overload builds a serializer from
 * the given settings object.
 */
using System.Collections.Concurrent;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Linq;

namespace PuppeteerSharp.Helpers.Json
{
    internal static class JTokenExtensions
    {
        public static T ToObject<T>(this JToken token, bool camelCase)
        {
            if (camelCase)
            {
                return token.ToObject<T>(new JsonSerializerSettings
                {
                    ContractResolver = new CamelCasePropertyNamesContractResolver(),
                    NullValueHandling = NullValueHandling.Ignore
                });
            }

            // Without camelCase the default ToObject conversion runs, with no custom contract
            // resolver.
            return token.ToObject<T>();
        }

        public static T ToObject<T>(this JToken token, JsonSerializerSettings jsonSerializerSettings) => token.ToObject<T>(JsonSerializer.Create(jsonSerializerSettings));
    }
}
