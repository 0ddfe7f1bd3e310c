using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Silverlight.Attributes;

#if !RELAX
using ArtOfTest.WebAii.Core;
#endif

namespace ArtOfTest.WebAii.Silverlight
{
    
    public static class ObjectSerializer
    {
        private static List<Type> _knownTypes;
        static ObjectSerializer()
        {
            InitKnownTypes();
        }
        // Perform object to JSON conversion
        public static String Serialize(Type t, Object o)
        {
            String retVal;
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(t, _knownTypes);
            using (MemoryStream memoryStream = new MemoryStream())
            {
                
                serializer.WriteObject(memoryStream, o);
                memoryStream.Position = 0;
                using (StreamReader sr = new StreamReader(memoryStream))
                {
                    retVal = sr.ReadToEnd();
                    return retVal;

                }
            }
          
        }
        // Perform JSON to object conversion
        public static Object Deserialize(Type t, string jsonString)
        {
            MemoryStream memoryStream = new MemoryStream(Encoding.Unicode.GetBytes(jsonString));
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(t, _knownTypes);
            Object myObject = (Object)serializer.ReadObject(memoryStream);
            memoryStream.Close();
            return myObject;
        }
        private static void InitKnownTypes()
        {

            // Get all types of the executing assembly
            Type[] typelist;
            try
            {
                typelist = Assembly.GetExecutingAssembly().GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // Types that need an assembly this runtime lacks (UI Automation under Mono) can't
                // be loaded, so they can't be carried either; the others still are.
                typelist = e.Types.Where(type => type != null).ToArray();
            }

            _knownTypes = new List<Type>();

            // Look for all Silverlight stuff
            foreach (Type knownType in typelist )
            {
                if (knownType.Namespace != null &&
                    knownType.Namespace.Contains("ArtOfTest.WebAii.Silverlight") &&
                    knownType.GetCustomAttributes(typeof(DataContractAttribute), false).Count() > 0 &&
                    !knownType.IsGenericTypeDefinition)
                {
                    _knownTypes.Add(knownType);
                }

            }

            // Also make the "known type" list check the consumer assemblies for any
            // were the structure is to mark an assemlby with this attribute.
            foreach (Assembly assembly in ReflectionUtils.GetAssemblies())
            {
                try
                {
                    if (assembly.GetCustomAttributes(typeof(ContainsSilverlightTypesAttribute), false).Length > 0)
                    {
                        foreach (Type knownType in assembly.GetTypes())
                        {
                            if (knownType.GetCustomAttributes(typeof(DataContractAttribute), false).Length > 0 &&
                                !knownType.IsGenericTypeDefinition &&
                                !_knownTypes.Contains(knownType))
                            {
                                _knownTypes.Add(knownType);
                            }
                        }
                    }
                }
                catch (FileNotFoundException)
                {
                    // If any assembly that references a non existant assembly
                    // calling GetCustomAttributes will cause a FileNotFoundException.
                    continue;
                }
                catch (Exception)
                {
                }
            }
        }

        public static void InitKnownTypes(Assembly assembly)
        {
            foreach (Type knownType in assembly.GetTypes())
            {
                if (knownType.GetCustomAttributes(typeof(DataContractAttribute), false).Count() > 0 &&
                    !knownType.IsGenericTypeDefinition)
                {
                    if (!_knownTypes.Contains(knownType))
                    {
                        _knownTypes.Add(knownType);
                    }

                }
            }
        }
    }
}
