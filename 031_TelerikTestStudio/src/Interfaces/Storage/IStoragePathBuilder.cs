/*
 * Maps item IDs to item and deletable paths, lists item names under a collection path, and creates
 * the collection if it does not exist.
 */
namespace Telerik.TestStudio.Interfaces.Storage
{
    using System.Collections.Generic;

    public interface IStoragePathBuilder
    {
        string GetItemPath(string id);

        string GetDeleteablePath(string id);

        string CollectionPath { get; }

        IEnumerable<string> GetItemNames();

        void CreateCollectionIfNotExists(IDataTransport data);
    }
}
