namespace Telerik.Licensing
{
    using System.Collections;
    using System.Reflection;

    /// <summary>
    /// Minimal JSON for the payload classes. It handles only classes, strings, Guids and enums, and
    /// writes text as is.
    /// </summary>
    static internal class BasicJsonSerializer
    {
        private const string Quote = "\"";

        public static string Serialize(object objectToSerialize)
        {
            string result = BasicJsonSerializer.SerializeObject(objectToSerialize);

            return result;
        }

        /// <summary>
        /// Expects a flat object. Tokens pair in order as key then value, e.g.
        /// {"access_token":"abc","expires":"60"} gives access_token=abc and expires=60. A separator
        /// character inside a name or value splits it. A trailing key without a value is dropped,
        /// and a repeated key keeps its last value.
        /// </summary>
        public static Hashtable Deserialize(string jsonData)
        {
            //Assumptions
            //All property names are quoted
            //All values are strings

            //Initializa the hashtable
            var collection = new Hashtable();
            //Remove curly braces and split on what remains
            char[] sep = { '"', ',', '{', '}', ':' };
            var data = jsonData.Split(sep, System.StringSplitOptions.RemoveEmptyEntries);
            string key = null;
            foreach (var d in data)
            {
                if (key == null)
                {
                    key = d;
                    continue;
                }
                collection[key] = d;
                key = null;
            }

            return collection;
        }

        private static string SerializeObject(object objectToSerialize)
        {
            if (objectToSerialize == null)
            {
                return null;
            }

            var objectType = objectToSerialize.GetType();
            string result;
            if (TrySerializePrimitive(objectType, objectToSerialize, out result))
            {
                return result;
            }

            //Serialize classes and interfaces
            if (objectType.IsClass)
            {
                result = "{";
                // Public instance properties come in the order GetProperties returns, which .NET
                // does not guarantee.
                var properties = objectType.GetProperties();
                foreach (var property in properties)
                {
                    // result is still "{" before the first property, so commas go only between
                    // properties.
                    if (result.Length > 1)
                    {
                        result += ",";
                    }
                    var value = SerializeObject(property.GetValue(objectToSerialize, null));
                    result += BasicJsonSerializer.Quote + property.Name + "\"" + ":" + value;
                }
                result += "}";
                return result;
            }

            return null;
        }

        private static bool TrySerializePrimitive(System.Type objectType, object objectToSerialize, out string result)
        {
            //Serialize enums to int
            if (objectType.IsEnum)
            {
                // Enums go out as quoted integers, e.g. value 2 becomes "2".
                result = BasicJsonSerializer.Quote + (int)objectToSerialize + BasicJsonSerializer.Quote;
                return true;
            }

            //Serialize strings and guids
            if ((objectToSerialize is string) || (objectToSerialize is System.Guid))
            {
                result = BasicJsonSerializer.Quote + objectToSerialize + BasicJsonSerializer.Quote;
                return true;
            }

            result = null;
            return false;
        }
    }
}
