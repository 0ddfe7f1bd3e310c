/*
 * Serialization options: a string-to-string map of member injection tokens and serializer settings
 * typed only as Delegate, so callers must know its concrete delegate type.
 */
namespace Telerik.TestStudio.Interfaces.Serialization
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    [
    SuppressMessage( "Telerik.Documentation", "TDOC0003:ClassMustHaveXmlDoc", Justification = "Sam is still working on cleaning up documentation." ),
    ]
    public interface ISerializationSchemaSettings
    {
        Dictionary<string, string> MemberInjectionTokens { get; }

        System.Delegate SerializerSettings { get; }
    }
}
