/*
 * Wraps a sequence of entities as an IStorageCollection and enumerates the wrapped sequence afresh
 * each time. TotalCount is set separately and not computed from the sequence, so it can differ
 * from the number of items enumerated.
 */
using System.Collections;
using System.Collections.Generic;
using Telerik.TestStudio.Interfaces.Storage;

namespace Telerik.TestStudio.Shared.Storage
{
    public class StorageCollection<T> : IStorageCollection<T> where T : IEntity
    {
        private IEnumerable<T> collection;
        public StorageCollection(IEnumerable<T> collection)
        {
            this.collection = collection;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return collection.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return collection.GetEnumerator();
        }

        public int TotalCount { get; set; }
    }
}
