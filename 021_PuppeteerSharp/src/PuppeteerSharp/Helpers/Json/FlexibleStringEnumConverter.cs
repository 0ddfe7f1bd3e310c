/*
 * Reads enum values from JSON the way the base string enum converter does, but returns a fixed
 * fallback value instead of throwing when a value can't be read.
 */
namespace PuppeteerSharp.Helpers.Json
{
    using System;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    internal class FlexibleStringEnumConverter : StringEnumConverter
    {
        private readonly Enum _fallbackValue;

        public FlexibleStringEnumConverter(Enum fallbackValue) => _fallbackValue = fallbackValue;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            try
            {
                return base.ReadJson(reader, objectType, existingValue, serializer);
            }
            catch
            {
                // Any exception from the base read, such as an unrecognized name or an unexpected
                // token, yields the fallback.
                return _fallbackValue;
            }
        }
    }
}
