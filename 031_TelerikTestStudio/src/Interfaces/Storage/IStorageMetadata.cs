/*
 * Bookkeeping for a stored document: last update time and author, schema, a deleted flag,
 * attachment IDs and an untyped tag.
 */
namespace Telerik.TestStudio.Interfaces.Storage
{
    using System;
    using System.Collections.Generic;

    public interface IStorageMetadata
    {
        DateTime LastUpdate { get; set; }
        string LastUpdatedBy { get; set; }
        string Schema { get; set; }
        bool Deleted { get; set; }
        IEnumerable<string> AttachmentIds { get; set; }
        object Tag { get; set; }
    }
}
