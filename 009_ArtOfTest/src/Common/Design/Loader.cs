using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Data;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Extensibility;
using ArtOfTest.Common.Serialization;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Wpf;
using Newtonsoft.Json;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace ArtOfTest.Common.Design
{
    /// <summary>
    /// Utility class that is used to load all the type translators and controls that
    /// are available at design-time. This includes all the built-in controls and
    /// convertors + any custom user controls/translators that were installed.
    /// </summary>
    static class Loader
    {
        /// <summary>
        /// The full strong name pins the default translator assembly to the designer version, so
        /// Assembly.Load resolves that exact build and not whichever copy is probed first.
        /// </summary>
        private static readonly string DEFAULT_TRANSLATOR_ASSEMBLY = "ArtOfTest.WebAii, Version=" + VersionConstants.DesignerVersion + ", Culture=neutral, PublicKeyToken=4fd5f65be123776c";
        /// <summary>
        /// Despite the name this holds assemblies, not types: the built-in translator assembly plus
        /// every DLL loaded from the Translators folder.
        /// </summary>
        private static List<Assembly> _additionalLoadedTypes;
        private static List<Assembly> _addReferenceAssemblies;

        /// <summary>
        /// Stays null until a load method runs, so LoadedTypes and GetKnownTypes can see null
        /// before then.
        /// </summary>
        private static HashSet<Type> _loadedTypes;

        /// <summary>
        /// Mapping from namespace (the right side of the "using" statement) to an additional set of namespaces
        /// that should be included in the namespace list in Visual Studio (these will also appear as part of
        /// the using section in the generated code).
        /// </summary>
        private static Dictionary<string, string> _namespaceMappings;

        /// <summary>
        /// Mapping from type name to the type that should be generated in the code. This can be used to generate obfuscated names for 
        /// UI elements that are dynamically generated and don't have static typenames.
        /// </summary>
        private static Dictionary<string, string> _typeMappings;

        private static List<ICustomSilverlightTypesProvider> _customSilverlightTypesProviders;

        /// <summary>
        /// Set once at the end of LoadTranslatorGroups; later calls return it unchanged, even with
        /// a different bIdentifySerializableTypes value.
        /// </summary>
        private static Dictionary<TechnologyType, List<TranslatorGroup>> _cachedTranslatorGroups;
        /// <summary>
        /// A list of specific name spaces that we blacklist, this will be done to avoid decoration of 
        /// these types with the [DataContract] and the[OmitFromLoaderKnownTypes]
        /// for some top level telerik object for an example Map object so that it wont expose its inner serialization objects
        /// this will be handled the same way as types that contain the [OmitFromLoaderKnownTypes] attribute
        /// </summary>
        private static readonly IList<string> _blacklistedNamespaces = new List<string>()
        {
            "Telerik.Windows.Controls.Map"
        };
        /// <summary>
        /// Assemblies whose types are not read for serialization names: WebDriverBiDi, the BiDi protocol library that
        /// the DevTools browser manager (PuppeteerSharp) loads, holds none of the project's serializable types, and
        /// reading its types aborts Mono's runtime. System.ServiceModel holds none either, and under Mono the schema of
        /// its message filters (data contracts) is not implemented, so an XML reader given them as known types fails.
        /// </summary>
        private static readonly IList<string> _unreadAssemblies = new List<string>()
        {
            "WebDriverBiDi",
            "System.ServiceModel"
        };
        /// <summary>
        ///  Same idea as _blacklistedNamespaces but for types that inherit from a certain type.
        /// </summary>
        private static readonly IList<Type> _blacklistedDerivedTypes = new List<Type>()
        {
            typeof(List<int>)
        };
        /// <summary>
        /// Keys are "namespace:name" data contract names, so two types with the same contract name
        /// are indexed only once. Also used as the lock for AddToKnownTypes.
        /// </summary>
        private static HashSet<string> _indexedContracts = new HashSet<string>();
        /// <summary>
        /// Full names of assemblies already scanned for serializable types; it stops the same
        /// assembly being indexed twice.
        /// </summary>
        private static HashSet<string> loadedAssemblies = new HashSet<string>();

        static Loader()
        {
			// Registers the dependency resolver before any member runs, so the Assembly.Load and
			// LoadFrom calls below can find their dependencies.
			ArtOfTest.Core.Common.BaseDependencyLoader.RegisterResolver();
		}

        /// <summary>
        /// Adds host-supplied type names to the known types. It does nothing until _loadedTypes
        /// exists, so it only has an effect after a load method has run.
        /// </summary>
        public static void ParseHostLoadedTypes(List<string> typeList)
        {
            if (_loadedTypes != null)
            {
                typeList.ForEach(type =>
                {
                    // Type.GetType returns null for names it can't resolve (for example, names
                    // without an assembly outside mscorlib and this assembly), and such entries
                    // are skipped.
                    var serializedType = Type.GetType(type);
                    if (serializedType != null)
                    {
                        AddToKnownTypes(serializedType);
                    }

                });

            }
        }

        /// <summary>
        /// Returns a map of translator groups (key is the technology type, and the
        /// value is the list of translators in that group/technology).
        /// </summary>
        public static Dictionary<TechnologyType, List<TranslatorGroup>> LoadTranslatorGroups(bool bIdentifySerializableTypes = true)
        {
            // Only the first call does the work. The mapping dictionaries below are rebuilt only
            // on that first call.
            if (_cachedTranslatorGroups != null)
            {
                // No need to load translator groups more than one time!
                return _cachedTranslatorGroups;
            }

            TraceInfo.TestStudio.StartFunctionScope();

            Dictionary<TechnologyType, List<TranslatorGroup>> retVal = new
                Dictionary<TechnologyType, List<TranslatorGroup>>();

            // New as of V6.3
            if (_additionalLoadedTypes == null)
                _additionalLoadedTypes = new List<Assembly>();

            // These collections are recreated rather than appended to. The Detect* helpers below
            // require them to be non-null.
            _addReferenceAssemblies = new List<Assembly>();

            _namespaceMappings = new Dictionary<string, string>();

            _typeMappings = new Dictionary<string, string>();

            _customSilverlightTypesProviders = new List<ICustomSilverlightTypesProvider>();

            // Identify the data contract serialization types
            // New as of V6.3
            if (_loadedTypes == null)
                _loadedTypes = new HashSet<Type>();

            // First load the ArtOfTest.WebAii assembly since its there all the time, so all the translators
            // will be loaded.
            _additionalLoadedTypes.Add(Assembly.Load(DEFAULT_TRANSLATOR_ASSEMBLY));

            // Now get each translator DLL and load it
            DirectoryInfo dir = GetTranslatorsFolderFromRegistry();
            if (dir != null)
            {
                // A DLL that fails to load or reflect is logged and skipped, so one bad add-in
                // does not stop the rest loading.
                foreach (FileInfo DLL in dir.GetFiles("*.dll"))
                {
                    try
                    {
                        Assembly assm = Assembly.LoadFrom(DLL.FullName);

                        // New as of V6.3
                        _additionalLoadedTypes.Add(assm);

                        DetectNamespaceMappings(assm);

                        DetectAddReference(assm);

                        DetectCustomSilverlightTypes(assm);

                        // GetTypes throws ReflectionTypeLoadException if any type fails to load.
                        // Here that goes to the outer catch and drops the whole DLL, unlike
                        // IndexLoadedSerializationTypes, which keeps the types that loaded.
                        Type[] assemblyTypes = assm.GetTypes();

                        // we will be doing extra checks in case we want to load the serialiazable types
                        if (bIdentifySerializableTypes)
                        {
                            // The assembly is marked as scanned here, so later
                            // ValidateAndIndexSerializationTypes calls skip it. Its types are
                            // indexed in the loop below instead.
                            if (!loadedAssemblies.Contains(assm.FullName))
                            {
                                loadedAssemblies.Add(assm.FullName);
                            }

                            // New as of V6.3
                            if (_loadedTypes == null)
                                _loadedTypes = new HashSet<Type>();

                        }

                        foreach (Type t in assemblyTypes)
                        {

                            // Now get all its assembly types and try to create instance for
                            // all those who inherit from "TranslatorGroup"
                            if (typeof(TranslatorGroup).IsAssignableFrom(t) && !t.IsAbstract)
                            {
                                // Basically the type is a user translator group, so create a
                                // and the key of the map will be the TechnologyType (all translators
                                // for the same tech. type will be grouped in the same group)
                                TranslatorGroup group = (TranslatorGroup)Activator.CreateInstance(t);

                                // Load any type mappings into the general dictionary
                                DetectTypeMappings(group);
                                // Groups are keyed by technology type, and several groups can
                                // share one key. There is no name check here, unlike the intrinsic
                                // pass below.
                                if (!retVal.ContainsKey(group.TechnologyType))
                                {
                                    retVal[group.TechnologyType] = new List<TranslatorGroup>();
                                }
                                retVal[group.TechnologyType].Add(group);

                            }

                            if (bIdentifySerializableTypes)
                            {
                                try
                                {
									// A continue here skips only the serializable-type check.
									// Translator group creation for this type has already happened
									// above.
									if (_blacklistedNamespaces.Any(badNamespace => t.FullName.Contains(badNamespace)))
									{
										continue;
									}
                                    if (Attribute.IsDefined(t, typeof(DataContractAttribute))
                                        || Attribute.IsDefined(t, typeof(JsonObjectAttribute))
                                        || Attribute.IsDefined(t, typeof(JsonArrayAttribute))
                                        || Attribute.IsDefined(t, typeof(JsonDictionaryAttribute))
                                        || Attribute.IsDefined(t, typeof(CollectionDataContractAttribute)))
                                    {
                                        // Open generic types can't be instantiated for
                                        // serialization, and the Omit attribute lets a type opt
                                        // out of the list.
                                        if (!t.ContainsGenericParameters && !Attribute.IsDefined(t, typeof(OmitFromLoaderKnownTypesAttribute)))
                                        {
                                            AddToKnownTypes(t);
                                        }
                                    }


                                }
                                catch (ReflectionTypeLoadException ex)
                                {
                                    TraceInfo.Warning.ReportException(ex, "Exception trying to enumerate know types for assembly " + assm.FullName);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        TraceInfo.Error.ReportException(ex, "Failure loading \"{0}\" from Translators folder. See the app log for details.", DLL.FullName);
                    }
                }
            }
            else
            {
                TraceInfo.Error.WriteLine("Can't find the translator directory!");
            }

            // New as of V5.7.1
            // Ability to hard-code translators if needed. Possible use
            // is to allow workflow designers to load up the built-in translators
            // when they don't have the registry entries.
            try
            {
                // Only assemblies already loaded in the AppDomain are searched. Built-in
                // translators are declared through IntrinsicTranslatorGroupAttribute, so they work
                // even without the registry folder.
                foreach (Assembly assm in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.FullName.StartsWith("ArtOfTest.")))
                {
                    try
                    {
                        foreach (IntrinsicTranslatorGroupAttribute
                            attr in assm.GetCustomAttributes(typeof(IntrinsicTranslatorGroupAttribute), false))
                        {
                            // GetType returns null for an unknown name; IsAssignableFrom(null) is
                            // false, so such entries are skipped.
                            var type = assm.GetType(attr.TypeName);
                            if (typeof(TranslatorGroup).IsAssignableFrom(type) && !type.IsAbstract)
                            {
                                // Basically the type is a user translator group, so create a
                                // and the key of the map will be the TechnologyType (all translators
                                // for the same tech. type will be grouped in the same group)
                                TranslatorGroup group = (TranslatorGroup)Activator.CreateInstance(type);
                                if (!retVal.ContainsKey(group.TechnologyType))
                                {
                                    retVal[group.TechnologyType] = new List<TranslatorGroup>();
                                }

                                // Could have been loaded already by the data in the registry:
                                if (!retVal[group.TechnologyType].Any(group2 => group2.Name.Equals(group.Name)))
                                {
                                    retVal[group.TechnologyType].Add(group);
                                }
                            }
                        }

                        // New as of V6.3
                        if (bIdentifySerializableTypes)
                        {
                            ValidateAndIndexSerializationTypes(assm);
                        }
                    }
                    catch (Exception ex)
                    {
                        TraceInfo.Error.ReportException(ex, "Error in \"{0}\".", assm.FullName);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex);
            }


            // New as of V7.1
            // Load plugin assemblies if necessary. These assemblies do not have to have any translators, but some
            // Plugins might have types that may be serialized so we need those types to be loaded.
            if (Orchestrator.Current != null && Orchestrator.Current.SKU != DesignSKU.TSHttpAgent && bIdentifySerializableTypes)
            {
                var assemblies = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(assembly => assembly.FullName.StartsWith("Telerik.TestStudio.Load"));

                foreach (Assembly assm in assemblies)
                {
                    ValidateAndIndexSerializationTypes(assm);
                }
            }

            // Runs on every first load, whether or not the Translators folder was found.
            LoadCustomSilverlightTypes();

            _cachedTranslatorGroups = retVal;

            TraceInfo.TestStudio.EndFunctionScope();

            return retVal;
        }

        /// <summary>
        /// Index the serialization names so during the serialization/deserialization process we can
        /// identify the types correctly.
        /// </summary>
        public static void IndexLoadedSerializationTypes(Assembly assembly)
        {
			// Public entry point that may run before LoadTranslatorGroups, so it creates the set
			// itself.
			if (_loadedTypes == null)
                _loadedTypes = new HashSet<Type>();

            if (_unreadAssemblies.Contains(assembly.GetName().Name))
                return;

            try
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException typeLoadException)
                {
                    TraceInfo.TestStudio.WriteLine(string.Format("Warning: Assembly {0} types are loaded partialy.", assembly.FullName));
                    // When some types fail to load, the array holds nulls for them. The remaining
                    // types are still indexed.
                    types = typeLoadException.Types.Where(x => x != null).ToArray();
                    
                }
                
                foreach (var type in types)
                {
                    // A type that cannot be loaded or read under this runtime (it names an assembly the
                    // runtime lacks, such as WPF's) is skipped like a type that failed to load; the
                    // others are still indexed.
                    try
                    {
					
                    //We don't want to go and index some select types 
					if(_blacklistedNamespaces.Any(badNamespace => type.FullName.Contains(badNamespace)))
					{
						continue;
					}

                    // Skips any type assignable to List<int>, i.e. that list type and its
                    // subclasses.
                    if (_blacklistedDerivedTypes.Any(derivedType => derivedType.IsAssignableFrom(type)))
                    {
                        continue;
                    }

                    if (Attribute.IsDefined(type, typeof(DataContractAttribute))
                        || Attribute.IsDefined(type, typeof(JsonObjectAttribute))
                        || Attribute.IsDefined(type, typeof(JsonArrayAttribute))
                        || Attribute.IsDefined(type, typeof(JsonDictionaryAttribute))
                        || Attribute.IsDefined(type, typeof(CollectionDataContractAttribute)))
                    {
                        // Mirrors the filter in LoadTranslatorGroups. Keep the two in step.
                        if (!type.ContainsGenericParameters && !Attribute.IsDefined(type, typeof(OmitFromLoaderKnownTypesAttribute)))
                        {
                            AddToKnownTypes(type);
                        }
                    }

                    }
                    catch (TypeLoadException)
                    {
                    }
                    catch (System.IO.FileNotFoundException)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
            }
        }


        private static void AddToKnownTypes(Type type)
        {
            // Indexing can run from several threads (IndexLoadedAssemblies and direct calls), and
            // HashSet is not thread-safe.
            lock (_indexedContracts)
            {
                // Dedup is by contract name, not by Type. A second type with the same contract
                // name is ignored, even if the first was a Microsoft type that was never added.
                string key = GetDataContractRepresentation(type);

                if (!_indexedContracts.Contains(key))
                {
                    _indexedContracts.Add(key);
                    if (!type.FullName.StartsWith("Microsoft."))
                    {
                        // Add if is not Microsoft type, since we don't want impact the loadTime by loading
                        // thousands of .net contracts that will never be serialized.
                        // Such are AutomationElement but we have special serialization type for this.
                        _loadedTypes.Add(type);
                    }
                }
            }
        }

        private static string GetDataContractRepresentation(Type type)
        {
            var dataContractAttribute = Attribute.GetCustomAttribute(type, typeof(DataContractAttribute)) as DataContractAttribute;
            var collectionContractAttribute = Attribute.GetCustomAttribute(type, typeof(CollectionDataContractAttribute)) as CollectionDataContractAttribute;
            

            var ns = type.Namespace;
            var name = type.Name;

            // Without either attribute, the plain CLR namespace is used, with no URI prefix.
            if (dataContractAttribute != null)
            {
                ns = dataContractAttribute.Namespace ?? "http://schemas.datacontract.org/2004/07/" + type.Namespace;
                name = dataContractAttribute.Name ?? type.Name;
            }

            // Checked after DataContract, so a CollectionDataContract name wins when both are
            // present.
            if (collectionContractAttribute != null)
            {
                ns = collectionContractAttribute.Namespace ?? "http://schemas.datacontract.org/2004/07/" + type.Namespace;
                name = collectionContractAttribute.Name ?? type.Name;
            }

            return ns + ":" + name;
        }


		public static void IndexLoadedPluginTypes()
		{
			IndexAssemblyPluginTypes("Telerik.TestStudio.Plugins");
            IndexAssemblyPluginTypes("Telerik.TestStudio.Jira.BugTracking");
        }

        private static void IndexAssemblyPluginTypes(string assemblyName)
        {
			IEnumerable<Assembly> loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies().Where(assembly => assembly.FullName.StartsWith(assemblyName));
            // Falls back to loading the plugin assembly from disk only when no assembly with that
            // prefix is loaded yet. A null result leaves the empty sequence, so nothing is
            // indexed.
            if(loadedAssemblies.FirstOrDefault() == null)
            {
                var loadedAssembly = WebAii.Design.Utils.LoadPluginsAssembly(assemblyName);
                if(loadedAssembly != null)
                {
                    loadedAssemblies = new List<Assembly>() { loadedAssembly };
                }
            }

            foreach (Assembly assembly in loadedAssemblies)
            {
                ValidateAndIndexSerializationTypes(assembly);
			}		
		}

        public static void LoadCustomSilverlightTypes()
        {
            DirectoryInfo dir = null;
            try
            {
                dir = GetCustomSilverlightFolderFromRegistry();
                if (dir == null)
                {
                    return;
                }

                foreach (FileInfo DLL in dir.GetFiles("*.dll"))
                {
                    try
                    {
                        // The bytes are read into memory rather than passing a path, so the DLL
                        // file is not held open after this.
                        var ms = new MemoryStream();
                        using (var fs = DLL.OpenRead())
                        {
                            var buffer = new byte[fs.Length];
                            // The cast limits files to int.MaxValue bytes. The loop handles short
                            // reads and stops at end of stream, and only the bytes actually read
                            // are copied.
                            var length = (int)fs.Length;
                            long count = 0;
                            while (length > 0)
                            {
                                var read = fs.Read(buffer, (int)count, length);
                                if (read == 0)
                                {
                                    break;
                                }
                                count += read;
                                length -= read;
                            }
                            length = buffer.Length;
                            ms.Write(buffer, 0, (int)count);
                        }
                        SilverlightApp.AddCustomAssembly(DLL.Name, ms);
                    }
                    catch (Exception ex)
                    {
                        TraceInfo.Error.ReportException(ex, "CustomSilverlightType error in \"{0}\".", DLL.FullName);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex, "Failure loading \"{0}\" CustomSilverlightTypes from folder.", dir);
            }
        }

        public static void LoadCustomWpfTypes()
        {

            DirectoryInfo dir = GetCustomWpfFolderFromRegistry();
            if (dir == null)
            {
                return;
            }

            // Unlike the Silverlight variant, GetFiles here runs outside the try, so a directory
            // error propagates to the caller.
            FileInfo[] userGeneratedTypes = dir.GetFiles("*.dll");

            try
            {
                foreach (FileInfo DLL in userGeneratedTypes)
                {
                    try
                    {
                        var ms = new MemoryStream();
                        using (var fs = DLL.OpenRead())
                        {
                            var buffer = new byte[fs.Length];
                            var length = (int)fs.Length;
                            long count = 0;
                            while (length > 0)
                            {
                                var read = fs.Read(buffer, (int)count, length);
                                if (read == 0)
                                {
                                    break;
                                }
                                count += read;
                                length -= read;
                            }
                            length = buffer.Length;
                            ms.Write(buffer, 0, (int)count);
                        }
                        // Loads a byte copy into the AppDomain, and the path is then registered
                        // separately with WpfWindow.
                        Assembly.Load(ms.ToArray());
                        WpfWindow.AddCustomAssembly(DLL.Name, DLL.FullName);
                    }
                    catch (Exception ex)
                    {
                        TraceInfo.Error.ReportException(ex, "CustomWpfType error in \"{0}\".", DLL.FullName);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceInfo.Framework.ReportException(ex);
            }

        }

        /// <summary>
        /// Gets a collection of all the assemblies loaded by the Translators in the Registry
        /// </summary>
        public static List<Assembly> LoadedAssemblies
        {
            get
            {
                // Created lazily so callers never get null, even before any load.
                return _additionalLoadedTypes ?? (_additionalLoadedTypes = new List<Assembly>());
            }
        }

        /// <summary>
        /// Returns the list of all the data contract types that were loaded.
        /// </summary>
        public static IEnumerable<Type> LoadedTypes
        {
            // Null until a load or index method runs.
            get { return _loadedTypes; }
        }


        /// <summary>
        /// Returns a mapping of namespaces to namespaces that should be
        /// added to the given namespace mapping 
        /// </summary>
        public static Dictionary<string, string> NamespaceMappings
        {
            get { return _namespaceMappings; }
        }

        /// <summary>
        /// Mapping from type names to the type that should be generated in the project code. This can be used to generate obfuscated names for 
        /// UI elements that are dynamically generated and don't have static typenames.
        /// </summary>
        public static Dictionary<string, string> TypeMappings
        {
            get { return _typeMappings; }
        }

        public static List<Assembly> AddReferenceAssemblies
        {
            get { return _addReferenceAssemblies; }
        }

        public static List<ICustomSilverlightTypesProvider> CustomSilverlightTypesProviders
        {
            get { return _customSilverlightTypesProviders; }
        }

        /// <summary>
        /// Should this method use win api calls for accessing the registry. Only use this if using 
        /// the alternative "RegistryKey.OpenSubKey" is causing issues.
        /// </summary>
        public static bool UseWinApiCallsForRegistryAccess { get; set; }

        /// <summary>
        /// Returns the list of all Known Types that can be serialized using the WebAii's serialization.
        /// All objects that are decorated with the DataContract attribute are fetched and cached
        /// </summary>
        /// <returns></returns>
        public static Type[] GetKnownTypes(ICustomAttributeProvider knownTypeAttributeTarget)
        {
            // Return all the loaded objects except the default plugins
            // as we don't want to serialize them as known types
            // because we would like to decide when exactly plugin is being loaded
            return _loadedTypes.Where(t => !t.Assembly.FullName.StartsWith("Telerik.TestStudio.Plugins")).ToArray();
        }

        /// <summary>
        /// Getting the custom Translators and UIControl path from the Registry
        /// </summary>
        /// <returns></returns>
        static DirectoryInfo GetTranslatorsFolderFromRegistry()
        {
            // Any error reading the configured path is logged and gives null, which callers treat
            // as "no folder".
            try
            {
                DirectoryInfo dir = null;
                if (Directory.Exists(RegistryConstants.TranslatorsPath))
                {
                    dir = new DirectoryInfo(RegistryConstants.TranslatorsPath);
                }
                
                return dir;
            }
            catch (Exception ex)
            {
                TraceInfo.Warning.ReportException(ex);
                return null;
            }
        }

        /// <summary>
        /// Getting the custom Translators and UIControl path from the Registry
        /// </summary>
        /// <returns></returns>
        static DirectoryInfo GetCustomSilverlightFolderFromRegistry()
        {
            return GetCustomTypeFolder("CustomSilverlightTypes");
        }

        /// <summary>
        /// Getting the custom Translators and UIControl path from the Registry
        /// </summary>
        /// <returns></returns>
        static DirectoryInfo GetCustomWpfFolderFromRegistry()
        {
            return GetCustomTypeFolder("CustomWpfTypes");
        }

        static DirectoryInfo GetCustomTypeFolder(string subDirectory)
        {
            try
            {
                // Path.Combine would throw on a null path, and an empty path would resolve
                // relative to the working directory.
                if (string.IsNullOrWhiteSpace(RegistryConstants.TranslatorsPath))
                {
                    return null;
                }

                string path = Path.Combine(RegistryConstants.TranslatorsPath, subDirectory);

                DirectoryInfo dir = null;
                if (Directory.Exists(path))
                {
                    dir = new DirectoryInfo(path);
                }

                return dir;
            }
            catch (Exception ex)
            {
                TraceInfo.Warning.ReportException(ex);
                return null;
            }
        }

        /// <summary>
        /// Determine if this group has a set of type mappings and if so, add them to the given
        /// mapping here.
        /// </summary>
        static void DetectTypeMappings(TranslatorGroup group)
        {
            // When two groups map the same name, the first group loaded wins.
            if (group.TypeMappings.Count > 0)
            {
                foreach (string theirName in group.TypeMappings.Keys)
                {
                    if (!_typeMappings.ContainsKey(theirName))
                    {
                        _typeMappings.Add(theirName, group.TypeMappings[theirName]);
                    }
                }
            }
        }

        static void DetectNamespaceMappings(Assembly assm)
        {
            object[] attribs = assm.GetCustomAttributes(typeof(NamespaceMappingAttribute), false);
            if (attribs.Length > 0)
            {
                foreach (NamespaceMappingAttribute mapping in attribs)
                {
                    // When two assemblies map the same namespace, the first one loaded wins.
                    if (!_namespaceMappings.ContainsKey(mapping.NamespaceName))
                    {
                        _namespaceMappings.Add(mapping.NamespaceName, mapping.MapToNamespace);
                    }
                }
            }
        }

        static void DetectAddReference(Assembly assm)
        {
            object[] attribs = assm.GetCustomAttributes(typeof(AddProjectReference), false);
            if (attribs.Length > 0)
            {
                _addReferenceAssemblies.Add(assm);
            }
        }

        static void DetectCustomSilverlightTypes(Assembly assm)
        {
            _customSilverlightTypesProviders.AddRange(CustomSilverlightTypesUtils.DetectCustomSilverlightTypesProvider(assm));
        }

        internal static void IndexLoadedAssemblies()
        {
            // Locks the same set that ValidateAndIndexSerializationTypes checks, so one scan
            // doesn't race another. Other callers of that method don't take the lock.
            lock (loadedAssemblies)
            {
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    ValidateAndIndexSerializationTypes(assembly);
                }
            }
        }

        private static void ValidateAndIndexSerializationTypes(Assembly assembly)
        {
            // The assembly is indexed first and marked after, so two callers without the lock
            // could both index it. AddToKnownTypes' own dedup absorbs that.
            if (!loadedAssemblies.Contains(assembly.FullName))
            {
                IndexLoadedSerializationTypes(assembly);
                loadedAssemblies.Add(assembly.FullName);
            }
        }
    }
}
