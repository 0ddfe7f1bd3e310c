/*
 * Storage calls routed by path: bulk-posting storage documents, and getting a repository under a
 * parent GUID plus path segments.
 */
namespace Telerik.TestStudio.Interfaces.Storage
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IRepositoryMediator
    {
        Task BulkPost<T>(IEnumerable<IStorageDocument<T>> entities, params string[] pathIds) where T : class, IDataTransport;

        IStorageRepository<IStorageDocument<T>> GetRepo<T>(System.Guid parentId, params string[] pathIds)
            where T : class, IDataTransport;
    }
}
