using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace ArtOfTest.Common.Serialization
{
    /// <summary>
    /// Represents a node in the xml store.
    /// </summary>
    public class XmlStoreNode
    {
        private XmlElement _backing;
        private XmlBlob _blob;

        /// <summary>
        /// Unknown child elements that are read through this node are added to blob.
        /// </summary>
        internal XmlStoreNode(XmlElement backingStore, XmlBlob blob)
        {
            _backing = backingStore;
            _blob = blob;
        }

        /// <summary>
        /// Adds a value with the specified name.
        /// </summary>
        /// <param name="name">The name of the value.</param>
        /// <param name="value">The value.</param>
        public void AddValue(string name, object value)
        {
            // A null value writes no element at all, and GetValue then returns default(T) for that
            // name.
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name", "A name must be specified when adding a value to an XmlStore");
            if (value == null)
                return;

            Type valueType = value.GetType();
            // While generics can be used to create a new object of the correct type, we really
            // only need/want the name of the type.  This will allow us to find the correct object
            // even if the dependent assemblies are in the GAC.
            string assemblyType = valueType.FullName;
            XmlElement newElem = _backing.OwnerDocument.CreateElement(name);
            PopulateElement(newElem, value);
            _backing.AppendChild(newElem);

        }

        /// <summary>
        /// Populates the element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="value">The value.</param>
        private void PopulateElement(XmlElement element, object value)
        {
            Type valueType = value.GetType();
            string assemblyType = valueType.FullName;

            // doubles and floats are handled specially since the ToString of the number values 
            // are localized, therefore a ',' is used instead of '.' as a decimal seperator in many cultures
            if (value is double)
            {
                element.SetAttribute("Type", assemblyType);
                element.AppendChild(_backing.OwnerDocument.CreateTextNode(
                    ((double)value).ToString(CultureInfo.InvariantCulture)));
            }
            else if (value is float)
            {
                element.SetAttribute("Type", assemblyType);
                element.AppendChild(_backing.OwnerDocument.CreateTextNode(
                    ((float)value).ToString(CultureInfo.InvariantCulture)));
            }
            else if (valueType.IsPrimitive)
            {
                element.SetAttribute("Type", assemblyType);
                element.AppendChild(_backing.OwnerDocument.CreateTextNode(value.ToString()));
            }
            else if (value is string)
            {
                element.SetAttribute("Type", assemblyType);
                element.AppendChild(_backing.OwnerDocument.CreateTextNode((string)value));
            }
            else if (valueType.IsEnum)
            {
                element.SetAttribute("Type", assemblyType);
                element.AppendChild(_backing.OwnerDocument.CreateTextNode(value.ToString()));
            }
            else if (value is DateTime)
            {
                element.SetAttribute("Type", assemblyType);
                // Stored as UTC in "u" format, for example "2020-01-02 03:04:05Z", so reading it
                // back gives a UTC-based value instead of the original Kind.
                element.AppendChild(_backing.OwnerDocument.CreateTextNode(((DateTime)value).ToUniversalTime().ToString("u")));
            }
            else if (value is IXmlPersistable)
            {
                IXmlPersistable py = (IXmlPersistable)value;
                element.SetAttribute("Type", assemblyType);
                element.SetAttribute("Version", py.CurrentVersion.ToString());
                if (py.XmlBlob == null) py.XmlBlob = new XmlBlob();
                // A nested persistable writes into this element itself, and its blob's unknowns
                // are written back as the root's are.
                XmlStoreNode store = new XmlStoreNode(element, py.XmlBlob);
                ((IXmlPersistable)value).SaveTo(store);
                store.AddBlob(py.XmlBlob);
            }
            else if (value is byte[])
            {
                // The bytes are gzip-compressed and written as text. GetValue reverses this with
                // UnGZipBytes.
                string b64Data = SerializationUtils.GZipBytes((byte[])value);
                element.SetAttribute("Type", assemblyType);
                element.AppendChild(_backing.OwnerDocument.CreateTextNode(b64Data));
            }
            else if (valueType.Namespace.Equals("System.Collections.Generic", StringComparison.Ordinal) && 
                valueType.Name.Equals("List`1", StringComparison.Ordinal))
            {
                // list of objects other than IXmlPersistables will not be serialized with there
                // appropriate type
                foreach (var item in (IList)value)
                {
                    // Each item goes through PopulateElement again; like AddValue, a null item
                    // writes no element.
                    if (item == null)
                        continue;
                    XmlElement newEl = element.OwnerDocument.CreateElement("Item");
                    PopulateElement(newEl, item);
                    element.AppendChild(newEl);
                }
            }
            else if (valueType.Namespace.Equals("System.Collections.Generic", StringComparison.Ordinal) &&
                valueType.Name.Equals("Dictionary`2", StringComparison.Ordinal))
            {
                // we only allow string keys for Dictionaries as for other key types
                // their type/value will not be serialized
                if (valueType.GetGenericArguments()[0] != typeof(string))
                    throw new XmlPersistenceException("Only strings are permitted as Dictionary keys");

                foreach (DictionaryEntry item in (IDictionary)value)
                {
                    if (item.Value == null)
                        continue;
                    XmlElement newEl = element.OwnerDocument.CreateElement("Item");
                    // Keys go into a Key attribute, which is why AddAttribute reserves the name
                    // "Key".
                    newEl.SetAttribute("Key", (string)item.Key);
                    PopulateElement(newEl, item.Value);
                    element.AppendChild(newEl);
                }
            }
            else
            {
                throw new XmlPersistenceException(string.Format("Unsupported type '{0}'", assemblyType));
            }
        }

        /// <summary>
        /// Adds an attribute with the specified name.
        /// </summary>
        /// <param name="name">The name of the attribute.</param>
        /// <param name="value">The value of the attribute.</param>
        /// <remarks>"Type" and "Version" are reserved attribute names.</remarks>
        public void AddAttribute(string name, object value)
        {
            // Like AddValue, a null value writes nothing, and GetAttribute then returns its
            // default.
            if (value == null)
                return;

            // These names are written by the serializer itself, and a user attribute would
            // overwrite them.
            if ("Type".Equals(name, StringComparison.Ordinal) ||
                "Version".Equals(name, StringComparison.Ordinal) ||
                "Key".Equals(name, StringComparison.Ordinal))
                throw new ArgumentException(string.Format("'{0}' is a reserved attribute name", name), "name");

            if (value is double)
                _backing.SetAttribute(name, ((double)value).ToString(CultureInfo.InvariantCulture));
            else if (value is float)
                _backing.SetAttribute(name, ((float)value).ToString(CultureInfo.InvariantCulture));
            else if (value is string)
                _backing.SetAttribute(name, (string)value);
            else if (value.GetType().IsPrimitive || value.GetType().IsEnum || value is Version)
            {
                _backing.SetAttribute(name, value.ToString());
            }
            else
            {
                throw new XmlPersistenceException("Only strings and primitive values can be stored as attributes");
            }
        }

        /// <summary>
        /// Gets the value at the specified name.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name">The name of the value.</param>
        /// <returns>The value.</returns>
        public T GetValue<T>(string name)
        {
            return this.GetValue<T>(name, "Item");
        }

        private XmlElement GetChildIgnoringNamespaces(XmlElement element, string tagName)
        {
            // The first lookup queries _backing instead of the element argument; every caller
            // passes _backing. Names with a prefix or a namespace are found by the local-name scan
            // that follows.
            XmlElement childElement = _backing.SelectSingleNode("child::" + tagName) as XmlElement;
            if (childElement == null)
            {
                XmlNodeList children = element.SelectNodes("child::*");
                foreach (XmlNode child in children)
                {
                    if ((child as XmlElement) == null) continue;

                    if (child.LocalName.Equals(tagName, StringComparison.Ordinal))
                    {
                        childElement = child as XmlElement;
                        break;
                    }
                }
            }
            return childElement;
        }

        /// <summary>
        /// Gets the value at the specified name.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name">The name of the value in the store.</param>
        /// <param name="collectionItemTag">For list or dictionary types this is the element name of the items</param>
        /// <returns>The value.</returns>
        public T GetValue<T>(string name, string collectionItemTag)
        {
            XmlElement childElement = GetChildIgnoringNamespaces(_backing, name);

            // A missing element gives default(T), which is how values that were null when saved
            // come back.
            if(childElement == null) return default(T);

            Type objType = typeof(T);
            // The saved Type attribute is only used for persistable members and list or dictionary
            // items; primitive types come from T.
            Type childType = XmlStore.ResolveSerializedType(childElement.GetAttribute("Type"));

            // doubles and floats are handled specially since the ToString of the number values 
            // are localized, therefore a ',' is used instead of '.' as a decimal seperator in many cultures
            if (objType == typeof(double))
            {
                string str = childElement.InnerText;
                double d;
                // Invariant parsing is tried first. The culture-aware converter is the fallback,
                // for text written with a local decimal separator.
                if (!double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    d = (double)TypeDescriptor.GetConverter(objType).ConvertFrom(str);
                return (T)(object)d;
            }
            else if (objType == typeof(float))
            {
                string str = childElement.InnerText;
                float f;
                if (!float.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                    f = (float)TypeDescriptor.GetConverter(objType).ConvertFrom(str);
                return (T)(object)f;
            }
            else if (objType.IsPrimitive || objType.IsEnum || objType == typeof(string) || objType == typeof(DateTime))
            {
                string str = childElement.InnerText;
                return (T)TypeDescriptor.GetConverter(objType).ConvertFrom(str);
            }
            else if (objType.GetInterfaces().Contains(typeof(IXmlPersistable)))
            {
                // An element whose type cannot be resolved is kept verbatim in the blob, so it
                // survives a save even though it cannot be loaded.
                if (childType == null)    // null if serialized type was not resolved
                {
                    _blob.Unknowns.Add(childElement.OuterXml);
                    return default(T);      // in cases where the type was not supported, return a default
                }
                Type actualType;
                // A saved subclass is created when it fits T; otherwise T is created, which
                // requires T to be concrete.
                if (objType.IsAssignableFrom(childType))
                    actualType = childType;
                else
                    actualType = objType;

                T retVal = (T)Activator.CreateInstance(actualType);
                IXmlPersistable ply = (IXmlPersistable) retVal;
                if (ply.XmlBlob == null) ply.XmlBlob = new XmlBlob();
                ply.LoadFrom(new XmlStoreNode(childElement, ply.XmlBlob));
                return retVal;
            }
            else if (objType == typeof(byte[]))
            {
                string str = childElement.InnerText;
                return (T)(object) SerializationUtils.UnGZipBytes(str);
            }
            else if (objType.Namespace.Equals("System.Collections.Generic", StringComparison.Ordinal) &&
                objType.Name.Equals("List`1", StringComparison.Ordinal))
            {

                Type listType = objType.GetGenericArguments()[0];
                T newList = Activator.CreateInstance<T>();
                MethodInfo miAdd = typeof(T).GetMethod("Add");

                List<XmlNode> children = GetChildrenIgnoringNamespaces(childElement, collectionItemTag);
                foreach (XmlNode item in children)
                {
                    if (item is XmlElement)
                    {
                        XmlElement elem = (XmlElement)item;
                        Type childItemType;
                        // Only object- or interface-typed lists use each item's Type attribute.
                        // Typed lists ignore it, so items of a derived type lose their exact type
                        // unless they are persistable.
                        if (listType == typeof(object) || listType.IsInterface)
                            childItemType = XmlStore.ResolveSerializedType(elem.GetAttribute("Type"));
                        else
                            childItemType = listType;

                        object result = null;
                        // doubles and floats are handled specially since the ToString of the number values 
                        // are localized, therefore a ',' is used instead of '.' as a decimal seperator in many cultures
                        if (childItemType == typeof(double))
                        {
                            string str = item.InnerText;
                            double d;
                            if (!double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                                d = (double)TypeDescriptor.GetConverter(childItemType).ConvertFrom(str);
                            result = d;
                        }
                        else if (childItemType == typeof(float))
                        {
                            string str = item.InnerText;
                            float f;
                            if (!float.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                                f = (float)TypeDescriptor.GetConverter(childItemType).ConvertFrom(str);
                            result = f;
                        }
                        else if (childItemType.IsPrimitive || childItemType.IsEnum || childItemType == typeof(string) || childItemType == typeof(DateTime))
                        {
                            string str = item.InnerText;
                            result = TypeDescriptor.GetConverter(childItemType).ConvertFrom(str);
                        }
                        else if (childItemType.GetInterfaces().Contains(typeof(IXmlPersistable)))
                        {
                            Type actualType = XmlStore.ResolveSerializedType(elem.GetAttribute("Type"));
                            Type type;
                            // Here an unresolved actualType is null, and IsAssignableFrom(null)
                            // returns false, so the declared item type is created and the element
                            // is not kept in the blob.
                            if (childItemType.IsAssignableFrom(actualType))
                                type = actualType;
                            else
                                type = childItemType;

                            result = Activator.CreateInstance(type);
                            IXmlPersistable ply = (IXmlPersistable)result;
                            if (ply.XmlBlob == null) ply.XmlBlob = new XmlBlob();
                            XmlStoreNode store = new XmlStoreNode(elem, ply.XmlBlob);
                            ply.LoadFrom(store);
                        }
                        else
                        {
                            throw new XmlPersistenceException(string.Format("Inner type '{0}' not supported", childItemType.FullName));
                        }

                        miAdd.Invoke(newList, new object[] { result });
                    }
                }

                return newList;
            }
            else if (objType.Namespace.Equals("System.Collections.Generic", StringComparison.Ordinal) &&
                objType.Name.Equals("Dictionary`2", StringComparison.Ordinal))
            {
                if (objType.GetGenericArguments()[0] != typeof(string))
                    throw new XmlPersistenceException("Only strings are permitted as Dictionary keys");

                Type valType = objType.GetGenericArguments()[1];
                T newDict = Activator.CreateInstance<T>();
                MethodInfo miAdd = typeof(T).GetMethod("Add");

                List<XmlNode> children = GetChildrenIgnoringNamespaces(childElement, collectionItemTag);
                foreach (XmlNode item in children)
                {
                    if (item is XmlElement)
                    {
                        XmlElement elem = (XmlElement)item;
                        // A missing Key attribute reads as an empty string, and a duplicate key
                        // makes Add throw through reflection.
                        string key = elem.GetAttribute("Key");

                        Type childItemType;
                        // Unlike the list branch, only object values use the saved Type; an
                        // interface value type is created as the interface itself and fails.
                        if (valType == typeof(object))
                            childItemType = XmlStore.ResolveSerializedType(elem.GetAttribute("Type"));
                        else
                            childItemType = valType;

                        object val = null;
                        // doubles and floats are handled specially since the ToString of the number values 
                        // are localized, therefore a ',' is used instead of '.' as a decimal seperator in many cultures
                        if (childItemType == typeof(double))
                        {
                            string str = item.InnerText;
                            double d;
                            if (!double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                                d = (double)TypeDescriptor.GetConverter(childItemType).ConvertFrom(str);
                            val = d;
                        }
                        else if (childItemType == typeof(float))
                        {
                            string str = item.InnerText;
                            float f;
                            if (!float.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                                f = (float)TypeDescriptor.GetConverter(childItemType).ConvertFrom(str);
                            val = f;
                        }
                        else if (childItemType.IsPrimitive || childItemType.IsEnum || childItemType == typeof(string) || childItemType == typeof(DateTime))
                        {
                            string str = item.InnerText;
                            val = TypeDescriptor.GetConverter(childItemType).ConvertFrom(str);
                        }
                        else if (childItemType.GetInterfaces().Contains(typeof(IXmlPersistable)))
                        {
                            Type actualType = XmlStore.ResolveSerializedType(elem.GetAttribute("Type"));
                            Type type;
                            if (childItemType.IsAssignableFrom(actualType))
                                type = actualType;
                            else
                                type = childItemType;

                            val = Activator.CreateInstance(type);
                            IXmlPersistable ply = (IXmlPersistable)val;
                            if (ply.XmlBlob == null) ply.XmlBlob = new XmlBlob();
                            XmlStoreNode store = new XmlStoreNode(elem, ply.XmlBlob);
                            ply.LoadFrom(store);
                        }
                        else
                        {
                            throw new XmlPersistenceException(string.Format("Inner type '{0}' not supported", childItemType.FullName));
                        }
                        miAdd.Invoke(newDict, new object[] {key, val});
                    }
                }

                return newDict;
            }
            else
            {
                throw new XmlPersistenceException(string.Format("Type '{0}' not supported", objType.FullName));
            }
        }

        /// <summary>
        /// Children with the exact tag are preferred. The local-name scan runs only when none are
        /// found, which covers prefixed items.
        /// </summary>
        private List<XmlNode> GetChildrenIgnoringNamespaces(XmlElement child, string tagName)
        {

            List<XmlNode> childrenNodes = new List<XmlNode>();
            XmlNodeList nodeList = child.SelectNodes("child::" + tagName);

            if (nodeList.Count > 0)
            {
                foreach (XmlNode node in nodeList)
                {
                    childrenNodes.Add(node);
                }
            }
            else
            {
                nodeList = child.SelectNodes("child::*");
                foreach (XmlNode node in nodeList)
                {
                    if (node.LocalName.Equals(tagName, StringComparison.Ordinal))
                        childrenNodes.Add(node);
                }
            }
            return childrenNodes;
        }

        /// <summary>
        /// Gets the attribute with the specified name.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name">The name of the attribute.</param>
        /// <returns>The value of the attribute.</returns>
        /// <remarks>
        /// Returns the default value (i.e. <code>default(T)</code>) when the specified attribute doesn't exist.
        /// </remarks>
        public T GetAttribute<T>(string name)
        {
            return this.GetAttribute(name, default(T));
        }

        /// <summary>
        /// Gets the attribute with the specified name.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name">The name of the attribute.</param>
        /// <param name="defaultValue">The default value</param>
        /// <returns>The value of the attribute.</returns>
        public T GetAttribute<T>(string name, T defaultValue)
        {
            // The check runs outside the try, so an unsupported T throws this exception directly
            // instead of wrapped.
            if (typeof(T) != typeof(string) && 
                !typeof(T).IsPrimitive && 
                !typeof(T).IsEnum &&
                typeof(T) != typeof(Version))
                throw new XmlPersistenceException("Only strings, primitive, and enumerated values can be stored as attributes");

            try
            {
                // A missing attribute returns defaultValue, while an attribute that is present but
                // empty goes to the converter and can throw.
                if (!_backing.HasAttribute(name))
                    return defaultValue;

                string str = _backing.GetAttribute(name);
                // doubles and floats are handled specially since the ToString of the number values 
                // are localized, therefore a ',' is used instead of '.' as a decimal seperator in many cultures
                if (typeof(T) == typeof(double))
                {
                    double d;
                    if (!double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                        d = (double)TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(str);
                    return (T)(object)d;
                }
                else if (typeof(T) == typeof(float))
                {
                    float f;
                    if (!float.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                        f = (float)TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(str);
                    return (T)(object)f;
                }
                else if (typeof(T) == typeof(string) || typeof(T).IsPrimitive || typeof(T).IsEnum)
                {
                    return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(str);
                }
                else if (typeof(T) == typeof(Version))
                {
                    return (T)(object)new Version(str);
                }
                else
                    throw new XmlPersistenceException("Only strings, primitive, and enumerated values can be stored as attributes");
            }
            catch (Exception e)
            {
                throw new XmlPersistenceException("Error reading attribute; see inner exception for details", e);
            }
        }

        /// <summary>
        /// A preserved element is appended only when no element with the same name exists anywhere
        /// below this node, so data that SaveTo wrote again is not duplicated.
        /// </summary>
        internal void AddBlob(XmlBlob blob)
        {
            foreach (string unknownXml in blob.Unknowns)
            {
                XmlDocumentFragment fragment = _backing.OwnerDocument.CreateDocumentFragment();
                // Every entry must be a well-formed fragment whose first child is an element.
                fragment.InnerXml = unknownXml;
                if (_backing.GetElementsByTagName(fragment.FirstChild.Name).Count == 0)
                {
                    // there is no node with that name
                    _backing.AppendChild(fragment);
                }

            }
        }
    }
}
