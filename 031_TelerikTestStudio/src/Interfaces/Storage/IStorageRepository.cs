namespace Telerik.TestStudio.Interfaces.Storage
{
    using Telerik.TestStudio.Interfaces.Serialization;
    using System;
    using System.Collections.Generic;  
    using System.Linq;
    using System.Linq.Expressions;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;


    /// <summary>
    /// Tries to represent (in a generic way) what are basically simple CRUD operations
    /// for a DB-like collection of objects. Implementers can choose to map these
    /// methods to different functionality, that may be similar but not exactly
    /// the same as the natural command set of the underlying storage mechanism.
    /// For example, you can have a cloud storage repository that maps its methods
    /// to use HTTP GET, PUT etc. underneath. Maybe you don't have actual rows
    /// of a relational DB, but entire documents linked to the original types.
    /// You can then have all methods (even to add a single entity) work with entity
    /// collections so that you may first retrieve a document and then separately work
    /// with the local copy before comitting the change into the cloud DB, which can get
    /// rid of some serialization and polling overhead, as well as change tracking at the
    /// caller's level. This focus on batch operations as opposed on single entity ones
    /// api shouldn't prove cumbersome too fast as it still retains most of the attraction
    /// of a stateless protocol such as HTTP.
    /// </summary>
    public interface IStorageRepository<T> where T : IEntity
    {
        /// <summary>
        /// Every operation returns a Task, so all storage access is asynchronous.
        /// </summary>
        Task<T> GetById(string id);
        /// <summary>
        /// An expression tree rather than a delegate, so implementers can translate the criteria
        /// for their storage.
        /// </summary>
        Task<T> GetSingle(Expression<Func<T, bool>> criteria);
        /// <summary>
        /// Single and batch forms exist; a batch form can commit many entities in one call.
        /// </summary>
        Task Add(T entity);
        Task Add(IEnumerable<T> entities);
        Task Update(T entity);
        Task Update(IEnumerable<T> entities);
        /// <summary>
        /// Only single entity delete is offered.
        /// </summary>
        Task Delete(T entity);

        /// <summary>
        /// Returns a query source; filtering may be done after retrieval.
        /// </summary>
        Task<IQueryable<T>> All();
        Task<IQueryable<T>> All(CancellationToken token);
        Task<IQueryable<T>> All(Expression<Func<T, bool>> criteria);
        Task<IQueryable<T>> All(Expression<Func<T, bool>> criteria, CancellationToken token);

        /// <summary>
        /// Paged forms return IStorageCollection so TotalCount can report the full match count, not
        /// just the page.
        /// </summary>
        Task<IStorageCollection<T>> All(int skip, int take);
        Task<IStorageCollection<T>> All(Expression<Func<T, bool>> criteria, int skip, int take);

        Task<IStorageCollection<T>> All(CancellationToken token, int skip, int take);
        Task<IStorageCollection<T>> All(Expression<Func<T, bool>> criteria, CancellationToken token, int skip, int take);
        /// <summary>
        /// Sort is passed as a string whose format is up to the implementation.
        /// </summary>
        Task<IStorageCollection<T>> All(Expression<Func<T, bool>> criteria, CancellationToken token, int skip, int take, string sort);
        /// <summary>
        /// unwindField names a field whose values the implementation may expand into separate
        /// results.
        /// </summary>
        Task<IStorageCollection<T>> All(Expression<Func<T, bool>> criteria, CancellationToken token, int skip, int take, string sort,
            string unwindField);

        /// <summary>
        /// Cancellable twins of the operations above.
        /// </summary>
        Task<T> GetById(string id, CancellationToken token);
        Task<T> GetSingle(Expression<Func<T, bool>> criteria, CancellationToken token);
        Task Add(T entity, CancellationToken token);
        Task Add(IEnumerable<T> entities, CancellationToken token);
        Task Update(T entity, CancellationToken token);
        Task Update(IEnumerable<T> entities, CancellationToken token);
        Task Delete(T entity, CancellationToken token);
    }
}
