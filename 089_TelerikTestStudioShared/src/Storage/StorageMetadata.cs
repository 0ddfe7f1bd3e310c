/*
 * Settable record of a stored item's bookkeeping: last update time and author, schema, deletion
 * flag, attachment ids and an untyped Tag.
 */
using System;
using System.Collections.Generic;
using Telerik.TestStudio.Interfaces.Storage;

namespace Telerik.TestStudio.Shared.Storage
{
    public class StorageMetadata : IStorageMetadata
    {
        public DateTime LastUpdate { get; set; }

        public string LastUpdatedBy { get; set; }

        public string Schema { get; set; }

        public bool Deleted { get; set; }

        public IEnumerable<string> AttachmentIds { get; set; }

        public object Tag { get; set; }
    }
}
