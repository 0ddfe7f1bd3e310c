using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Serialization;
using Telerik.TestStudio.Interfaces.Serialization;

namespace ArtOfTest.Common.Design
{
    /// <summary>
    /// Builds and caches one JsonSerializerSettings per instance; the known-type converter inside
    /// it is refreshed when more types are offered than it was built with.
    /// </summary>
    public class SerializerService : ISerializerService
    {
        /// <summary>
        /// Gets the serializer settings object from cache
        /// </summary>
        private JsonSerializerSettings _cachedSettings = null;
        /// <summary>
        /// Knowns types converter
        /// </summary>
        private JsonKnownTypeConverter _jsonKnownTypeConverter = null;
        // Indexed loaded types
        volatile int _cachedIndexedTypesCount = 0;

        /// <summary>
        /// Indexes the loaded assemblies first so that the settings see every type currently in the
        /// app domain. Each call builds a fresh service, so nothing is shared with other instances.
        /// </summary>
        public static JsonSerializerSettings GetFullLoaderSettings()
        {
            Loader.IndexLoadedAssemblies();
            var service = new SerializerService();
            return service.GetSettings(Loader.LoadedTypes);
        }

        /// <summary>
        /// Gets the serializer settings object from cache
        /// </summary>
        /// <param name="knownTypes"></param>
        /// <returns></returns>
        private JsonSerializerSettings GetSettings(IEnumerable<Type> knownTypes)
        {
            // Counting enumerates the sequence once here and again when the converter is built or
            // updated.
            var knownTypesCount = knownTypes.Count();


            // The first call fixes converters, contract resolver and error handler; later calls
            // only ever feed the converter a longer type list.
            if (_cachedSettings == null)
            {
                // This count is recorded only once. A later call with more types updates the
                // converter every time without moving this baseline.
                _cachedIndexedTypesCount = knownTypesCount;
                _jsonKnownTypeConverter = new JsonKnownTypeConverter(knownTypes);
                // Types the converter cannot resolve are passed to
                // JsonConverterTypeResolveFailure, which rescans the loaded assemblies.
                _jsonKnownTypeConverter.TypeResolveFailure += JsonConverterTypeResolveFailure;
                var contractResolver = new AbstractClassContractResolver();

                _cachedSettings = new JsonSerializerSettings()
                {
                    Converters = new List<JsonConverter>()
                    {
                        new NameValueCollectionConverter(),
                        _jsonKnownTypeConverter, 
                        new VersionConverter()
                    },
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                    ContractResolver = contractResolver,
                    Formatting = Formatting.Indented,
                    Error = (object sender, ErrorEventArgs args) =>
                    {
                        // Errors are only traced, not marked handled, so Json.NET still applies
                        // its own handling to the failing member.
                        TraceInfo.TestStudio.WriteLine(args.ErrorContext.Error.Message);

                    }
                };
            }
            else
            {
                // If the types count has increased, update the known types with the new types list 
                if ( _cachedIndexedTypesCount < knownTypesCount)
                    _jsonKnownTypeConverter.UpdateKnownTypes(knownTypes.ToList());
            }

            // Every caller receives the same settings object, so changing it affects all later
            // serialization through this service.
            return _cachedSettings;
        }

        /// <summary>
        /// Gets the serializer settings set object that's cached in this service. Uses Loader.LoadedTypes
        /// to resolve $type tag encountered when deserializing JSON.
        /// </summary>
        public JsonSerializerSettings SerializerSettings
        {
            get
            {
                // Does not re-index the assemblies, so only types indexed before this call are
                // known.
                return GetSettings(Loader.LoadedTypes);
            }
        }


