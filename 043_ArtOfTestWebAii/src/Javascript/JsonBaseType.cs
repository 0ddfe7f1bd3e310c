using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace ArtOfTest.WebAii.Javascript
{
    /// <summary>
    /// A JSON value read from the XML form that the JSON reader of System.Runtime.Serialization
    /// gives (each element's "type" attribute names its JSON type): null, a boolean, number or
    /// string, or a collection (JsonObject, JsonArray) indexed by key or position.
    /// </summary>
    public class JsonBaseType
    {
        private readonly JSONType _type;
        private readonly object _value;

        internal JsonBaseType(JSONType type, object value)
        {
            _type = type;
            _value = value;
        }

        internal JSONType Type
        {
            get { return _type; }
        }

        /// <summary>
        /// The value: the text of a string or number, a bool, null, or the collection's store.
        /// </summary>
        internal object InternalValue
        {
            get { return _value; }
        }

        public bool IsNull
        {
            get { return _type == JSONType.Null; }
        }

        public virtual JsonBaseType this[int index]
        {
            get { throw new InvalidOperationException(string.Format("A JSON {0} has no items by position.", _type)); }
            set { throw new InvalidOperationException(string.Format("A JSON {0} has no items by position.", _type)); }
        }

        public virtual JsonBaseType this[string key]
        {
            get { throw new InvalidOperationException(string.Format("A JSON {0} has no members by name.", _type)); }
            set { throw new InvalidOperationException(string.Format("A JSON {0} has no members by name.", _type)); }
        }

        public override string ToString()
        {
            if (_type == JSONType.Boolean)
            {
                return ((bool)_value) ? "true" : "false";
            }
            return _value == null ? string.Empty : _value.ToString();
        }

        /// <summary>
        /// Reads the value of the element the reader stands on, and moves past it.
        /// </summary>
        internal static JsonBaseType Read(XmlReader reader)
        {
            switch (reader.GetAttribute("type"))
            {
                case "object":
                    return new JsonObject(reader);
                case "array":
                    return new JsonArray(reader);
                case "null":
                    reader.Skip();
                    return new JsonBaseType(JSONType.Null, null);
                case "boolean":
                    return new JsonBaseType(JSONType.Boolean, bool.Parse(reader.ReadElementContentAsString()));
                case "number":
                    return new JsonBaseType(JSONType.Number, reader.ReadElementContentAsString());
                default:
                    return new JsonBaseType(JSONType.String, reader.ReadElementContentAsString());
            }
        }
    }

    /// <summary>
    /// A JSON object or array: its members are read from the element the reader stands on into
    /// the store (a dictionary by key, or a list).
    /// </summary>
    public abstract class JsonCollection : JsonBaseType
    {
        internal JsonCollection(XmlReader reader, object store)
            : base(store is IList ? JSONType.Array : JSONType.Object, store)
        {
            reader.MoveToContent();
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }

            reader.ReadStartElement();
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                // A key that is not a valid XML name is kept in the "item" attribute.
                string key = reader.GetAttribute("item") ?? reader.LocalName;
                JsonBaseType value = Read(reader);
                IList list = store as IList;
                if (list != null)
                {
                    list.Add(value);
                }
                else
                {
                    ((IDictionary<string, JsonBaseType>)store)[key] = value;
                }
            }
            reader.ReadEndElement();
        }

        public int Count
        {
            get { return ((ICollection)InternalValue).Count; }
        }
    }
}
