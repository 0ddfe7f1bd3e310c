/*
 * Storage envelope around a payload of type T, pairing it with metadata and a list of binary
 * attachments and identified through IEntity's string Id.
 */
namespace Telerik.TestStudio.Interfaces.Storage
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    [
    SuppressMessage( "Telerik.Documentation", "TDOC0001:DocumentMustHaveSourceReferenceOrDerivedFromType", Justification = "Sam is still working on fixing he documentation." )
    ]
    public interface IStorageDocument<T> : IEntity
    {
        T Data { get; set; }

        IStorageMetadata Metadata { get; set; }

        IList<IBinaryStorageDocument> Attachments { get; set; }
    }
}