        /// <summary>
        /// Serializes the given object with a type TAG to JSON format
        /// </summary>
        /// <param name="objectToSerialize">The object to serialize. Can be of any type, but make sure to set the [DataContract] attribute if it's
        /// a type from an external assembly.</param>
        /// <returns></returns>
        public string SerializeToJSON(object objectToSerialize, bool autoLoadTypesFromAssemblies = true)
        {
            if (autoLoadTypesFromAssemblies)
            {
                // Scans the app domain for newly loaded assemblies before the settings are built
                // or updated.
                Loader.IndexLoadedAssemblies();
            }

            var settings = GetSettings(Loader.LoadedTypes);
            // ReferenceLoopHandling.Ignore drops a member that loops back to an ancestor instead
            // of throwing.
            return JsonConvert.SerializeObject(objectToSerialize, settings);
        }
        /// <summary>
        /// Deserializes the specified JSON string to an object of the given type.
        /// </summary>
        /// <typeparam name="T">The resultant type</typeparam>
        /// <param name="serializedObject">The JSON string</param>
        /// <returns>An instance of the passed type.</returns>
        public T DeserializeFromJSON<T>(string serializedObject, bool autoLoadTypesFromAssemblies = true)
        {
            // Call IndexLoadedAssemblies(), which scans for any new dlls and adds any new types from them
            // e.g. if loaded and scanned  for control library1 types, but now expression library 3 has been loaded
            // in the app domain.
            if (autoLoadTypesFromAssemblies)
            {
                Loader.IndexLoadedAssemblies();
            }

            // Use the default type converter in case where the deserialized type is of value type, not ref type
            if (typeof(T).IsValueType)
            {
                // Value types skip JSON entirely; the text is parsed by their TypeDescriptor
                // converter with the invariant culture, e.g. "42" for int.
                var converter = TypeDescriptor.GetConverter(typeof(T));
                return (T)converter.ConvertFromInvariantString(serializedObject);
            }

            var settings = GetSettings(Loader.LoadedTypes);
            // Types added to Loader.LoadedTypes by the indexing above reach the converter only
            // when the count has grown past the cached baseline.
            return JsonConvert.DeserializeObject<T>(serializedObject, settings);
        }

        /// <summary>
        /// Serializes the given object with a type TAG to JSON format
        /// </summary>
        /// <param name="objectToSerialize">The object to serialize. Can be of any type, but make sure to set the [DataContract] attribute if it's
        /// a type from an external assembly.</param>
        /// <returns></returns>
        public string SerializeToJSON(object objectToSerialize, IEnumerable<Type> knownTypes)
        {
            // A supplied list replaces Loader.LoadedTypes as the source, but once settings are
            // cached a shorter list changes nothing.
            var settings = GetSettings(knownTypes);
            return JsonConvert.SerializeObject(objectToSerialize, settings);
        }
        /// <summary>
        /// Deserializes the specified JSON string to an object of the given type.
        /// </summary>
        /// <typeparam name="T">The resultant type</typeparam>
        /// <param name="serializedObject">The JSON string</param>
        /// <returns>An instance of the passed type.</returns>
        public T DeserializeFromJSON<T>(string serializedObject, IEnumerable<Type> knownTypes)
        {
            // Use the default type converter in case where the deserialized type is of value type, not ref type
            if (typeof(T).IsValueType)
            {
                // Same value-type path as the overload above, so the knownTypes list plays no part
                // for value types.
                var converter = TypeDescriptor.GetConverter(typeof(T));
                return (T)converter.ConvertFromInvariantString(serializedObject);
            }

            // Additional explicitly types, use the supplied list
            var settings = GetSettings(knownTypes);
            
            // The resolve-failure handler still falls back to Loader.LoadedTypes, not to the
            // supplied list.
            return JsonConvert.DeserializeObject<T>(serializedObject, settings);
            
        }

        /// <summary>
        /// Invoked when the type resolution of an object failed due to TypeNameHandling.Objects setup.
        /// </summary>
        /// <param name="args">The args, with info on how/why type resolution failed.</param>
        /// <remarks>While the DCS and Binary Formatter deserializers are robust with resolving any
        /// unknown types, the Newtonsoft JSON converter relies on the $type tag in the JSON, and the below
        /// applications to find a proper type. This set up came about due to inconsistent type resolution by
        /// the Json.net's SerializationBinder. To work around this, the below code dynamically scans assemblies
        /// for any new types, and uses the Newtonsoft's method for resolution first, with a backup method to loop
        /// through entire list of types to match it. In either way, the OBSOLETE DLLs are compensated for. Also
        /// this method exists in the Loader itself, but the TypeNameHandling method in the serializer service
        /// is even more robust and fast.
        /// </remarks>
        private void JsonConverterTypeResolveFailure(TypeResolveFailureArgs args)
        {
            // Rescanning here lets an assembly that loaded after the settings were built still
            // satisfy the request.
            TraceInfo.Serialization.WriteLine("JsonConverterTypeResolveFailure for " + args.RequestedType);
            Loader.IndexLoadedAssemblies();

            // First try a string comparison w/ fullname for requested type
            args.ResolvedType = Loader.LoadedTypes.FirstOrDefault(
                knownType => args.RequestedType == knownType.ToString());

            // If that fails, use the assignable method, in efforts to resolve the type at all sacrifices
            if( args.ResolvedType == null )
                args.ResolvedType = Loader.LoadedTypes.FirstOrDefault(
                        knownType => args.ObjectType.IsAssignableFrom(knownType));

            // Add this collection of types incase the JsonConverter has a few new types too
            args.AdditionalTypes = Loader.LoadedTypes;
            // Handled is true only when one of the two lookups found a type; otherwise the failure
            // stays unresolved.
            args.Handled = args.ResolvedType != null;
        }
    }
}
