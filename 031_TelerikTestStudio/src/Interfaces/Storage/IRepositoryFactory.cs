/*
 * Factories that create repositories of storage documents located by path segments; the extended
 * factory adds a lightweight repository taking a second transport type U.
 */
namespace Telerik.TestStudio.Interfaces.Storage
{
    public interface IRepositoryFactory 
    {
        IStorageRepository<IStorageDocument<T>> CreateRepository<T>(params string[] pathParts) where T : class, IDataTransport;
    }

    public interface IExtendedRepositoryFactory : IRepositoryFactory 
    {
        IStorageRepository<IStorageDocument<T>> CreateLightweightRepository<T, U>(params string[] pathParts) where T : class, IDataTransport where U : class, IDataTransport;
    }
}
