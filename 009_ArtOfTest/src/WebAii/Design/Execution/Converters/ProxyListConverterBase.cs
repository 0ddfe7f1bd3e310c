/*
 * Base for read-only converters that turn a JSON array into a List<T> of lightweight proxies, each
 * storing its element's full JSON text for later deserialization. Subclasses supply the proxy
 * instance. They may also copy selected fields from the element's "__value" object, so those
 * fields are usable before the full object is rebuilt.
 */
using ArtOfTest.WebAii.Design.Execution.ProxyClasses.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace ArtOfTest.WebAii.Design.Execution.Converters
{
    abstract class ProxyListConverterBase<TProxyType, T> : JsonConverter where TProxyType : IProxyClass, T
    {
        protected abstract TProxyType GetProxyClass();

        protected abstract void SetAdditionalProperties(TProxyType proxy, JToken valueNode);

        /// <summary>
        /// Returning false makes Json.NET write these lists with its default serialization, so
        /// WriteJson below is not reached through the serializer.
        /// </summary>
        public override bool CanWrite { get { return false; } }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException("The CanWrite flag should prevent this method getting called");
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var valueList = new List<T>();
            var array = JArray.Load(reader);
            foreach (var val in array)
            {
                var proxy = this.GetProxyClass();
                proxy.SerializedBaseClass = val.ToString();
                // Subclasses read this "__value" child; it is null when the element has no such
                // property.
                var value = val["__value"];
                this.SetAdditionalProperties(proxy, value);
                // The constraint that TProxyType derives from T is what lets the proxy go into a
                // List<T>.
                valueList.Add(proxy);
            }

            return valueList;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(List<T>);
        }
    }
}
