using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;

namespace ArtOfTest.Common.Serialization
{
    /// <summary>
    /// Provides methods for reading/writing XML-serialized object graphs.  IXmlPersistable objects
    /// are serialized as XML blobs where details are known (i.e. concrete aspects of the data), but
    /// blob data is persisted to the XmlBlob object so that unknown or new elements can be persisted 
    /// where they aren't understood, such as on versions of the product where they aren't known or implemented.
    /// </summary>
    public class XmlStore
    {
        /// <summary>
        /// Built once in the constructor. The instance save methods write this snapshot, so later
        /// changes to the object are not included.
        /// </summary>
        XmlDocument _backing;


        /// <summary>
        /// Deserializes an object using the XML document on disk.
        /// </summary>
        /// <typeparam name="T">The resulting deserialized object is simply cast to this type.</typeparam>
        /// <param name="filename">Path to load XML from</param>
        /// <returns>The deserialized object as the given type. Types derived from T can be returned.</returns>
        public static T ReadFromFile<T>(string filename, IEnumerable<Type> knownTypes = null) where T : IXmlPersistable
        {
            // Any failure, including a missing file or malformed XML, surfaces as
            // XmlPersistenceException.
            try
            {
                var doc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the document are not
                // fetched.
                doc.XmlResolver = null;
                doc.Load(filename);

                return Reconstitute<T>(doc, knownTypes);
            }
            catch (Exception ex)
            {
                throw new XmlPersistenceException("Error deserializing object", ex);
            }
        }

        /// <summary>
        /// Reads exactly one top-level element starting at the stream's current position. This lets
        /// several objects be read one after another from the same stream.
        /// </summary>
        public static T ReadFromStream<T>(Stream stream, IEnumerable<Type> knownTypes = null)
        {
            try
            {
                // grab our marker for the beginning of the doc
                var beg = stream.Position;

                // just read one element from the stream...
                using (var reader = XmlReader.Create(stream, new XmlReaderSettings() { ConformanceLevel = ConformanceLevel.Fragment }))
                {
                    reader.Read();
                    while (!reader.IsStartElement())  // avoid newlines
                    {
                        if (!reader.Read())
                            throw new XmlPersistenceException("No element found in stream");
                    }
                    var str = reader.ReadOuterXml();
                    // The reader buffers ahead, and str is written anew (what went before the
                    // element dropped, characters not counted in bytes), so the position is set
                    // after the last '>' before the node the reader now stands on, found by
                    // counting lines and columns over the UTF-8 bytes from beg.
                    var next = (IXmlLineInfo)reader;
                    long end = beg, pos = beg;
                    int line = 1, column = 1, b;
                    stream.Seek(beg, SeekOrigin.Begin);
                    while ((reader.EOF || line < next.LineNumber || column < next.LinePosition) && (b = stream.ReadByte()) != -1)
                    {
                        pos++;
                        if (b == '>')
                            end = pos;
                        if (b == '\n')
                        {
                            line++;
                            column = 1;
                        }
                        else if ((b & 0xC0) != 0x80 && !(b == 0xEF && pos == beg + 1)) // not a continuation byte or the byte order mark
                            column += b >= 0xF0 ? 2 : 1;
                    }
                    stream.Seek(end, SeekOrigin.Begin);

                    return ReadFromString<T>(str, knownTypes); 
                }
            }
            catch (Exception ex)
            {
                throw new XmlPersistenceException("Error deserializing object", ex);
            }
        }

        /// <summary>
        /// T is unconstrained here, but Reconstitute throws if the created instance is not
        /// IXmlPersistable.
        /// </summary>
        public static T ReadFromString<T>(string xmlString, IEnumerable<Type> knownTypes = null)
        {
            try
            {
                var doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xmlString);

                return Reconstitute<T>(doc, knownTypes);
            }
            catch (Exception ex)
            {
                throw new XmlPersistenceException("Error deserializing object", ex);
            }
        }

