using System;
using System.Collections.Generic;
using System.Xml;

namespace ArtOfTest.WebAii.Javascript
{
    /// <summary>
    /// Class represents a JSON object by implementing the JsonCollection interface
    /// </summary>
    public class JsonObject : JsonCollection
    {
        /// <summary>
        /// Returns a JsonBaseType value what is mapped by the specified key
        /// </summary>
        /// <param name="key">A key that locates the needed value</param>
        /// <returns></returns>
        public override JsonBaseType this[string key]
        {
            // The base is constructed with a Dictionary here, so this cast holds. A missing key
            // throws on get.
            get { return ((Dictionary<String, JsonBaseType>)InternalValue)[key]; }
            set { ((Dictionary<String, JsonBaseType>)InternalValue)[key] = value; }
        }

        /// <summary>
        /// Unlike the indexer, Add throws on a duplicate key.
        /// </summary>
        internal void Add(String key, JsonBaseType value)
        {
            ((Dictionary<String, JsonBaseType>)InternalValue).Add(key, value);
        }

        #region Private Methods

        /// <summary>
        /// Initializes this object
        /// </summary>
        /// <param name="reader"></param>
        public JsonObject(XmlReader reader)
            : base(reader, new Dictionary<String, JsonBaseType>())
        {
        }
        #endregion //Private Methods
    }
}
