using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml;
using Microsoft.Win32;

namespace ArtOfTest.Common.Serialization
{
    /// <summary>
    /// Provides static methods for loading an XmlPersistable object from a file or string and
    /// for saving an XmlPersistable object to a file or string.
    /// </summary>
    public class XmlStore
    {
        #region Static members

        /// <summary>
        /// Reads an XmlPersistable object from a file.
        /// </summary>
        /// <typeparam name="T">The XmlPersistable object type.</typeparam>
        /// <param name="filename">The name of the file containing 
        ///the serialized XmlPersistable object.</param>
        /// <returns>The reconstituted XmlPersistable object.</returns>
        public static T ReadFromFile<T>(string filename) where T : IXmlPersistable
        {
            // Any failure, whether in parsing, type resolution or LoadFrom, is wrapped in
            // XmlPersistenceException.
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while the document
                // is loaded.
                doc.XmlResolver = null;
                doc.Load(filename);
                return Reconstitute<T>(doc);
            }
            catch (Exception e)
            {
                throw new XmlPersistenceException("Error deserializing object", e);
            }
        }

        /// <summary>
        /// Reads from string.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="xmlString">The XML string.</param>
        /// <returns></returns>
        public static T ReadFromString<T>(string xmlString) where T : IXmlPersistable
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xmlString);
                return Reconstitute<T>(doc);
            }
            catch (Exception e)
            {
                throw new XmlPersistenceException("Error deserializing object", e);
            }
        }

        /// <summary>
        /// The root element's Type attribute chooses the concrete class. If that type cannot be
        /// resolved or is not assignable to T, T itself is created, so T needs a public
        /// parameterless constructor and must not be abstract in that case.
        /// </summary>
        static T Reconstitute<T>(XmlDocument doc) where T : IXmlPersistable
        {
            Type actualType = XmlStore.ResolveSerializedType(doc.DocumentElement.GetAttribute("Type"));
            Type objType = actualType;
            if (!typeof(T).IsAssignableFrom(actualType))
                objType = typeof(T);

            T obj = (T)Activator.CreateInstance(objType);
            XmlElement xElem = doc.DocumentElement;
            // The blob is attached before LoadFrom, so that data LoadFrom cannot use is kept for
            // the next save.
            if (obj.XmlBlob == null) obj.XmlBlob = new XmlBlob();
            XmlStoreNode store = new XmlStoreNode(xElem, obj.XmlBlob);

            obj.LoadFrom(store);
            return obj;
        }

        /// <summary>
        /// Returns null for a null or empty name or when no assembly has the type. Names are stored
        /// as FullName without an assembly, so Type.GetType only finds types in mscorlib or in the
        /// calling assembly.
        /// </summary>
        public static Type ResolveSerializedType(string typeName)
        {
            if (string.IsNullOrEmpty(typeName)) return null;
            // Try it the easy way first
            Type type = Type.GetType(typeName);

            // That didn't work.  Check all the assemblies our appdomain knows about seeing if they
            // have this type
            if (type == null)
            {
                Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
                foreach (Assembly asm in assemblies)
                {
                    type = asm.GetType(typeName);
                    if (type != null)
                        return type;
                }
            }

            // That didn't work.  Check the plugins folder for an assembly that has this type
            if (type == null)
            {
                Assembly pluginAssemlby = FindContainingPlugin(typeName);
                if (pluginAssemlby != null)
                    type = pluginAssemlby.GetType(typeName);
            }

            return type;
        }

        /// <summary>
        /// Every DLL in Plugins is loaded with LoadFrom until one has the type. Assemblies loaded
        /// here stay loaded in the domain even if they do not have the type.
        /// </summary>
        private static Assembly FindContainingPlugin(string typeName)
        {
            RegistryKey reg = RegistryConstants.GetRegistryRoot();

            if (reg == null)
                return null;

            string binLocation = reg.GetValue("BinPath") as string;
            if (binLocation == null)
            {
                TraceInfo.Trace("Unable to get registry value HKLM\\SOFTWARE\\Telerik\\WebUITestStudio\\BinPath");
                return null;
            }

            string pluginLocation = Path.Combine(binLocation, "Plugins");
            if (!Directory.Exists(pluginLocation))
            {
                TraceInfo.Trace("Plugins directory not found");
                return null;
            }

            pluginLocation = Path.GetFullPath(pluginLocation);

            // A DLL that fails to load is traced and skipped, so one bad plugin does not stop the
            // search.
            foreach (string assemblyFileName in Directory.GetFiles(pluginLocation, "*.dll"))
            {
                try
                {
                    Assembly assembly = Assembly.LoadFrom(assemblyFileName);

                    if (assembly.GetType(typeName) != null)
                        return assembly;
                }
                catch (Exception e)
                {
                    TraceInfo.TraceException(e, "XmlStore.FindContainingPlugin");
                }
            }

            return null;
        }

        /// <summary>
        /// Saves an XmlPersistable object to a file.
        /// </summary>
        /// <param name="filename">The name of the file into which the serialized XmlPersistable
        /// object will be placed.</param>
        /// <param name="value">The XmlPersistable object.</param>
        public static void SaveToFile(string filename, IXmlPersistable value)
        {
            XmlDocument doc = BuildDocument(value);
            doc.Save(filename);
        }

        /// <summary>
        /// Saves an XmlPersistable object to a string.
        /// </summary>
        /// <param name="value">The XmlPersistable object.</param>
        /// <returns>The serialized version of the XmlPersistable object.</returns>
        public static string SaveToString(IXmlPersistable value)
        {
            XmlDocument doc = BuildDocument(value);
            return doc.OuterXml;
        }

        static XmlDocument BuildDocument(IXmlPersistable value)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement elem = doc.CreateElement(value.RootName);

            Type valueType = value.GetType();
            // While generics can be used to create a new object of the correct type, we really
            // only need/want the name of the type.  This will allow us to find the correct object
            // even if the dependent assemblies are in the GAC.
            string assemblyType = valueType.FullName;
            elem.SetAttribute("Type", assemblyType);
            elem.SetAttribute("Version", value.CurrentVersion.ToString());
            if (value.XmlBlob == null) value.XmlBlob = new XmlBlob();
            XmlStoreNode store = new XmlStoreNode(elem, value.XmlBlob);

            value.SaveTo(store);
            // The blob is added after SaveTo, so preserved unknown elements are only appended when
            // SaveTo has not already written an element with the same name.
            store.AddBlob(value.XmlBlob);
            doc.AppendChild(elem);
            return doc;
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlStore"/> class.
        /// </summary>
        /// <param name="value">The XmlPersistable object to add to the store.</param>
        public XmlStore(IXmlPersistable value)
        {
            // The document is built once here, so later changes to value do not appear in
            // SaveToFile or SaveToString.
            _backing = BuildDocument(value);
        }

        private XmlDocument _backing;

        /// <summary>
        /// Saves to file.
        /// </summary>
        /// <param name="filename">The filename.</param>
        public void SaveToFile(string filename)
        {
            _backing.Save(filename);
        }

        /// <summary>
        /// Saves to string.
        /// </summary>
        /// <returns></returns>
        public string SaveToString()
        {
            return _backing.OuterXml;
        }
    }
}