        /// <summary>
        /// Order matters. The type is resolved from the Type attribute, the instance is created,
        /// DataMember properties are filled, and then LoadFrom runs, so LoadFrom sees and can
        /// overwrite those values.
        /// </summary>
        private static T Reconstitute<T>(XmlDocument doc, IEnumerable<Type> knownTypes)
        {
            Type objType = ResolveSerializedType(doc.DocumentElement.GetAttribute("Type"));

            // Ensure the saved object is at least of the same type (or super-type) as our declared type.
            Type type = objType;
            // Falls back to T when the recorded type is absent, cannot be resolved, is not
            // assignable to T, or is not IXmlPersistable. The chosen type needs a public
            // parameterless constructor, or Activator throws.
            if (objType == null || !typeof(T).IsAssignableFrom(objType) || !typeof(IXmlPersistable).IsAssignableFrom(objType))
                type = typeof(T);

            // Get an instance of the persisted type.....
            T obj = (T)Activator.CreateInstance(type);
            IXmlPersistable persistedObj = obj as IXmlPersistable;
            if (persistedObj == null)
            {
                throw new XmlPersistenceException("Serialized object is not IXmlPersistable");
            }

            // Get the data stored in the serialized object's document...
            var parent = doc.DocumentElement;

            // We have a new configuration object...start deserializing...
            if (persistedObj.XmlBlob == null)
                persistedObj.XmlBlob = new XmlBlob();
            // The object's existing blob is reused, so the same instance reaches AddBlob when the
            // object is saved again.
            var store = new XmlStoreNode(parent, persistedObj.XmlBlob, knownTypes);

            // Deserialize first the officially decorated tagged properties
            ReadDataMemberProperties(obj, parent, store, knownTypes);

            // Load the specifics of each object
            persistedObj.LoadFrom(store);

            return obj;
        }

        /// <summary>
        /// Restores each property listed under __DataMembers. A property is set only if it is
        /// public, has DataMember, and its declared type accepts the recorded type. Anything else
        /// is skipped.
        /// </summary>
        internal static void ReadDataMemberProperties(object obj, XmlElement root, XmlStoreNode store, IEnumerable<Type> knownTypes)
        {
            List<string> dataMembers = store.GetValue<List<string>>("__DataMembers");
            if (dataMembers != null && dataMembers.Count > 0)
            {
                foreach (string dataMemberId in dataMembers)
                {
                    try
                    {
                        XmlElement element = store.GetChildIgnoringNamespaces(root, dataMemberId);
                        if (element != null)
                        {
                            string propertyName = element.GetAttribute("PropertyName");
                            PropertyInfo prop = obj.GetType().GetProperty(propertyName);
                            // DataMember is checked on load as well as on save, so a file can set
                            // only properties that carry it.
                            if (prop == null || prop.GetCustomAttributes(typeof(DataMemberAttribute), true).Length == 0)
                                continue;
                            Type propertyType = ResolveSerializedType(element.GetAttribute("PropertyType"));
                            if (propertyType == null || !prop.PropertyType.IsAssignableFrom(propertyType))
                                continue;
                            object val = null;
                            using (MemoryStream stream = new MemoryStream())
                            {
                                using (XmlWriter writer = XmlWriter.Create(stream))
                                {
                                    // Only the element's content is written, without the wrapper
                                    // and its attributes, so the serializer sees the payload
                                    // produced by DataContractSerializer on save.
                                    element.WriteContentTo(writer);
                                }
                                // Rewinds so the serializer reads from the start of what was just
                                // written.
                                stream.Position = 0;
                                try
                                {
                                    DataContractSerializer dcs = null;
                                    // Values saved with known types need the same knownTypes here,
                                    // or polymorphic values cannot be read.
                                    if (knownTypes == null)
                                        dcs = new DataContractSerializer(propertyType);
                                    else
                                        dcs = new DataContractSerializer(propertyType, knownTypes);
                                    val = dcs.ReadObject(stream);
                                }
                                catch (Exception serializationException)
                                {
                                    throw new XmlPersistenceException(
                                        string.Format(
                                            "Error deserializing DataMember object of type {0}",
                                            propertyType.FullName),
                                        serializationException);
                                }
                            }
                            prop.SetValue(obj, val, null);
                        }
                    }
                    catch (Exception exc)
                    {
                        // A failing member is logged and skipped. Its property keeps the value the
                        // constructor gave it, and the remaining members still load.
                        TraceInfo.Error.ReportException(exc);
                    }
                }
            }
        }

