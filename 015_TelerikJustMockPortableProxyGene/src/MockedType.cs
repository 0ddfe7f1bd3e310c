/*
 * Pairs a type definition to be proxied with the extra interfaces the proxy must also implement,
 * and gives value equality over both. The public constructor sorts the interfaces by ordinal full
 * name, so lists given in different orders compare equal in Equals. The internal constructor
 * leaves the list empty for callers to fill and then sort through SortInterfaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Cecil;

namespace Telerik.JustMock.Portable.ProxyGenerator
{
    public class MockedType
    {
        internal readonly TypeDefinition Type;
        internal TypeDefinition ProxyType;

        internal readonly List<TypeReference> AdditionalInterfaces = new List<TypeReference>();

        internal MockedType(TypeDefinition type)
        {
            this.Type = type;
        }

        public MockedType(TypeDefinition type, IEnumerable<TypeReference> additionalInterfates )
        {
            this.Type = type;
            this.AdditionalInterfaces.AddRange(additionalInterfates);
            this.SortInterfaces();
        }

        public override int GetHashCode()
        {
            // Every instance hashes alike, so hashed collections tell instances apart only through
            // Equals.
            return 1;
        }

        public override bool Equals(object obj)
        {
            var other = (MockedType)obj;

            return object.Equals(Type, other.Type) && AdditionalInterfaces.SequenceEqual(other.AdditionalInterfaces);
        }

        public override string ToString()
        {
            var s = Type.FullName;
            if (AdditionalInterfaces.Count > 0)
            {
                s += ": " + string.Join(", ", AdditionalInterfaces);
            }

            return s;
        }

        internal void SortInterfaces()
        {
            AdditionalInterfaces.Sort((a, b) => StringComparer.Ordinal.Compare(a.FullName, b.FullName));
        }
    }
}
