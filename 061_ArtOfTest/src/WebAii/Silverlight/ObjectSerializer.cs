/*
 * Converts data-contract objects to and from JSON strings with DataContractJsonSerializer, passing
 * one shared list of known types so that polymorphic members can be written and read. The static
 * constructor builds that list once. It takes this assembly's data contracts in Silverlight
 * namespaces and every data contract in assemblies marked with ContainsSilverlightTypesAttribute.
 * InitKnownTypes(Assembly) adds more types later, and because a serializer is created per call,
 * those additions affect only later calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization.Json;
using System.IO;
using System.Runtime.Serialization;
using System.Reflection;
using ArtOfTest.WebAii.Silverlight.Attributes;

namespace ArtOfTest.WebAii.Silverlight
{
    public static class ObjectSerializer
    {
        /// <summary>
        /// Filled by the static constructor before first use; later additions check Contains to
        /// avoid duplicates.
        /// </summary>
        private static List<Type> _knownTypes;

        static ObjectSerializer()
        {
            InitKnownTypes();
        }

        public static string Serialize(Type t, object o)
        {

            string serilizedOut;

            // A new serializer per call picks up any types added since startup.
            DataContractJsonSerializer dc = new DataContractJsonSerializer(t, _knownTypes);
            using (MemoryStream s = new MemoryStream())
            {
                dc.WriteObject(s, o);
                // Rewound so the reader starts at the beginning of the JSON just written.
                s.Position = 0;
                using (StreamReader sr = new StreamReader(s))
                {
                    serilizedOut = sr.ReadToEnd();
                }
            }

            return serilizedOut;
        }

        public static object Deserialize(Type t, string jsonString)
        {
            // Encodes the text as UTF-16 bytes for the JSON reader.
            MemoryStream s = new MemoryStream(Encoding.Unicode.GetBytes(jsonString));
            DataContractJsonSerializer dc = new DataContractJsonSerializer(t, _knownTypes);
            object o = dc.ReadObject(s);
            s.Close();
            return o;
        }

        private static void InitKnownTypes()
        {
            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            var allTypes = assembly.GetTypes();
            _knownTypes = new List<Type>();

            foreach (var t in allTypes)
            {
                // The namespace test is a substring match, so nested namespaces such as a .UI
                // child also qualify. Open generic definitions are excluded because they cannot
                // act as known types.
                if (t.Namespace != null &&
                    t.Namespace.Contains("ArtOfTest.WebAii.Silverlight") &&
                    t.GetCustomAttributes(typeof(DataContractAttribute), false).Count() > 0 &&
                    !t.IsGenericTypeDefinition)
                    _knownTypes.Add(t);
            }

            // An assembly that throws while its attributes or types are read is skipped, whatever
            // the exception.
            foreach (var asm in ReflectionUtils.GetAssemblies())
            {
                try
                {
                    // Only assemblies marked with ContainsSilverlightTypesAttribute contribute,
                    // and their types get no namespace filter.
                    if (asm.GetCustomAttributes(typeof(ContainsSilverlightTypesAttribute), false).Length > 0)
                    {
                        foreach (var t in asm.GetTypes())
                        {
                            if (t.GetCustomAttributes(typeof(DataContractAttribute), false).Length > 0 &&
                                !t.IsGenericTypeDefinition &&
                                !_knownTypes.Contains(t))
                                _knownTypes.Add(t);
                        }
                    }
                }
                catch (FileNotFoundException)
                {

                }
                catch (Exception)
                {
                }

            }
        }

        /// <summary>
        /// Adds an assembly's data contracts after startup, skipping open generics and types
        /// already listed. It must run before objects of those types are serialized.
        /// </summary>
        public static void InitKnownTypes(System.Reflection.Assembly assembly)
        {
            var allTypes = assembly.GetTypes();

            foreach (var t in allTypes)
            {
                if (t.GetCustomAttributes(typeof(DataContractAttribute), false).Length > 0 &&
                    !t.IsGenericTypeDefinition &&
                    !_knownTypes.Contains(t))
                    _knownTypes.Add(t);
            }
        }
    }
}