        /// <summary>
        /// Lookup order is Type.GetType, then each loaded assembly, then plug-in DLLs, then
        /// building a generic type from its name. Returns null for a null or empty name or when
        /// nothing matches. FileLoadException moves on to the next step.
        /// </summary>
        public static Type ResolveSerializedType(string typeName)
        {
            if (string.IsNullOrEmpty(typeName)) return null;
            Type type = null;

            try
            {
                type = Type.GetType(typeName);
            }
            catch (FileLoadException)
            {
            }

            if (type == null)
            {
                // The first loaded assembly that defines the name wins.
                var assemblies = AppDomain.CurrentDomain.GetAssemblies();
                foreach (var assembly in assemblies)
                {
                    try
                    {
                        type = assembly.GetType(typeName);
                    }
                    catch (FileLoadException)
                    {
                    }

                    if (type != null)
                        return type;
                }
                
            }

            if (type == null)
            {
                // find the plugin and load the DLL maybe?
                Assembly plugin = FindContainingPlugin(typeName);
                if (plugin != null)
                {
                    try
                    {
                        type = plugin.GetType(typeName);
                    }
                    catch (FileLoadException)
                    {
                    }
                }
            }

            // Only generic FullNames contain '[', for example
            // "System.Collections.Generic.List`1[[System.String, mscorlib, ...]]".
            if (type == null && typeName.Contains("["))
            {
                type = TryBuildGenericType(typeName);
            }

            return type;
        }

        /// <summary>
        /// Matches the text before the first '[' against every loaded type, for example
        /// "System.Collections.Generic.List`1". Later matches overwrite earlier ones. An argument
        /// that resolves to null makes MakeGenericType throw.
        /// </summary>
        private static Type TryBuildGenericType(string typeName)
        {
            var types = AppDomain.CurrentDomain.GetAssemblies();
            Type foundType = null;
            foreach (var a in types)
            {
                var aTypes = new Type[] { };
                try
                {
                    aTypes = a.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    // When some types fail to load, the ones that did load are still searched.
                    aTypes = ex.Types.Where(t => t != null).ToArray();
                }
                foreach (var at in aTypes)
                {
                    // get the base type (could be another generic?)
                    var baseName = typeName.Substring(0, typeName.IndexOf('['));
                    if (at.FullName.Equals(baseName))
                    {
                        var baseType = at;
                        // now get the inner types which could be recursive so a method would be ideal
                        var typeArgs = GetInnerTypeNames(typeName).Select(tn => ResolveSerializedType(tn)).ToArray();
                        foundType = baseType.MakeGenericType(typeArgs);
                    }
                }
            }
            return foundType;
        }

        /// <summary>
        /// Removes the first '[' and the final character. "List`1[[X, a]]" becomes "[X, a]", and
        /// each bracketed entry is then extracted in turn.
        /// </summary>
        private static IList<string> GetInnerTypeNames(string outerTypeString)
        {
            var results = new List<string>();
            var firstIndex = outerTypeString.IndexOf('[');
            var innerTypesString = outerTypeString.Substring(firstIndex + 1, outerTypeString.Length - firstIndex - 2);
            // now get the types that we have in this string
            string currTypeString = null;
            var prevIdx = 0;
            while (GetInnerTypeName(innerTypesString, prevIdx, out currTypeString, out prevIdx))
            {
                results.Add(currTypeString);
            }
            return results;
        }

