/*
 * Implements a file-backed storage repository where each document is stored as JSON at a path
 * chosen by the injected path builder. Every All and GetSingle call reads and deserializes all
 * items of the collection, then filters and pages in memory with LINQ, so cost grows with the
 * number of stored documents. Writes serialize the whole document and go through the file
 * reader/writer, whose retries and error reporting apply here. The optional serializer factory
 * only changes how documents are read back; writing uses JsonConvert.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Linq.Expressions;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Interfaces.Storage.Local;
using Telerik.TestStudio.Interfaces.Serialization;
using static ArtOfTest.Common.TraceInfo;

namespace Telerik.TestStudio.Shared.Storage.Local
{
    public class LocalStorageRepository<T, U> : IStorageRepository<T> where T : class, IStorageDocument<U>
        where U : class, IDataTransport
    {
        private readonly IStoragePathBuilder _pathBuilder;
        private readonly IFileReaderWriterSync _fileReaderWriter;
        private readonly Func<ISerializerService> _serializerFactory;

        /// <summary>
        /// Without a serializer factory, loading uses plain JsonConvert and skips the bare-data
        /// fallback in LoadLocalDocumentAsync.
        /// </summary>
        public LocalStorageRepository(IFileReaderWriterSync fileReaderWriter, IStoragePathBuilder pathBuilder,
            Func<ISerializerService> serializerFactory = null)
        {
            _fileReaderWriter = fileReaderWriter;
            _pathBuilder = pathBuilder;
            _serializerFactory = serializerFactory;
        }

        public async Task<IQueryable<T>> All()
        {
            return await All(null, CancellationToken.None);
        }

        public async Task<IQueryable<T>> All(CancellationToken token)
        {
            return await All(null, token);
        }

        public async Task<IQueryable<T>> All(Expression<Func<T, bool>> criteria)
        {
            return await All(criteria, CancellationToken.None);
        }

        /// <summary>
        /// The criteria expression runs as LINQ to Objects over the loaded list, so any expression
        /// that compiles to a delegate works.
        /// </summary>
        public async Task<IQueryable<T>> All(Expression<Func<T, bool>> criteria, CancellationToken token)
        {
            var items = await ExtractItemsFromFiles();
            var queryable = items.AsQueryable();
            if (criteria != null)
            {
                queryable = queryable.Where(criteria);
            }

            return queryable;
        }

        public async Task<IStorageCollection<T>> All(int skip, int take)
        {
            return await All(null, CancellationToken.None, skip, take, null, null);
        }

        public async Task<IStorageCollection<T>> All(CancellationToken token, int skip, int take)
        {
            return await All(null, token, skip, take, null, null);
        }

        public async Task<IStorageCollection<T>> All(Expression<Func<T, bool>> criteria, int skip, int take)
        {
            return await All(criteria, CancellationToken.None, skip, take, null, null);
        }

        public async Task<IStorageCollection<T>> All(Expression<Func<T, bool>> criteria, CancellationToken token, int skip, int take)
        {
            return await All(criteria, token, skip, take, null, null);
        }

        public async Task<IStorageCollection<T>> All(Expression<Func<T, bool>> criteria, CancellationToken token, int skip, int take, string sort)
        {
            return await All(criteria, token, skip, take, sort, null);
        }

        public async Task<IStorageCollection<T>> All(Expression<Func<T, bool>> criteria, CancellationToken token, int skip, int take, string sort, string unwindField)
        {
            var allItems = await ExtractItemsFromFiles();

            var queryable = allItems.AsQueryable();

            if (criteria != null)
            {
                queryable = queryable.Where(criteria);
            }

            // Example: 25 matches with skip 10 and take 10 yield matches 11 to 20 and a TotalCount
            // of 25.
            var totalCount = queryable.Count();

            // Zero or negative skip and take are ignored, so take 0 returns every match after the
            // skip.
            if (skip > 0)
            {
                queryable = queryable.Skip(skip);
            }

            if (take > 0)
            {
                queryable = queryable.Take(take);
            }

            // TotalCount counts the items that match criteria, before paging.
            return new StorageCollection<T>(queryable) { TotalCount = totalCount };
        }

        public async Task<T> GetById(string id)
        {
            return await GetById(id, CancellationToken.None);
        }

        public async Task<T> GetById(string id, CancellationToken token)
        {
            // A missing file for this id gives null rather than an exception.
            var itemPath = _pathBuilder.GetItemPath(id);
            return await LoadLocalDocumentAsync(itemPath);
        }

        public async Task<T> GetSingle(Expression<Func<T, bool>> criteria)
        {
            return await GetSingle(criteria, CancellationToken.None);
        }

        public async Task<T> GetSingle(Expression<Func<T, bool>> criteria, CancellationToken token)
        {
            // Loads and filters the whole collection, then takes the first match in the order the
            // path builder lists items, or null when none match.
            var all = await All(criteria);
            return all.FirstOrDefault();
        }

        public async Task Add(T entity)
        {
            await Add(entity, CancellationToken.None);
        }

        public async Task Add(T entity, CancellationToken token)
        {
            // Ensures the collection for this entity's data exists, then writes the document like
            // any update.
            _pathBuilder.CreateCollectionIfNotExists(entity.Data);
            await Update(entity);
        }

        public async Task Add(IEnumerable<T> entities)
        {
            await Add(entities, CancellationToken.None);
        }

        public async Task Add(IEnumerable<T> entities, CancellationToken token)
        {
            // Entities are written one at a time in sequence; an exception stops the loop and
            // earlier entities stay written.
            foreach (var entity in entities)
            {
                await Add(entity);
            }
        }

        public async Task Update(T entity)
        {
            await Update(entity, CancellationToken.None);
        }

        public async Task Update(T entity, CancellationToken token)
        {
            // The whole document is serialized with default JsonConvert settings and written to
            // the file for Data.Id, replacing any earlier version of that document.
            var serializedEntity = JsonConvert.SerializeObject(entity);
            var path = _pathBuilder.GetItemPath(entity.Data.Id.ToString());
            await _fileReaderWriter.WriteFileAsync(path, serializedEntity);
        }

        public async Task Update(IEnumerable<T> entities)
        {
            await Update(entities, CancellationToken.None);
        }

        public async Task Update(IEnumerable<T> entities, CancellationToken token)
        {
            foreach (var entity in entities)
            {
                await Update(entity);
            }
        }

        public Task Delete(T entity)
        {
            return Delete(entity, CancellationToken.None);
        }

        public Task Delete(T entity, CancellationToken token)
        {
            // The reader/writer's Delete reports file-system failures rather than throwing them.
            var path = _pathBuilder.GetDeleteablePath(entity.Data.Id.ToString());
            _fileReaderWriter.Delete(path);
            return Task.FromResult(0);
        }

        private async Task<T> LoadLocalDocumentAsync(string file)
        {
            if (!_fileReaderWriter.FileExists(file))
            {
                return null;
            }

            try
            {
                // The reader retries on IOException and returns an empty string after giving up.
                var serializedContent = await _fileReaderWriter.ReadFileAsync(file);

                StorageDocument<U> result;
                if (_serializerFactory != null)
                {
                    result = _serializerFactory().DeserializeFromJSON<StorageDocument<U>>(serializedContent, true);
                }
                else
                {
                    result = JsonConvert.DeserializeObject<StorageDocument<U>>(serializedContent);
                }

                // When the envelope has no Data, the same JSON is parsed as a bare U and wrapped
                // in a new StorageDocument, so files holding only the data object still load.
                if (null == result.Data && _serializerFactory != null)
                {
                    var data = _serializerFactory().DeserializeFromJSON<U>(serializedContent, true);
                    result = new StorageDocument<U>();
                    result.Data = data;
                }

                // The as cast yields null if T is not compatible with StorageDocument<U>.
                return result as T;
            }
            catch (Exception ex)
            {
                // Any failure, including unparsable content, is reported and the document is
                // treated as missing.
                Error.ReportException(ex);
            }

            return null;
        }

        private async Task<IList<T>> ExtractItemsFromFiles()
        {
            // The collection counts as present if either its directory or a file named
            // CollectionPath plus .aiiresult exists; the items themselves come from GetItemNames.
            var filePath = _pathBuilder.CollectionPath + ".aiiresult";
            var hasFile = _fileReaderWriter.FileExists(filePath);
            var items = new List<T>();

            if (!_fileReaderWriter.DirectoryExists(_pathBuilder.CollectionPath) && !hasFile)
            {
                return items;
            }

            try
            {
                foreach (var file in _pathBuilder.GetItemNames())
                {
                    var document = await LoadLocalDocumentAsync(file);
                    // Documents that fail to load are skipped instead of failing the whole query.
                    if (document != null)
                    {
                        items.Add(document);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from listing item names ends the scan, and documents collected up
                // to then are still returned.
                Error.ReportException(ex);
            }

            return items;
        }
    }
}
