/*
 * Repository session that sends HTTP requests to cloud storage and returns the raw
 * HttpResponseMessage, leaving status checks and parsing to callers; both methods are generic over
 * a storage document T wrapping a data transport U.
 */
using System.Diagnostics.CodeAnalysis;

namespace Telerik.TestStudio.Interfaces.Storage.Cloud
{
    using Telerik.TestStudio.Interfaces.Serialization;
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;

    [
    SuppressMessage("Telerik.Documentation", "TDOC0001:DocumentMustHaveSourceReferenceOrDerivedFromType", Justification = "Sam is still working on cleaning up documentation."),
    ]
    public interface ICloudStorageSession : IRepositorySession
    {
        /// <summary>
        /// Single-entity request; entity, field list, schema settings, filter expression, sort keys
        /// and unwind field default to null and the total-count flag to false.
        /// </summary>
        Task<HttpResponseMessage> GetResponse<T, U>(HttpMethod method, string resourceUri,
            CancellationToken cancelToken, T entity = null, List<string> fieldsList = null,
            ISerializationSchemaSettings schemaSettings = null, Expression<Func<T, bool>> criteria = null, string sortingKeys = null, string unwindField = null, bool shouldRequestTotalCount = false)
            where T : class, IStorageDocument<U>
            where U : class, IDataTransport;

        /// <summary>
        /// Bulk variant taking a sequence of entities and offering no sort, unwind or count
        /// options.
        /// </summary>
        Task<HttpResponseMessage> GetBulkPostResponse<T, U>(HttpMethod method, string resourceUri,
            CancellationToken cancelToken, IEnumerable<T> bulkEntityList = null, List<string> fieldsList = null,
            ISerializationSchemaSettings schemaSettings = null, Expression<Func<T, bool>> criteria = null)
            where T : class, IStorageDocument<U>
            where U : class, IDataTransport;
    }
}
