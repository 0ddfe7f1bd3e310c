/*
 * JSON serialization through Newtonsoft.Json, where each direction takes either an autoLoad flag,
 * true by default, or an explicit list of known types, and the shared JsonSerializerSettings are
 * exposed.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System;

namespace Telerik.TestStudio.Interfaces.Serialization
{
    public interface ISerializerService
    {
        string SerializeToJSON(object objectToSerialize, bool autoLoad = true);
        T DeserializeFromJSON<T>(string serializedObject, bool autoLoad = true);
        string SerializeToJSON(object objectToSerialize, IEnumerable<Type> knownTypes);
        T DeserializeFromJSON<T>(string serializedObject, IEnumerable<Type> knownTypes);

        JsonSerializerSettings SerializerSettings { get; }
    }
}
