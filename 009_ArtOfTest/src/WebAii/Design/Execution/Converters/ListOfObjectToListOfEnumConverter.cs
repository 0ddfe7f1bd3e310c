/*
 * Serializes a list of enum values held as List<object> into a JSON array of strings, each pairing
 * the value's full type name with its value text, and reads such an array back into boxed enum
 * values. Writing and reading share one string format joined by the separator. Reading resolves
 * each type name through a per-instance cache that is filled from the loaded types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Serialization;
using static ArtOfTest.Common.TraceInfo;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ArtOfTest.WebAii.Design.Execution.Converters
{
    /// <summary>
    /// Woraround for issue https://github.com/JamesNK/Newtonsoft.Json/issues/573. Enum list deserialization fails with the following error
    /// "Newtonsoft.Json.JsonSerializationException: Unable to find a default constructor to use for type System.Collections.Generic.List`1[System.Object]. Path 'PropertiesInfo.AdditionalProperties.ArtOfTest.AdditionalProperties.DataSourceRowLocation', line 1, position 72.
    /// at Newtonsoft.Json.Serialization.JsonSerializerInternalReader.CreateNewList(JsonReader reader, JsonArrayContract contract, Boolean& createdFromNonDefaultCreator)"
    /// Fix: Keep enum type and as value together , serialized as "$type||$enumvalue" and deserialize based on "||" split value 
    /// </summary>
    public class ListOfObjectToListOfEnumConverter : JsonConverter
    {
        /// <summary>
        /// Placed between the type name and the value text in each written string, and used to
        /// split them apart again when reading.
        /// </summary>
        private const string ClassValueSeparator = "||";

        /// <summary>
        /// Maps a full type name to the resolved Type, so a name that resolved once is not searched
        /// for again by this converter instance.
        /// </summary>
        private readonly IDictionary<string, Type> _typeDictionary = new Dictionary<string, Type>();

        public override bool CanConvert(Type objectType)
        {
            // Matches only the exact List<object> type, so every such property handed to this
            // converter is treated as an enum list, and subclasses of the list are not picked up.
            return objectType == typeof(List<object>);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var valuesList = value as List<object>;
            if (valuesList == null)
            {
                return;
            }

            writer.WriteStartArray();

            foreach (var val in valuesList)
            {
                var valSb = new StringBuilder();
                // For an element of an enum type Sample.Color holding Red, these three appends
                // give "Sample.Color||Red".
                valSb.Append(val.GetType().FullName);
                valSb.Append(ClassValueSeparator);
                valSb.Append(val);
                writer.WriteValue(valSb.ToString());
            }

            writer.WriteEndArray();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Any token other than an array start, including null, yields null.
            if (reader.TokenType != JsonToken.StartArray)
            {
                return null;
            }

            var valueList = JArray.Load(reader);
            var enumList = new List<object>();

            foreach (var value in valueList)
            {
                try
                {
                    // "Sample.Color||Red" splits into "Sample.Color" and "Red"; RemoveEmptyEntries
                    // drops empty pieces, so a string with nothing after the separator has one
                    // part, and reading the second part throws into the catch below.
                    var classValue = value.Value<string>().Split(new[] { ClassValueSeparator }, StringSplitOptions.RemoveEmptyEntries);
                    // Value names are matched ignoring case, and Enum.Parse also accepts numeric
                    // text.
                    var enumValue = Enum.Parse(GetEnumTypeFromString(classValue[0]), classValue[1], true);

                    enumList.Add(enumValue);
                }
                catch (Exception err)
                {
                    // A failing element is reported and skipped, so the returned list can be
                    // shorter than the JSON array while the remaining elements still load.
                    Serialization.ReportException(err, "Error trying to deserialize enum list- enum type not recognized");
                }
            }

            return enumList;
        }

        private Type GetEnumTypeFromString(string typeName)
        {
            if (this._typeDictionary.ContainsKey(typeName))
            {
                return this._typeDictionary[typeName];
            }

            // Searches every loaded type for an exact full-name match; First throws when none
            // matches, the cache is left untouched, and ReadJson's catch handles the error.
            var foundTypes = Loader.LoadedTypes.Where(type => type.FullName == typeName);
            this._typeDictionary[typeName] = foundTypes.First();
            return this._typeDictionary[typeName];
        }
    }
}
