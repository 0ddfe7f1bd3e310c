using System;
using System.Collections.Generic;

namespace ArtOfTest.Common.Design
{
    /// <summary>
    /// JSON serialization contract. The overloads taking knownTypes allow extra types beyond the
    /// declared type.
    /// </summary>
    public interface ISerializerService
    {
        /// <summary>
        /// Serialize to JSON text.
        /// </summary>
        String SerializeToJSON(object objectToSerialize);

        /// <summary>
        /// Deserialize from JSON text
        /// </summary>
        T DeserializeFromJSON<T>(String serializedObject);

        /// <summary>
        /// Serialize to JSON text.
        /// </summary>
        String SerializeToJSON(object objectToSerialize, IEnumerable<Type> knownTypes);

        /// <summary>
        /// Deserialize from JSON text
        /// </summary>
        T DeserializeFromJSON<T>(String serializedObject, IEnumerable<Type> knownTypes);
    }
}
