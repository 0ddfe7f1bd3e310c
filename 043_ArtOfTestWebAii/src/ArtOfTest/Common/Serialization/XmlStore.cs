using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Xml;


namespace ArtOfTest.Common.Serialization
{
    /// <summary>
    /// Provides an extensible mechanism for serializing an arbitrary tree of objects to XML.
    /// 
    /// The XmlStore class encapsulates an XmlDocument (or a portion thereof) and provides 
    /// facilities for adding (and retrieving) entries specified by a name. The Add[if]
    /// methods of this class convert an arbitrary value into an XML representation,
    /// provided that it either conforms to certain well-known types, or those 
    /// objects subclass the IXmlPersistable interface thus providing a mechanism for them
    /// to load and save themselves.
    /// 
    /// By the nature of the way the serialization is implemented, objects that implement
    /// IXmlPersistable will often be serializing other types that implement XmlPersistable,
    /// and so on. In this way an arbitrary tree of object nodes can be built up even if
    /// the code doing the serialization has no knowledge of what the hierarchical structure
    /// is.
    /// </summary>
#if SILVERLIGHT
    [Serializable]
#endif
    public class XmlStore
    {
#if !SILVERLIGHT
        /// <summary>
        /// Reads an object from a file.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="filename"></param>
        /// <param name="knownTypes"></param>
        /// <returns></returns>
        public static T ReadFromFile<T>(string filename, IEnumerable<Type> knownTypes = null) where T : IXmlPersistable
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(filename);
                return Reconstitute<T>(xmlDoc, knownTypes);
            }
            catch(Exception ex)
            {
                throw new XmlPersistenceException("Error deserializing object", ex);
            }
        }
