/*
 * Enumerable set of entities with a separately settable total count.
 */
using System.Collections.Generic;

namespace Telerik.TestStudio.Interfaces.Storage
{
    public interface IStorageCollection<T> : IEnumerable<T> where T : IEntity
    {
        int TotalCount { get; set; }
    }
}