        /// <summary>
        /// Returns false once no '[' remains after start, which ends the caller's loop.
        /// </summary>
        private static bool GetInnerTypeName(string typeList, int start, out string typeName, out int nextTypeStart)
        {
            int nestLevel = 0;
            var beg = typeList.IndexOf('[', start);
            if (beg == -1)
            {
                typeName = null;
                nextTypeStart = typeList.Length;
                return false;
            }

            var end = typeList.IndexOf(']', beg + 1);
            var cb = typeList.IndexOf('[', beg + 1);
            if (cb == -1 || cb > end)
            {
                // For a non-nested entry "[X, a]", this gives "X, " and the cut at the comma
                // leaves "X", the type name without assembly details.
                typeName = typeList.Substring(beg + 1, end - beg - 2);
                typeName = typeName.Substring(0, typeName.IndexOf(','));
                nextTypeStart = end + 1;
                return true;
            }
            else if (cb != -1 && cb < end)
            {
                // see if there are a matching set
                nestLevel++;
                // When another '[' opens before the first ']', the entry holds a nested generic.
                // The loop tracks bracket depth to find where the entry ends, and that name is
                // resolved again through ResolveSerializedType.
                var lastClosedOpenBrace = cb + 1;
                var endTypeName = 0;
                while (nestLevel > 0)
                {
                    // closing brace comes first (or cb == -1..no other open braces in the string)
                    if (cb == -1 || cb > end)
                    {
                        nestLevel--;
                        if (nestLevel == 0)
                        {
                            endTypeName = lastClosedOpenBrace;
                        }
                        else
                        {
                            lastClosedOpenBrace = (end + 1);
                            end = typeList.IndexOf(']', lastClosedOpenBrace);
                        }
                    }
                    // open brace comes first
                    else if (cb != -1 && cb < end)
                    {
                        nestLevel++;
                        lastClosedOpenBrace = cb + 1;
                        cb = typeList.IndexOf('[', lastClosedOpenBrace);
                    }
                }
                typeName = typeList.Substring(beg + 1, endTypeName - beg - 1);
                nextTypeStart = endTypeName + 1;
                return true;
            }
            typeName = default(string);
            nextTypeStart = 0;
            return false;
        }

        /// <summary>
        /// Returns the first DLL under BinPath\Plugins that defines the type. Returns null when
        /// BinPath is blank or the folder is absent. DLLs that fail to load are logged and skipped.
        /// </summary>
        private static Assembly FindContainingPlugin(string typeName)
        {
            if (string.IsNullOrWhiteSpace(RegistryConstants.BinPath))
            {
                TraceInfo.Error.WriteLine("Unable to get registry value for BinPath.");
                return null;
            }

            string pluginPath = Path.Combine(RegistryConstants.BinPath, "Plugins");
            if (!Directory.Exists(pluginPath))
            {
                TraceInfo.Error.WriteLine("Plugins directory not found");
                return null;
            }

            // at this point, we are in the executing bin folder with many DLLs, we're looking for one in the plugins folder
            pluginPath = Path.GetFullPath(pluginPath);

            var files = Directory.GetFiles(pluginPath, "*.dll");
            foreach (var file in files)
            {
                try
                {
                    // Each DLL examined stays loaded in the AppDomain, because .NET Framework
                    // cannot unload a single assembly.
                    Assembly asm = Assembly.LoadFrom(file);
                    if (asm.GetType(typeName) != null)
                        return asm;
                }
                catch (Exception ex)
                {
                    TraceInfo.Error.ReportException(ex);
                }
            }

            return null;
        }

        /// <summary>
        /// Saves a given object that implements IXmlPersistable to a given file name.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="value"></param>
        public static void SaveToFile(string filename, IXmlPersistable value, IEnumerable<Type> knownTypes = null)
        {
            var doc = BuildDocument(value, knownTypes);

            doc.Save(filename);
        }

        public static void SaveToStream(Stream stream, IXmlPersistable value, IEnumerable<Type> knownTypes = null)
        {
            var doc = BuildDocument(value, knownTypes);

            doc.Save(stream);
        }

        public static string SaveToString(IXmlPersistable value, IEnumerable<Type> knownTypes = null)
        {
            var doc = BuildDocument(value, knownTypes);

            return doc.OuterXml; 
        }