#endif

        /// <summary>
        /// Reads an object from a stream.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="stream"></param>
        /// <param name="knownTypes"></param>
        /// <returns></returns>
        public static T ReadFromStream<T>(Stream stream, IEnumerable<Type> knownTypes = null)
        {
            try
            {
                // XmlReader requires a well-formed XML document, which our large file is not (we save multiple objects to the file
                // and have no root element). By (ab)using the ConformanceLevel.Fragment setting, only the xml chunk we read
                // is returned by the reader, so we can convert that back to an XML string which the normal string reader can accept.
                // This trick avoids the need to preparse the file into separate strings.

                long initialOffset = stream.Position;
                XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment });
                reader.Read();
                // some data (e.g. comments) before the start of our element are not regarded as elements, and so we
                // have to skip over them.
                while (!reader.IsStartElement())
                    if (!reader.Read())
                        throw new XmlPersistenceException("No element found in stream");
                string xmlString = reader.ReadOuterXml();
                // The reader buffers ahead, and xmlString is written anew (what went before the element
                // dropped, characters not counted in bytes), so the stream is set after the last '>' before
                // the node the reader now stands on, found by counting lines and columns over the UTF-8 bytes.
                IXmlLineInfo next = (IXmlLineInfo)reader;
                long endOffset = initialOffset, offset = initialOffset;
                int line = 1, column = 1, b;
                stream.Seek(initialOffset, SeekOrigin.Begin);
                while ((reader.EOF || line < next.LineNumber || column < next.LinePosition) && (b = stream.ReadByte()) != -1)
                {
                    offset++;
                    if (b == '>')
                        endOffset = offset;
                    if (b == '\n')
                    {
                        line++;
                        column = 1;
                    }
                    else if ((b & 0xC0) != 0x80 && !(b == 0xEF && offset == initialOffset + 1)) // not a continuation byte or the byte order mark
                        column += b >= 0xF0 ? 2 : 1;
                }
                stream.Seek(endOffset, SeekOrigin.Begin);
                return ReadFromString<T>(xmlString, knownTypes);
            }
            catch (Exception ex)
            {
                throw new XmlPersistenceException("Error deserializing object", ex);
            }
        }

        /// <summary>
        /// Reads an object from a string.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="xmlString"></param>
        /// <param name="knownTypes"></param>
        /// <returns></returns>
        public static T ReadFromString<T>(string xmlString,IEnumerable<Type> knownTypes = null)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xmlString);
                return Reconstitute<T>(xmlDoc, knownTypes);
            }
            catch (Exception ex)
            {
                throw new XmlPersistenceException("Error deserializing object", ex);
            }
        }

        private static T Reconstitute<T>(XmlDocument doc, IEnumerable<Type> knownTypes)
        {
            var serializedType = ResolveSerializedType(doc.DocumentElement.GetAttribute("Type"));

            Type reconstituteType = serializedType;
            if (!typeof(T).IsAssignableFrom(serializedType))
                reconstituteType = typeof(T);

            T result = (T)Activator.CreateInstance(reconstituteType);
            IXmlPersistable pvalue = (object)result as IXmlPersistable;
            if (pvalue == null)
                throw new XmlPersistenceException("Serialized object is not IXmlPersistable");

            XmlElement root = doc.DocumentElement;
            if (pvalue.XmlBlob == null)
                pvalue.XmlBlob = new XmlBlob();

            XmlStoreNode store = new XmlStoreNode(root, pvalue.XmlBlob, knownTypes);

            ReadDataMemberProperties(result, root, store, knownTypes);
            pvalue.LoadFrom(store);

            return result;
        }

        internal static void ReadDataMemberProperties(object obj, XmlElement root, XmlStoreNode store, IEnumerable<Type> knownTypes)
        {
            var dataMembers = store.GetValue<List<string>>("__DataMembers");
            if (dataMembers != null && dataMembers.Count > 0)
            {
                // now reconsititute the DataContract serialized properties
                foreach (string dataMemberElType in dataMembers)
                {
                    try
                    {
                        XmlElement dataMemberEl = store.GetChildIgnoringNamespaces(root, dataMemberElType);
                        if (dataMemberEl != null)
                        {
                            string propertyName = dataMemberEl.GetAttribute("PropertyName");
                            PropertyInfo pinfo = obj.GetType().GetProperty(propertyName);
                            if (pinfo != null)
                            {
                                var dataMemberType = ResolveSerializedType(dataMemberEl.GetAttribute("PropertyType"));
                                if (dataMemberType == null || !pinfo.PropertyType.IsAssignableFrom(dataMemberType))
                                    dataMemberType = pinfo.PropertyType;

                                object dataMemberValue = null;

                                using (MemoryStream sstr = new MemoryStream())
                                {
                                    using (XmlWriter xw = XmlWriter.Create(sstr))
                                        dataMemberEl.WriteContentTo(xw);
                                    sstr.Position = 0;

                                    try
                                    {
                                        DataContractSerializer ser;
                                        if (knownTypes == null)
                                            ser = new DataContractSerializer(dataMemberType);
                                        else
                                            ser = new DataContractSerializer(dataMemberType, knownTypes);

                                        dataMemberValue = ser.ReadObject(sstr);
                                    }
                                    catch (Exception ex)
                                    {
                                        throw new XmlPersistenceException(String.Format("Error deserializing DataMember object of type {0}", dataMemberType.FullName), ex);
                                    }
                                }

                                pinfo.SetValue(obj, dataMemberValue, null);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        TraceInfo.Error.ReportException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the specified string to a Type. 
        /// Assumes the Type is defined in a loadable assembly (in other words, no webDlls).
        /// If no such Type is found, the function also searches through 
        /// all the assemblies found in the Plugins folder to attempt to find the Type.
        /// </summary>
        /// <returns>Type with specified name, or null if the Type is not found.</returns>
        public static Type ResolveSerializedType(string typeName)
        {
            if (String.IsNullOrEmpty(typeName))
                return null;

            // first see if it is defined in the current appdomain
            Type serializedType = null;
            try
            {
                serializedType = Type.GetType(typeName);
            }
            catch (FileLoadException)
            { 
                // will occur if strongly named as something which can't be loaded (no dlls)
            }

            // if we still don't have a type, look for the first assembly in the AppDomain that has it
            if (serializedType == null)
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    try
                    {
                        serializedType = assembly.GetType(typeName);
                    }
                    catch (FileLoadException)
                    {
                        // will occur if strongly named as something which can't be loaded (no dlls)
                    }

                    if (serializedType != null)
                        return serializedType;
                }
            }

            // may be encoded in an AddOn assembly - if so, load that assembly and try again
            if (serializedType == null)
            {
                Assembly assembly = FindContainingPlugin(typeName);
                if (assembly != null)
                {
                    try
                    {
                        serializedType = assembly.GetType(typeName);
                    }
                    catch (FileLoadException)
                    { 
                        // will occur if strongly named as something which can't be loaded (no dlls)
                    }
                }
            }

            // one final gasp for an edge case: maybe a generic with a type param in a dll?
            if (serializedType == null && typeName.Contains("["))
            {
                serializedType = TryBuildGenericType(typeName);
            }
          
            return serializedType;
        }

        private static Type TryBuildGenericType(string typeName)
        {
            Type serializedType = null;

            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types = null;
                try
                {
                    types = assembly.GetTypes();
                }
                catch(ReflectionTypeLoadException ex)
                {
                    // A ReflectionTypeLoadException is thrown when one or more classes in the Assembly
                    // cannot be loaded.  We can still examine the subset that did load however.
                    types = ex.Types.Where(t => t != null).ToArray();
                }

                foreach(Type t in types)
                {
                    string outerType = typeName.Substring(0, typeName.IndexOf('['));
                    if(t.FullName.Equals(outerType))
                    {
                        Type baseType = t;
                        Type[] typeParams = GetInnerTypeNames(typeName).Select(tn => ResolveSerializedType(tn)).ToArray();
                        
                        serializedType = baseType.MakeGenericType(typeParams);
                    }
                }
            }

            return serializedType;
        }

        private static IList<string> GetInnerTypeNames(string outerTypeString)
        {
            List<string> result = new List<string>();
            var typeListIndex = outerTypeString.IndexOf('[');
            var typeList = outerTypeString.Substring(typeListIndex+1, outerTypeString.Length - typeListIndex - 2);

            string innerTypeName;
            int start = 0;
            while (GetInnerTypeName(typeList, start, out innerTypeName, out start))
            {
                result.Add(innerTypeName);
            }

            return result;
        }

        private static bool GetInnerTypeName(string typeList, int start, out string typeName, out int nextTypeStart)
        {
            int depth = 0;

            int nextTypeOpenBrace = typeList.IndexOf('[', start);
            if(nextTypeOpenBrace == -1)
            {
                typeName = null;
                nextTypeStart = typeList.Length;
                return false;
            }

            int nextTypeClosingBrace = typeList.IndexOf(']', nextTypeOpenBrace + 1);
            int innerTypeOpenBrace = typeList.IndexOf('[', nextTypeOpenBrace + 1);
            
            if (innerTypeOpenBrace == -1 || innerTypeOpenBrace > nextTypeClosingBrace)
            {
                typeName = typeList.Substring(nextTypeOpenBrace + 1, nextTypeClosingBrace - nextTypeOpenBrace - 2);
                typeName = typeName.Substring(0, typeName.IndexOf(','));
                nextTypeStart = nextTypeClosingBrace + 1;
                return true;
            }
            if (innerTypeOpenBrace != -1 && innerTypeOpenBrace < nextTypeClosingBrace)
            {
                depth++;

                int searchStart = innerTypeOpenBrace+1;
                int inner = 0;

                while (depth > 0)
                {
                    if (innerTypeOpenBrace == -1 || innerTypeOpenBrace > nextTypeClosingBrace)
                    {
                        depth--;
                        if (depth == 0)
                            inner = searchStart;
                        else
                        {
                            searchStart = nextTypeClosingBrace + 1;
                            nextTypeClosingBrace = typeList.IndexOf(']', searchStart);
                        }
                    }
                    else if (innerTypeOpenBrace != -1 && innerTypeOpenBrace < nextTypeClosingBrace)
                    {
                        depth++;
                        searchStart = innerTypeOpenBrace+1;
                        innerTypeOpenBrace = typeList.IndexOf('[', searchStart);
                    }
                }

                typeName = typeList.Substring(nextTypeOpenBrace + 1, inner - nextTypeOpenBrace - 1);
                nextTypeStart = inner + 1;
                return true;
            }

            typeName = null; nextTypeStart = 0;
            return false;
        }

        private static Assembly FindContainingPlugin(string typeName)
        {
            if (String.IsNullOrWhiteSpace(RegistryConstants.BinPath))
            {
                TraceInfo.Error.WriteLine("Unable to get registry value for BinPath.");
                return null;
            }
            
            string searchPath = Path.Combine(RegistryConstants.BinPath, "Plugins");
            if (!Directory.Exists(searchPath))
            {
                TraceInfo.Error.WriteLine("Plugins directory not found");
                return null;
            }
            searchPath = Path.GetFullPath(searchPath);
            string[] dlls = Directory.GetFiles(searchPath, "*.dll");
            foreach (string dll in dlls)
            {
                try
                {
                    Assembly assembly = Assembly.LoadFrom(dll);
                    if (assembly.GetType(typeName) != null)
                        return assembly;
                }
                catch (Exception ex)
                {
                    TraceInfo.Error.ReportException(ex);
                }
            }
            return null;
        }

#if !SILVERLIGHT
        /// <summary>
        /// Saves an instance of an object to an XML file.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="value"></param>
        public static void SaveToFile(string filename, IXmlPersistable value, IEnumerable<Type> knownTypes = null)
        {
            XmlDocument document = BuildDocument(value, knownTypes);
            document.Save(filename);
        }
#endif

        /// <summary>
        /// Saves an instance of an object to a stream.
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="value"></param>
        public static void SaveToStream(Stream stream, IXmlPersistable value, IEnumerable<Type> knownTypes = null)
        {
            XmlDocument document = BuildDocument(value, knownTypes);
            document.Save(stream);
        }

        /// <summary>
        /// Saves an instance of an object to an XML formatted string.
        /// </summary>
        /// <param name="value"></param>
        public static string SaveToString(IXmlPersistable value, IEnumerable<Type> knownTypes = null)
        {
            XmlDocument document = BuildDocument(value, knownTypes);
            return document.OuterXml;
        }

        private static XmlDocument BuildDocument(IXmlPersistable value, IEnumerable<Type> knownTypes)
        {
            XmlDocument doc = new XmlDocument();
            var elemString = value.RootName;
            XmlElement root = doc.CreateElement(elemString);
            string typeString = value.GetType().FullName;
            root.SetAttribute("Type", typeString);
            root.SetAttribute("Version", value.CurrentVersion.ToString());
            List<string> dataMembers = new List<string>();

            PersistDataMemberProperties(value, root, dataMembers, knownTypes);

            if (value.XmlBlob == null)
                value.XmlBlob = new XmlBlob();

            XmlStoreNode store = new XmlStoreNode(root, value.XmlBlob, knownTypes) ;
            value.SaveTo(store);

            store.AddBlob(value.XmlBlob);
            store.AddValue("__DataMembers", dataMembers);
            doc.AppendChild(root);

            return doc;
        }

        internal static void PersistDataMemberProperties(IXmlPersistable value, XmlElement root, List<string> dataMembers, IEnumerable<Type> knownTypes = null)
        {
            if (value.GetType().GetCustomAttributes(typeof(DataContractAttribute), true) != null)
            {
                foreach (var prop in value.GetType().GetProperties())
                {
                    if (prop.GetCustomAttributes(typeof(XmlPersistedAttribute), true).Length == 0)
                    {
                        var dataMemberAttribs = prop.GetCustomAttributes(typeof(DataMemberAttribute), true);
                        if (dataMemberAttribs.Length > 0)
                        {
                            try
                            {
                                // build a new element, with the name of the dataMember (use the name set on the attribute first)
                                var propAtrib = dataMemberAttribs[0] as DataMemberAttribute;
                                string dataMemberElType = "__DataMember_";
                                if (!String.IsNullOrEmpty(propAtrib.Name))
                                    dataMemberElType += propAtrib.Name;
                                else
                                    dataMemberElType += prop.Name;

                                DataContractSerializer ser;
                                if (knownTypes == null)
                                    ser = new DataContractSerializer(prop.PropertyType);
                                else
                                    ser = new DataContractSerializer(prop.PropertyType, knownTypes);

                                // write data contract value to memstream
                                MemoryStream sstr = new MemoryStream();
                                ser.WriteObject(sstr, prop.GetValue(value, null));
                                sstr.Position = 0;

                                // we've serialzed the data to the memory stream but we need to 
                                // read xml data and convert to xmldocument format to persist. So
                                // we'll create an XmlDocumentFragment, load its .InnerXml with our xml string
                                // And then persist the doc fragment as an element
                                string xmlData = new StreamReader(sstr).ReadToEnd();
                                XmlDocumentFragment frag = root.OwnerDocument.CreateDocumentFragment();

                                frag.InnerXml = xmlData;
                                XmlElement propel = root.OwnerDocument.CreateElement(dataMemberElType);
                                propel.SetAttribute("IsDataContractSerialized", true.ToString());
                                propel.SetAttribute("PropertyName", prop.Name);
                                propel.SetAttribute("PropertyType", prop.PropertyType.FullName);
                                propel.AppendChild(frag.FirstChild);
                                
                                // append the serialized element to the Root document
                                root.AppendChild(propel);

                                // remember this element so that we can pull these values out
                                dataMembers.Add(dataMemberElType);
                            }
                            catch (SerializationException ex)
                            {
                                // Some properties may not be serializable; ignore the exception and proceed normally.

                                TraceInfo.Serialization.ReportException(ex, "Error serializing DataMember properties of IXmlPersistable object");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Constructs an instance of XmlStore and populates it from an IXmlPersistable object.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="knownTypes"></param>
        public XmlStore(IXmlPersistable value, IEnumerable<Type> knownTypes = null)
        {
            _backing = BuildDocument(value,knownTypes);
        }

#if !SILVERLIGHT
        /// <summary>
        /// Saves the backing XmlDocument in the XmlStore to the specified filename.
        /// </summary>
        /// <param name="filename"></param>
        public void SaveToFile(string filename)
        {
            _backing.Save(filename);
        }
#endif
        /// <summary>
        /// Saves the backing XmlDocument in the XmlStore to an XML formatted string.
        /// </summary>
        public string SaveToString()
        {
            return _backing.OuterXml;
        } 

        private XmlDocument _backing;

        
    }

    /// <summary>
    /// XmlStoreNode.
    /// </summary>
#if SILVERLIGHT
    [Serializable]
#endif
    public class XmlStoreNode
    {
        private XmlElement _backing;
        private XmlBlob _blob;
        private IEnumerable<Type> _knownTypes;

        internal XmlStoreNode(XmlElement backingStore, XmlBlob blob, IEnumerable<Type> knownTypes)
        {
            _backing = backingStore;
            _blob = blob;
            _knownTypes = knownTypes;
        }

        /// <summary>
        /// The XML element for the object in which the data is being stored. 
        /// </summary>
        public XmlElement BackingStore
        {
            get { return _backing; }
        }

        #region ----  Add Members ----

        /// <summary>
        /// Adds a named value to the XmlStore.
        /// The value can be one of:
        /// 
        /// null,
        /// a string,
        /// a primitive value (like an int),
        /// a DateTime,
        /// a byte[],
        /// an object that implements IXmlPersistable,
        /// an object that is marked as DataContract or Serializable,
        /// an IList where each element of the list is one of the above (handled recursively), or where the element
        ///     of the list implements IXmlPersistable
        /// an IDictionary with string or Guid keys where each value is one of the above (handled recursively),
        ///     or where the value implements IXmlPersistable
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public void AddValue(string name, object value)
        {
            if (String.IsNullOrEmpty(name))
                throw new ArgumentNullException("name", "A name must be specified when adding a value to an XmlStore");

            if (value == null)
                return;

            string typeString = value.GetType().FullName;
            XmlElement el = _backing.OwnerDocument.CreateElement(name);
            PopulateElement(el, value);
            _backing.AppendChild(el);
        }

        private void PopulateElement(XmlElement element, object value)
        {
            Type valueType = value.GetType();
            string typeString = valueType.FullName;

            if (value is double)
            {
                element.SetAttribute("Type", typeString);
                element.AppendChild(_backing.OwnerDocument.CreateTextNode(((double)value).ToString(CultureInfo.InvariantCulture)));
            }
            else if (value is float)
            {
                element.SetAttribute("Type", typeString);
                element.AppendChild(_backing.OwnerDocument.CreateTextNode(((float)value).ToString(CultureInfo.InvariantCulture)));
            }
            else if (valueType.IsPrimitive)
            {
                element.SetAttribute("Type", typeString);
                element.AppendChild(_backing.OwnerDocument.CreateTextNode(value.ToString()));
            }
            else if (value is string)
            {
                element.SetAttribute("Type", typeString);
                element.AppendChild(_backing.OwnerDocument.CreateTextNode((string)value));
            }
            else if (valueType.IsEnum)
            {
                element.SetAttribute("Type", typeString);
                element.AppendChild(_backing.OwnerDocument.CreateTextNode(value.ToString()));
            }
            else if (value is DateTime)
            {
                element.SetAttribute("Type", typeString);
                var d = (DateTime)value;
                var utc = d.ToUniversalTime();
                element.AppendChild(_backing.OwnerDocument.CreateTextNode(utc.ToString("u") + "+" + utc.ToString("fffffff")));
            }
            else if (value is Guid)
            {
                element.SetAttribute("Type", typeString);
                element.AppendChild(_backing.OwnerDocument.CreateTextNode(value.ToString()));
            }
            else if (value is IXmlPersistable)
            {
                IXmlPersistable pvalue = (IXmlPersistable)value;
                element.SetAttribute("Type", typeString);
                element.SetAttribute("Version", pvalue.CurrentVersion.ToString());

                if (pvalue.XmlBlob == null)
                    pvalue.XmlBlob = new XmlBlob();
                
                List<string> dataMembers = new List<string>();
                XmlStore.PersistDataMemberProperties(pvalue, element, dataMembers, _knownTypes);
                XmlStoreNode childStore = new XmlStoreNode(element, pvalue.XmlBlob, _knownTypes); 
                ((IXmlPersistable)value).SaveTo(childStore);
                childStore.AddBlob(pvalue.XmlBlob);
                childStore.AddValue("__DataMembers", dataMembers);
            }
            else if (value is byte[])
            {
                string data = SerializationUtils.GZipBytes((byte[])value);
                element.SetAttribute("Type", typeString);
                element.AppendChild(_backing.OwnerDocument.CreateTextNode(data));
            }
            else if (valueType.Namespace.Equals("System.Collections.Generic") && valueType.Name.Equals("List`1"))
            {
                IList list = (IList)value;
                foreach (object o in list)
                {
                    // Like AddValue, a null item writes no element.
                    if (o == null)
                        continue;
                    XmlElement item = element.OwnerDocument.CreateElement("Item");
                    PopulateElement(item, o);
                    element.AppendChild(item);
                }
            }
            else if (valueType.Namespace.Equals("System.Collections.Generic") && valueType.Name.Equals("Dictionary`2"))
            {
                if (valueType.GetGenericArguments()[0] != typeof(string) && valueType.GetGenericArguments()[0] != typeof(Guid))
                    throw new XmlPersistenceException("Only strings and Guids are permitted as Dictionary keys");
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    if (entry.Value == null)
                        continue;
                    XmlElement item = element.OwnerDocument.CreateElement("Item");
                    item.SetAttribute("Key", entry.Key.ToString());
                    PopulateElement(item, entry.Value);
                    element.AppendChild(item);
                }
            }
            else if (valueType.GetCustomAttributes(typeof(DataContractAttribute), true).Length > 0 ||
                    valueType.GetCustomAttributes(typeof(SerializableAttribute), true).Length > 0)
            {
                DataContractSerializer ser = new DataContractSerializer(valueType);
                using (MemoryStream sstr = new MemoryStream())
                {
                    try
                    {
                        ser.WriteObject(sstr, value);
                    }
                    catch (Exception ex)
                    {
                        throw new XmlPersistenceException(String.Format("Error serializing DataContract object of type {0}", valueType.FullName), ex);
                    }
                    sstr.Position = 0;

                    string xmlData = new StreamReader(sstr).ReadToEnd();
                    XmlDocumentFragment frag = _backing.OwnerDocument.CreateDocumentFragment();
                    frag.InnerXml = xmlData;
                    element.SetAttribute("Type", typeString);
                    element.SetAttribute("IsDataContractSerialized", true.ToString());
                    element.AppendChild(frag.FirstChild);
                }
            }
            else
                throw new XmlPersistenceException(String.Format("Unsupported type '{0}'", typeString));
        }

        /// <summary>
        /// Adds an attribute and its value to the node. Values are limited to strings and primitive values
        /// because of the way in which Xml serialized attributes.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public void AddAttribute(string name, object value)
        {
            if (value == null)
                return;
            
            if ("Type".Equals(name) || "Version".Equals(name) || "Key".Equals(name))
                throw new ArgumentException(String.Format("'{0}' is a reserved attribute name",name),"name");

            if(value is double)
                _backing.SetAttribute(name,((double)value).ToString(CultureInfo.InvariantCulture));
            
            else if(value is float)
                _backing.SetAttribute(name,((float)value).ToString(CultureInfo.InvariantCulture));
            
            else if(value is string)
                _backing.SetAttribute(name, (string)value);
            
            else if (value.GetType().IsPrimitive || value.GetType().IsEnum || value is Version)
                _backing.SetAttribute(name, value.ToString());
            
            else
                throw new XmlPersistenceException("Only strings and primitive values can be stored as attributes");
        }
        #endregion

        #region ----  Reading Members ----
        /// <summary>
        /// Retrieves a nested node from the XmlStore by name.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name"></param>
        /// <returns></returns>
        public T GetValue<T>(string name)
        {
            return GetValue<T>(name, "Item");
        }

        internal XmlElement GetChildIgnoringNamespaces(XmlElement element, String tagName)
        {
            XmlElement child = _backing.SelectSingleNode("child::" + tagName) as XmlElement;

            if (child == null)
            {
                foreach (XmlNode n in element.SelectNodes("child::*"))
                {
                    if ((n is XmlElement) && n.LocalName.Equals(tagName))
                        return n as XmlElement;
                }
            }

            return child;
        }

        private object ReconstituteObject(XmlElement element, Type expectedType, Type serializedType, String collectionItemTag)
        {
            if (expectedType == typeof(double))
            {
                string s = element.InnerText;
                double result;
                if (!double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                    result = (double)TypeDescriptor.GetConverter(expectedType).ConvertFrom(s);
                return result;
            }
            if (expectedType == typeof(float))
            {
                string s = element.InnerText;
                float result;
                if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                    result = (float)TypeDescriptor.GetConverter(expectedType).ConvertFrom(s);
                return result;
            }
            if (expectedType.IsPrimitive || expectedType.IsEnum || expectedType == typeof(string))
            {
                string s = element.InnerText;
                return TypeDescriptor.GetConverter(expectedType).ConvertFrom(s);
            }
            else if (expectedType == typeof(DateTime))
            {
                var s = element.InnerText;
                Int32 ticks = 0;
                if (s.Contains("+"))
                {
                    Int32.TryParse(s.Substring(s.IndexOf('+') + 1), out ticks);
                    s = s.Substring(0, s.IndexOf('+'));
                }
                var result = (DateTime)TypeDescriptor.GetConverter(expectedType).ConvertFrom(s);
                result = result.AddTicks(ticks);
                return result;
            }
            else if (expectedType == typeof(Guid))
            {
                return new Guid(element.InnerText);
            }
            else if (expectedType == typeof(byte[]))
            {
                return SerializationUtils.UnGZipBytes(element.InnerText);
            }
            else if (expectedType.GetInterfaces().Contains(typeof(IXmlPersistable)) ||
                     expectedType == typeof(IXmlPersistable))
            {
                if (serializedType == null)
                {
                    _blob.Unknowns.Add(element.OuterXml);
                    return null;
                }

                Type reconstituteType;
                if (expectedType.IsAssignableFrom(serializedType))
                    reconstituteType = serializedType;
                else
                    reconstituteType = expectedType;

                object result = Activator.CreateInstance(reconstituteType);

                IXmlPersistable pvalue = (IXmlPersistable)result;
                if (pvalue.XmlBlob == null)
                    pvalue.XmlBlob = new XmlBlob();

                XmlStoreNode store = new XmlStoreNode(element, pvalue.XmlBlob, _knownTypes);

                XmlStore.ReadDataMemberProperties(result, element, store, _knownTypes);
                pvalue.LoadFrom(store);

                return result;
            }
            else if (expectedType.Namespace.Equals("System.Collections.Generic") && expectedType.Name.Equals("List`1"))
            {
                Type elementType = expectedType.GetGenericArguments()[0];
                Type declaredElementType = elementType;

                Type listType = (serializedType != null && expectedType.IsAssignableFrom(serializedType)) ? serializedType : expectedType;
                object result = Activator.CreateInstance(listType);
                MethodInfo addMethod = expectedType.GetMethod("Add");
                foreach (var child in GetChildrenIgnoringNamespaces(element, collectionItemTag))
                {
                    XmlElement childElement = child as XmlElement;
                    Type serializedElementType = XmlStore.ResolveSerializedType(childElement.GetAttribute("Type"));

                    if (serializedElementType == null || !declaredElementType.IsAssignableFrom(serializedElementType) || (serializedElementType != elementType && serializedElementType.IsAssignableFrom(elementType)))
                        serializedElementType = elementType;

                    object item = ReconstituteObject(childElement, serializedElementType, serializedElementType, collectionItemTag);

                    addMethod.Invoke(result, new object[] { item });

                    if (elementType == typeof(object) || elementType.IsInterface)
                        elementType = serializedElementType;
                }
                return result;
            }
            else if (expectedType.Namespace.Equals("System.Collections.Generic") && expectedType.Name.Equals("Dictionary`2"))
            {
                if(expectedType.GetGenericArguments()[0] != typeof(string) && expectedType.GetGenericArguments()[0] != typeof(Guid))
                    throw new XmlPersistenceException("Only strings and Guids are permitted as Dictionary keys");

                Type valueType = expectedType.GetGenericArguments()[1];                    
                Type declaredValueType = valueType;

                Type dictionaryType = (serializedType != null && expectedType.IsAssignableFrom(serializedType)) ? serializedType : expectedType;
                object result = Activator.CreateInstance(dictionaryType);
                MethodInfo addMethod = expectedType.GetMethod("Add");
                foreach (var child in GetChildrenIgnoringNamespaces(element, collectionItemTag))
                {
                    if (child is XmlElement)
                    {
                        XmlElement childElement = (XmlElement)child;
                        string key = childElement.GetAttribute("Key");
                        Type serializedValueType = XmlStore.ResolveSerializedType(childElement.GetAttribute("Type"));

                        if (serializedValueType == null || !declaredValueType.IsAssignableFrom(serializedValueType))
                            serializedValueType = valueType;

                        object item = ReconstituteObject(childElement, serializedValueType, serializedValueType, collectionItemTag);

                        addMethod.Invoke(result, new object[] { 
                           expectedType.GetGenericArguments()[0] == typeof(Guid)? (object)new Guid(key) : key, 
                           item
                    });

                        if (valueType == typeof(object) || valueType.IsInterface)
                            valueType = serializedValueType;
                    }
                }
                return result;
            }
            else if ("true".Equals(element.GetAttribute("IsDataContractSerialized"), StringComparison.OrdinalIgnoreCase) && expectedType.GetCustomAttributes(typeof(DataContractAttribute), true) != null)
            {
                using (MemoryStream sstr = new MemoryStream())
                {
                    using (XmlWriter xw = XmlWriter.Create(sstr))
                        element.WriteContentTo(xw);
                    sstr.Position = 0;

                    try
                    {
                        return new DataContractSerializer(expectedType).ReadObject(sstr);
                    }
                    catch (Exception ex)
                    {
                        throw new XmlPersistenceException(String.Format("Error deserializing DataContract object of type {0}", expectedType.FullName), ex);
                    }
                }
            }

            throw new XmlPersistenceException(String.Format("Type '{0}' not supported", expectedType.FullName));
        }

        public bool HasValue(string name)
        {
            return GetChildIgnoringNamespaces(_backing, name) != null;
        }

        /// <summary>
        /// Retrieves a nested node from the XmlStore by name, when collection items are marked
        /// by a certain tag that is not the default "Item" tag
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name"></param>
        /// <returns></returns>
        public T GetValue<T>(string name, String collectionItemTag)
        {
            XmlElement child = GetChildIgnoringNamespaces(_backing,name);
            if (child == null)
                return default(T);

            Type expectedType = typeof(T);
            Type serializedType = XmlStore.ResolveSerializedType(child.GetAttribute("Type"));

            if (serializedType == null)
                serializedType = expectedType;

            return (T)ReconstituteObject(child, expectedType, serializedType, collectionItemTag);
        }

        /// <summary>
        /// Helper method to enable getting childnodes that have their namespaces set
        /// </summary>
        /// <param name="child"></param>
        /// <param name="tagName"></param>
        /// <returns></returns>
        private List<XmlNode> GetChildrenIgnoringNamespaces(XmlElement child, String tagName)
        {
            List<XmlNode> result = new List<XmlNode>();
            XmlNodeList children = child.SelectNodes("child::" + tagName);
            if (children.Count > 0)
            {
                foreach (XmlNode n in children)
                    result.Add(n);
            }
            else
            {
                children = child.SelectNodes("child::*");
                foreach (XmlNode n in children)
                    if (n.LocalName.Equals(tagName))
                        result.Add(n);
            }
            return result;
        }

        /// <summary>
        /// Retrieves an attribute from the object annotated by this node.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name"></param>
        /// <returns></returns>
        public T GetAttribute<T>(string name)
        {
            return GetAttribute<T>(name, default(T));
        }

        /// <summary>
        /// Retrieves an attribute from the object annotated by this node, or a defaultValue if the attribute
        /// is not specified.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name"></param>
        /// <returns></returns>
        public T GetAttribute<T>(string name, T defaultValue)
        {
            if (typeof(T) != typeof(string) && !typeof(T).IsPrimitive && !typeof(T).IsEnum && typeof(T) != typeof(Version))
                throw new XmlPersistenceException("Only strings, primitive, and enumerated values can be stored as attributes");

            try
            {
                if (!_backing.HasAttribute(name))
                    return defaultValue;

                string s = _backing.GetAttribute(name);
                if (typeof(T) == typeof(double))
                {
                    double result;
                    if (!double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                        result = (double)TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(s);
                    return (T)(object)result;
                }
                if (typeof(T) == typeof(float))
                {
                    float result;
                    if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                        result = (float)TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(s);
                    return (T)(object)result;
                }
                if (typeof(T) == typeof(string) || typeof(T).IsPrimitive || typeof(T).IsEnum)
                    return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(s);
                else if (typeof(T) == typeof(Version))
                    return (T)(object)new Version(s);
                else
                    throw new XmlPersistenceException("Only strings, primitive, and enumerated values can be stored as attributes");


            }
            catch (Exception e)
            {
                throw new XmlPersistenceException("Error reading attribute; see inner exception for details", e);
            }
        }

        #endregion

        internal void AddBlob(XmlBlob blob)
        {
            foreach (var u in blob.Unknowns)
            {
                var unknownFrag = _backing.OwnerDocument.CreateDocumentFragment();
                unknownFrag.InnerXml = u;

                if (_backing.GetElementsByTagName(unknownFrag.FirstChild.Name).Count == 0)
                    _backing.AppendChild(unknownFrag);
            }
        }


    }
}
