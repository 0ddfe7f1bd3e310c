/*
 * Refuses to serialize anything: writing any value throws an evaluation error saying a nested
 * JSHandle can't be passed, and reading yields null.
 */
using System;
using Newtonsoft.Json;

namespace PuppeteerSharp.Helpers.Json
{
    internal class JSHandleMethodConverter : JsonConverter
    {
        /// <summary>
        /// Returning false keeps this converter out of type-based converter lookup, so it acts only
        /// where it is attached directly.
        /// </summary>
        public override bool CanConvert(Type objectType) => false;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) => null;

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new EvaluationFailedException("Unable to make function call. Are you passing a nested JSHandle?");
    }
}
