using Newtonsoft.Json;
using Telerik.TestStudio.Interfaces.Serialization;
using System;
using System.Collections.Generic;

namespace ArtOfTest.WebAii.ImageProcessing
{
    /// <summary>
    /// Handles serializing and deserializing objects between the image processor and this process.
    /// Do not use this outside the image processing code!
    /// </summary>
    internal class ImageProcessorSerializerService : ISerializerService
    {
        /// <summary>
        /// Each read returns a new, default settings object, so changes made to it are not kept.
        /// </summary>
        public JsonSerializerSettings SerializerSettings => new JsonSerializerSettings();

        /// <summary>
        /// The flag is ignored. Plain JsonConvert with default settings is used, so both processes
        /// must agree on property names alone.
        /// </summary>
        public T DeserializeFromJSON<T>(string serializedObject, bool autoLoadTypesFromAssemblies = true) =>
            JsonConvert.DeserializeObject<T>(serializedObject);

        public string SerializeToJSON(object objectToSerialize, bool autoLoadTypesFromAssemblies = true) =>
            JsonConvert.SerializeObject(objectToSerialize);

        /// <summary>
        /// The overloads that take known types always throw, so the pipe layer must use only the
        /// two overloads above.
        /// </summary>
        public T DeserializeFromJSON<T>(string serializedObject, IEnumerable<Type> knownTypes)
        {
            throw new NotSupportedException();
        }

        public string SerializeToJSON(object objectToSerialize, IEnumerable<Type> knownTypes)
        {
            throw new NotSupportedException();
        }
    }
}
