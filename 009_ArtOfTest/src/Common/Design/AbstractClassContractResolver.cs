#region Using Directives
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System.Reflection;
#endregion



namespace ArtOfTest.Common.Design
{
    /// <summary>
    /// Class that will resolve a type and its contract to be serializable for different abstract classes.
    /// Json. NET The DefaultContractResolver has no idea how to serialize abstract classes unless
    /// it resolves the abstract type into the actual concrete type.
    /// </summary>
    public class AbstractClassContractResolver : DefaultContractResolver
    {
        public override JsonContract ResolveContract(Type type)
        {
            // Only concrete-able abstract classes are redirected. Interfaces and generic types
            // keep the default contract.
            if (type.IsAbstract && !type.IsInterface && !type.IsGenericType)
            {
                // First tries a known type whose name equals the abstract type's, then any known
                // type assignable to it, so the first match in set order is used.
                var concreteType = Loader.LoadedTypes.FirstOrDefault(knownType => type.FullName == knownType.ToString());
                if (concreteType == null)
                {
                    concreteType = Loader.LoadedTypes.FirstOrDefault(type.IsAssignableFrom);
                }

                if (concreteType == null)
                {
                    TraceInfo.Serialization.WriteLine("Trying to resolve abstract type: " + type.FullName);

                    // With no known implementation, a plain object contract with type names turned
                    // off lets serialization go ahead rather than fail on the abstract type.
                    JsonObjectContract contract = new JsonObjectContract(typeof(System.Object));

                    contract.CreatedType = type;

                    contract.ItemRequired = Required.AllowNull;

                    contract.ItemIsReference = false;

                    contract.IsReference = false;

                    contract.ItemTypeNameHandling = TypeNameHandling.None;

                    return contract;
                }

                return base.ResolveContract(type);
            }

            return base.ResolveContract(type);
        }

        /// <summary>
        /// A [DataContract] class that also enumerates (a find expression enumerates its clauses) is written as its data
        /// contract says, an object of its data members, not as a list it could not be read back from.
        /// </summary>
        protected override JsonContract CreateContract(Type objectType)
        {
            if (typeof(System.Collections.IEnumerable).IsAssignableFrom(objectType)
                && objectType.IsDefined(typeof(System.Runtime.Serialization.DataContractAttribute), false))
            {
                return CreateObjectContract(objectType);
            }

            return base.CreateContract(objectType);
        }

    }
}
