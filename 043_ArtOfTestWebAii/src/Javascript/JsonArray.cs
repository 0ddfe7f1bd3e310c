using System.Collections.Generic;
using System.Xml;

namespace ArtOfTest.WebAii.Javascript
{
    /// <summary>
    /// Class represents a JSON array by implementing the JsonCollection interface
    /// </summary>
    public class JsonArray : JsonCollection
    {
        /// <summary>
        /// Returns a JsonBaseType value what is mapped by the specified index
        /// </summary>
        /// <param name="index">An index that locates the needed value</param>
        /// <returns></returns>
        public override JsonBaseType this[int index]
        {
            // The base is constructed with a List here, so this cast holds. An out-of-range index
            // throws.
            get { return ((List<JsonBaseType>)InternalValue)[index]; }
            set { ((List<JsonBaseType>)InternalValue)[index] = value; }
        }

        /// <summary>
        /// Appends at the end, so values keep the order they are added in.
        /// </summary>
        internal void Add(JsonBaseType value)
        {
            ((List<JsonBaseType>)InternalValue).Add(value);
        }

        internal JsonArray(XmlReader reader)
            : base(reader, new List<JsonBaseType>())
        {
        }
    }
}