        /// <summary>
        /// Builds the root element with Type and Version, then writes DataMember properties, then
        /// runs SaveTo, then the blob, and finally the __DataMembers list. The root is attached to
        /// the document last.
        /// </summary>
        private static XmlDocument BuildDocument(IXmlPersistable value, IEnumerable<Type> knownTypes)
        {
            // Create an XML document to hold generic serialized object information established by this class.
            XmlDocument doc = new XmlDocument();

            // Serialization depth one
            XmlElement rootElement = doc.CreateElement(value.RootName);

            // Add serialized type information
            string valueType = value.GetType().FullName;
            // FullName carries no assembly name, so loading depends on ResolveSerializedType
            // searching loaded assemblies and plug-ins.
            rootElement.SetAttribute("Type", valueType);
            rootElement.SetAttribute("Version", value.CurrentVersion.ToString());

            // Begin serializing the given value.
            List<string> dataMembers = new List<string>();
            PersistDataMemberProperties(value, rootElement, dataMembers, knownTypes);
            
            if(value.XmlBlob == null)
                value.XmlBlob = new XmlBlob();

            XmlStoreNode root = new XmlStoreNode(rootElement, value.XmlBlob, knownTypes);
            value.SaveTo(root);

            // If this object has an XmlBlob, save it in a special place.
            root.AddBlob(value.XmlBlob);
            // Read back first by ReadDataMemberProperties to know which child elements hold
            // DataMember payloads.
            root.AddValue("__DataMembers", dataMembers);
            doc.AppendChild(rootElement);
            return doc;
        }

        /// <summary>
        /// Writes each public DataMember property that lacks XmlPersisted as a child element named
        /// "__DataMember_" plus the DataMember Name or the property name, for example
        /// "__DataMember_Timeout".
        /// </summary>
        internal static void PersistDataMemberProperties(IXmlPersistable value, XmlElement root, List<string> dataMembers, IEnumerable<Type> knownTypes = null)
        {
            if (value.GetType().GetCustomAttributes(typeof(DataContractAttribute), true) != null)
            {
                foreach (PropertyInfo property in value.GetType().GetProperties())
                {
                    // Don't serialize non-decoratable unified-mode API elements
                    if (property.GetCustomAttributes(typeof(XmlPersistedAttribute), true).Length == 0)
                    {
                        var dataMemberAttrs = property.GetCustomAttributes(typeof(DataMemberAttribute), true);
                        if (dataMemberAttrs.Length > 0)
                        {
                            try
                            {
                                DataMemberAttribute dataMemberAttr = (DataMemberAttribute)dataMemberAttrs[0];
                                // eService prefix (starts with __ because that's what the common serializer uses....)
                                string dataMemberId = "__DataMember_";
                                // The id becomes an element name, so a DataMember Name must be a
                                // valid XML name.
                                if (!string.IsNullOrEmpty(dataMemberAttr.Name))
                                    dataMemberId += dataMemberAttr.Name;
                                else
                                    dataMemberId += property.Name;

                                DataContractSerializer dcs = null;
                                if (knownTypes == null)
                                    dcs = new DataContractSerializer(property.PropertyType);
                                else
                                    dcs = new DataContractSerializer(property.PropertyType, knownTypes);

                                MemoryStream stream = new MemoryStream();
                                dcs.WriteObject(stream, property.GetValue(value, null));
                                stream.Position = 0;
                                string serialized = (new StreamReader(stream)).ReadToEnd();
                                XmlDocumentFragment docFrags = root.OwnerDocument.CreateDocumentFragment();
                                docFrags.InnerXml = serialized;
                                XmlElement propertyElement = root.OwnerDocument.CreateElement(dataMemberId);
                                // required to ensure deserializing only DataMember classes when saved.
                                propertyElement.SetAttribute("IsDataContractSerialized", true.ToString());
                                propertyElement.SetAttribute("PropertyName", property.Name);
                                // Generic FullNames include bracketed arguments, which
                                // TryBuildGenericType parses on load.
                                propertyElement.SetAttribute("PropertyType", property.PropertyType.FullName);
                                // DataContractSerializer writes a single root element, which
                                // becomes the only child of the property element.
                                propertyElement.AppendChild(docFrags.FirstChild);
                                root.AppendChild(propertyElement);
                                dataMembers.Add(dataMemberId);
                            }
                            catch (SerializationException exc)
                            {
                                // Only SerializationException is caught here. Any other exception
                                // propagates out of the save.
                                TraceInfo.Serialization.ReportException(exc, "Error serializing DataMember properties of IXmlPersistable object");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Serializes immediately, so errors surface here rather than at save time.
        /// </summary>
        public XmlStore(IXmlPersistable value, IEnumerable<Type> knownTypes = null)
        {
            _backing = BuildDocument(value, knownTypes);
        }

        public void SaveToFile(string filename)
        {
            _backing.Save(filename);
        }

        public string SaveToString()
        {
            return _backing.OuterXml;
        }
    }
}
