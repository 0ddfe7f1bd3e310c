/*
 * Builds the process-wide lists that the designer uses for translators and serialization: loaded
 * assemblies, translator groups, namespace and type mappings, and data contract types.
 * LoadTranslatorGroups resets every static collection and loads a fixed default assembly. It then
 * scans the translators folder named in the registry, loading each DLL, merging its namespace
 * mappings, creating its concrete TranslatorGroup types and merging their type mappings. The
 * static properties and GetKnownTypes only read these collections, so they give null, or throw in
 * GetKnownTypes, until LoadTranslatorGroups has run once.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Design.Extensibility;

namespace ArtOfTest.WebAii.Design
{
    static class Loader 
    {
        #region Fields
        /// <summary>
        /// Registry path under HKEY_LOCAL_MACHINE whose PhysicalLocation value names the folder
        /// that is scanned for translator DLLs.
        /// </summary>
        static string TRANSLATORS_LOCATION = @"SOFTWARE\ArtOfTest\Translators";
        /// <summary>
        /// Full strong name passed to Assembly.Load; this assembly is only added to
        /// LoadedAssemblies, and its types are not scanned here for groups or data contracts.
        /// </summary>
        static string DEFAULT_TRANSLATOR_ASSEMBLY = "ArtOfTest.WebAii, Version=1.1.900.0, Culture=neutral, PublicKeyToken=4fd5f65be123776c";

        /// <summary>
        /// Despite its name, this holds assemblies: the default one first, then each DLL from the
        /// translators folder that loaded.
        /// </summary>
        static List<Assembly> _additionalLoadedTypes;
        /// <summary>
        /// Types marked [DataContract], which GetKnownTypes hands to the serializer as known types.
        /// </summary>
        static List<Type> _loadedTypes;
        /// <summary>
        /// First wins, keyed by namespace name: a name that a later assembly declares again is
        /// ignored.
        /// </summary>
        static Dictionary<string, string> _namespaceMappings;
        /// <summary>
        /// First wins, keyed by workspace type name: a key that a later group repeats is ignored.
        /// </summary>
        static Dictionary<string, string> _typeMappings;
        #endregion

        #region Methods

        /// <summary>
        /// Each call assigns fresh collections, so a second call discards the earlier results
        /// instead of adding to them. Loading the default assembly is outside any try, so its
        /// failure reaches the caller. A failure for a folder DLL is swallowed, but whatever that
        /// DLL added before the exception stays: its assembly entry, mappings and groups.
        /// </summary>
        public static List<TranslatorGroup> LoadTranslatorGroups()
        {
            List<TranslatorGroup> allTranslatorGroup = new List<TranslatorGroup>();

            // Load available types
            _additionalLoadedTypes = new List<Assembly>();
            _loadedTypes = new List<Type>();
            _namespaceMappings = new Dictionary<string, string>();
            _typeMappings = new Dictionary<string, string>();

            // Load default translator assembly
            _additionalLoadedTypes.Add(Assembly.Load(DEFAULT_TRANSLATOR_ASSEMBLY));

            // Get installation dir
            DirectoryInfo translatorsLocation = GetTranslatorsFolderFromRegistry();

            // Load all assemblies in installation dir
            if (translatorsLocation != null)
            {
                FileInfo[] assemblies = translatorsLocation.GetFiles("*.dll");
                for (int i = 0; i < assemblies.Length; ++i)
                {
                    // The check is case-sensitive and looks at the file name only.
                    if (!assemblies[i].Name.Equals("ArtOfTest.WebAii.Design.dll"))
                    {
                        try
                        {
                            Assembly assm = Assembly.LoadFrom(assemblies[i].FullName);
                            _additionalLoadedTypes.Add(assm);

                            DetectNamespaceMappings(assm);

                            // iterate all translator groups
                            Type[] moreTypes = assm.GetTypes();
                            foreach (Type t in moreTypes)
                            {
                                // Abstract groups are skipped; a concrete group needs a public
                                // parameterless constructor for Activator.CreateInstance.
                                if (typeof(TranslatorGroup).IsAssignableFrom(t) &&
                                    !t.IsAbstract)
                                {
                                    // We're dealing with a translator group. Load it.
                                    TranslatorGroup group = (TranslatorGroup)Activator.CreateInstance(t);
                                    
                                    // Note: A group's type mapping should be merged even if no translators found for that group
                                    DetectTypeMappings(group);

                                    allTranslatorGroup.Add(group);
                                }

                                // Any [DataContract] types are added to the known types for serialization
                                if (Attribute.IsDefined(t, typeof(DataContractAttribute)))
                                {
                                    _loadedTypes.Add(t);
                                }
                            }
                        }
                        catch (Exception) { }
                    }
                }
            }

            // The executing assembly's data contract types are added last; an exception from
            // GetTypes here is swallowed, and the list keeps what the folder scan put in it.
            try
            {
                // Now add self which contains defaults
                Type[] ourTypes = Assembly.GetExecutingAssembly().GetTypes();
                foreach (Type t in ourTypes)
                {
                    // Any [DataContract] types are added to the known types for serialization
                    if (Attribute.IsDefined(t, typeof(DataContractAttribute)))
                    {
                        _loadedTypes.Add(t);
                    }
                }
            }
            catch
            {
            }

            return allTranslatorGroup;
        }

        public static List<Assembly> LoadedAssemblies
        {
            get
            {
                return _additionalLoadedTypes;
            }
        }
        public static List<Type> LoadedTypes
        {
            get { return _loadedTypes; }
        }
        public static Dictionary<string, string> NamespaceMappings
        {
            get { return _namespaceMappings; }
        }
        public static Dictionary<string, string> TypeMappings
        {
            get { return _typeMappings; }
        }
        
        /// <summary>
        /// Callback method that provides the known types found in the loaded assemblies (translators and extensions)
        /// </summary>
        /// <param name="knownTypeAttributeTarget"></param>
        /// <returns></returns>
        /// 
        public static Type[] GetKnownTypes(ICustomAttributeProvider knownTypeAttributeTarget)
        {
            // Enumerate all the loaded native types into a known types structure
            return _loadedTypes.ToArray();
        }

        /// <summary>
        /// Returns null when the key is missing, when PhysicalLocation does not name an existing
        /// directory, or on any exception. A missing value reads as null, and Directory.Exists
        /// reports null as false. With null, the caller skips the folder scan and keeps only the
        /// default assembly.
        /// </summary>
        private static DirectoryInfo GetTranslatorsFolderFromRegistry()
        {
            try
            {
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(TRANSLATORS_LOCATION, false);

                // Get the registry key that contains the translators
                if (key == null)
                {
                    // Nothing found. Should not be the case.
                    return null;
                }

                string tranlatorsDir = (string)key.GetValue("PhysicalLocation");
                key.Close();

                DirectoryInfo physicalLoc = null;
                if (Directory.Exists(tranlatorsDir))
                {
                    physicalLoc = new DirectoryInfo(tranlatorsDir);
                }

                return physicalLoc;
            }
            catch { return null; }
        }

        /// <summary>
        /// Copies each of the group's mappings that is not already present, so a group loaded
        /// earlier wins on a clash.
        /// </summary>
        private static void DetectTypeMappings(TranslatorGroup group)
        {
            if (group.TypeMappings.Count > 0)
            {
                foreach (string workspaceTypeName in group.TypeMappings.Keys)
                {
                    if (!_typeMappings.ContainsKey(workspaceTypeName))
                    {
                        _typeMappings.Add(workspaceTypeName, group.TypeMappings[workspaceTypeName]);
                    }
                }
            }
        }

        /// <summary>
        /// Reads only the NamespaceMappingAttribute instances declared on the assembly itself and
        /// adds each NamespaceName to MapToNamespace pair, unless that name is already mapped.
        /// </summary>
        private static void DetectNamespaceMappings(Assembly assm)
        {
            // Detect and merge the root namepsace mapping

            object[] nsMappingAtrbs =
                assm.GetCustomAttributes(typeof(NamespaceMappingAttribute), false);

            if(nsMappingAtrbs.Length > 0)
            {
                foreach(object atrb in nsMappingAtrbs)
                {
                    NamespaceMappingAttribute toMerge = (NamespaceMappingAttribute)atrb;
                    if (!_namespaceMappings.ContainsKey(toMerge.NamespaceName))
                        _namespaceMappings.Add(toMerge.NamespaceName, toMerge.MapToNamespace);
                }
            }
        }

        #endregion
    }
}
