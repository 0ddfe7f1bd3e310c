/*
 * Implements a generic document repository on top of an HTTP cloud storage session: each operation
 * builds a URL under one collection path, hands it to the session to send, then turns the response
 * back into documents. Responses are read as JSON, or as multipart content where one JSON part
 * carries the document and the other parts become binary attachments. Collection path, schema,
 * field list and serialization settings are fixed at construction and shared by every call.
 * Failures, including exceptions and cancellation, are caught and logged, so callers receive empty
 * collections, null, or an unchanged entity instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Interfaces.Serialization;
using Telerik.TestStudio.Interfaces.Storage.Cloud;
using System.Net.Http;
using ArtOfTest.Common;
using static ArtOfTest.Common.TraceInfo;
using System.Threading.Tasks;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using Telerik.TestStudio.Shared.Serialization.Cloud;
using System.Linq.Expressions;
using System.Collections;
using Telerik.TestStudio.Shared.Communication;
using Newtonsoft.Json;
using System.Threading;
using Telerik.TestStudio.Shared.Storage.Converters;
using Telerik.TestStudio.Shared.Serialization;
using System.Globalization;
using System.Text;

namespace Telerik.TestStudio.Shared.Storage.Cloud
{

    /// <summary>
    /// T is the stored document that wraps a data object of type U. Every read and write passes
    /// through _repositorySession.GetResponse or GetBulkPostResponse, and each catch block catches
    /// every Exception, so an OperationCanceledException raised from a cancelled token is logged
    /// like any other error.
    /// </summary>
    public class CloudStorageRepository<T, U> : IStorageRepository<T>
        where T : class, IStorageDocument<U>
        where U : class, IDataTransport
    {
        /// <summary>
        /// Pattern used only to write the entity's Metadata.LastUpdate into the lastUpdate query
        /// value of Update and Delete, always with the invariant culture so the text does not vary
        /// with the machine's locale.
        /// </summary>
        private const string ISO8601 = "yyyy-MM-ddTHH:mmm:ssss.fffZ";

        #region Fields
        /// <summary>
        /// A single converter instance, appended to every formatter that GetJsonFormatter creates,
        /// so custom and default deserialization both pass through it.
        /// </summary>
        private readonly JsonConverter _extraConverter = new StorageDocumentConverter<T, U>();
        private readonly ICloudStorageSession _repositorySession;
        /// <summary>
        /// Absolute collection URL with no trailing slash; per-document URLs add "/" before
        /// resolving the id against it.
        /// </summary>
        private readonly string _collectionPath;
        /// <summary>
        /// Sent as the schema query value by the list reads and both Add methods, but not by
        /// GetById, Update or Delete.
        /// </summary>
        private readonly string _schema;
        /// <summary>
        /// Null when no serialization delegate was given; the session then receives null settings.
        /// </summary>
        private readonly ISerializationSchemaSettings _schemaSettings;
        private readonly JsonSerializerSettingsDelegate _getSerializationSettings;
        private readonly List<string> _fieldsList;

        /// <summary>
        /// Creates a fresh formatter on each call. The delegate's settings replace the formatter
        /// defaults only when doCustomSerialization is true and a delegate exists; in every case
        /// the extra converter is appended.
        /// </summary>
        private MediaTypeFormatter GetJsonFormatter(bool doCustomSerialization = true)
        {
            var jsonFormatter = new TestStudio.Shared.Serialization.TelerikJsonMediaTypeFormatter();

            if (doCustomSerialization && _getSerializationSettings != null)
            {
                jsonFormatter.SerializerSettings = _getSerializationSettings();
            }

            jsonFormatter.SerializerSettings.Converters.Add(this._extraConverter);

            return jsonFormatter;
        }

        /// <summary>
        /// Walks the multipart parts in order. A part whose media type is JSON is deserialized as V
        /// (if several, the last one wins); any other part becomes an attachment. With no JSON part
        /// the result is default(V).
        /// </summary>
        private async Task<V> GetMultipartContentAsync<V>(HttpContent content, bool doCustomSerialization = true)
        {
            var jsonFormatter = GetJsonFormatter(doCustomSerialization);
            var parts = (await content.ReadAsMultipartAsync()).Contents;
            V result = default(V);
            var attachments = new List<IBinaryStorageDocument>();

            foreach (var part in parts)
            {
                if (part.Headers.ContentType.MediaType == MediaTypes.ApplicationJson)
                {
                    result = await part.ReadAsAsync<V>(new List<MediaTypeFormatter> { jsonFormatter });
                    // The attachments list is assigned by reference, so parts that come after the
                    // JSON part still end up on the document. When V is not exactly T (for example
                    // IEnumerable<T> from list reads), the attachments are collected and then
                    // discarded.
                    if (typeof(V) == typeof(T))
                    {
                        (result as T).Attachments = attachments;
                    }
                }
                else
                {
                    var attachment = new CloudBinaryStorageDocument
                    {
                        ContentType = part.Headers.ContentType.MediaType,
                        Filename = part.Headers.ContentDisposition.FileName.Trim('"'),
                        StreamData = await part.ReadAsStreamAsync()
                    };

                    attachments.Add(attachment);
                }
            }

            return result;
        }

        /// <summary>
        /// Chooses the reader by content shape: multipart goes through attachment handling,
        /// everything else is read directly as JSON with a single formatter.
        /// </summary>
        private async Task<V> GetContentAsync<V>(HttpContent content, bool doCustomSerialization = true)
        {
            if (content.IsMimeMultipartContent())
            {
                return await GetMultipartContentAsync<V>(content, doCustomSerialization);
            }

            return await content.ReadAsAsync<V>(new List<MediaTypeFormatter> { GetJsonFormatter(doCustomSerialization) });
        }

        /// <summary>
        /// Wraps JSON taken from a response header so it can be deserialized with the same
        /// formatter path as a response body.
        /// </summary>
        private StringContent CreateJsonContent(string content)
        {
            return new StringContent(content, Encoding.UTF8, MediaTypes.ApplicationJson);
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Builds the collection path by resolving collectionName against the repository URI with
        /// exactly one trailing slash. Example: a repository URI ending in segment api, with or
        /// without a slash, becomes .../api/, and collectionName tests resolves to .../api/tests;
        /// without the added slash, tests would replace api instead.
        /// </summary>
        public CloudStorageRepository(ICloudStorageSession repositorySession, string collectionName,
            string schema, List<string> fieldsList = null,
            JsonSerializerSettingsDelegate getSerializationDelegate = null)
        {
            this._repositorySession = repositorySession;
            this._collectionPath = new Uri(
                new Uri(repositorySession.RepositoryUri.TrimEnd('/') + "/"),
                collectionName).ToString();
            this._schema = schema;
            this._fieldsList = fieldsList;
            this._getSerializationSettings = getSerializationDelegate;

            if (_getSerializationSettings != null)
            {
                _schemaSettings = new CloudTypeSerializationSchemaSettings(_getSerializationSettings);
            }
        }

        #endregion

        #region Repository Members

        /// <summary>
        /// Shorthand for the unpaged read with no filter and no cancellation.
        /// </summary>
        public async Task<IQueryable<T>> All()
        {
            return await this.All(null, CancellationToken.None);
        }

        public async Task<IQueryable<T>> All(CancellationToken token)
        {
            return await this.All(null, token);
        }

        public async Task<IQueryable<T>> All(Expression<Func<T, bool>> criteria)
        {
            return await this.All(criteria, CancellationToken.None);
        }

        /// <summary>
        /// Unpaged read: always sends includeDeleted=false with skip=0 and take=0 in the query, and
        /// passes the criteria expression and field list to the session to turn into the request.
        /// </summary>
        public async Task<IQueryable<T>> All(Expression<Func<T, bool>> criteria, CancellationToken token)
        {
            UriBuilder builder = new UriBuilder(this._collectionPath);
            builder.Query = $"includeDeleted=false&skip=0&take=0&schema={this._schema}";

            try
            {
                var response = await _repositorySession
                    .GetResponse<T, U>(HttpMethod.Get, builder.ToString(), token, default(T), this._fieldsList, _schemaSettings, criteria);
                var items = await this.ExtractItemsFromResponseAsync(response);

                // Results are already in memory, so any further LINQ on this queryable runs
                // locally, not on the server.
                return items.AsQueryable<T>();
            }
            catch (Exception ex)
            {
                // Any exception, including a cancelled token, yields an empty queryable rather
                // than null.
                TraceInfo.Error.ReportException(ex);
                return (new List<T>()).AsQueryable<T>();
            }
        }

        /// <summary>
        /// The paged overloads forward to each other, filling null criteria,
        /// CancellationToken.None, and null sort and unwindField, until the six-parameter version
        /// does the work.
        /// </summary>
        public async Task<IStorageCollection<T>> All(int skip, int take)
        {
            return await this.All(null, CancellationToken.None, skip, take);
        }

        public async Task<IStorageCollection<T>> All(CancellationToken token, int skip, int take)
        {
            return await this.All(null, token, skip, take);
        }

        public async Task<IStorageCollection<T>> All(Expression<Func<T, bool>> criteria, int skip, int take)
        {
            return await this.All(criteria, CancellationToken.None, skip, take);
        }

        public async Task<IStorageCollection<T>> All(Expression<Func<T, bool>> criteria, CancellationToken token, int skip, int take)
        {
            return await this.All(criteria, token, skip, take, null);
        }

        public async Task<IStorageCollection<T>> All(Expression<Func<T, bool>> criteria, CancellationToken token, int skip, int take, string sort)
        {
            return await this.All(criteria, token, skip, take, sort, null);
        }
        
        /// <summary>
        /// Fetches one page. The total count comes from the X-Total-Count header, which is
        /// requested through shouldRequestTotalCount. If the header is missing or not a number, TotalCount
        /// keeps its default value.
        /// </summary>
        public async Task<IStorageCollection<T>> All(Expression<Func<T, bool>> criteria, CancellationToken token, int skip, int take, string sort, string unwindField)
        {
            UriBuilder builder = new UriBuilder(this._collectionPath);
            // Same query as the unpaged read, but skip and take come from the caller, e.g.
            // skip=20, take=10 gives skip=20&take=10.
            builder.Query = string.Format("includeDeleted=false&skip={0}&take={1}&schema={2}", skip, take, this._schema);

            try
            {
                // Unlike the unpaged read, this call forwards sort and unwindField and asks the
                // session to request a total count.
                var response = await _repositorySession.GetResponse<T, U>(HttpMethod.Get, builder.ToString(), token, default(T), this._fieldsList, _schemaSettings, criteria, sort, unwindField, shouldRequestTotalCount: true);
                var collection = new StorageCollection<T>(await this.ExtractItemsFromResponseAsync(response));
                IEnumerable<string> headerValues;

                if (response.Headers.TryGetValues("X-Total-Count", out headerValues))
                {
                    int totalCount;
                    // Only the first header value is parsed; for example "42" sets TotalCount to
                    // 42.
                    if (int.TryParse(headerValues.FirstOrDefault(), out totalCount))
                    {
                        collection.TotalCount = totalCount;
                    }
                }

                return collection;
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex);
                // On failure the returned collection is empty and TotalCount is never set.
                return new StorageCollection<T>(new List<T>());
            }
        }

        public async Task<T> GetById(string id)
        {
            return await this.GetById(id, CancellationToken.None);
        }

        public async Task<T> GetById(string id, CancellationToken token)
        {
            // The trailing slash makes the id a new path segment: collection .../tests with id abc
            // gives .../tests/abc. An id that starts with "/" would resolve from the host root
            // instead.
            Uri baseUri = new Uri(this._collectionPath + "/");
            Uri constructedUri = new Uri(baseUri, id);
            try
            {
                // Only the field list is sent here; schema settings and criteria are not passed
                // for single-document reads.
                var response = await _repositorySession.GetResponse<T, U>(HttpMethod.Get, constructedUri.ToString(), token, default(T), this._fieldsList);
                if (response == null)
                {
                    TraceInfo.Error.WriteLine("Response is null due to a hardware connnection error.");
                    return null;
                }
                else if (response.IsSuccessStatusCode)
                {
                    // The body may be multipart, in which case the returned document carries its
                    // attachments.
                    return await GetContentAsync<T>(response.Content);
                }
                else
                {
                    // Turns literal backslash-r-backslash-n sequences in the error text into real
                    // line breaks so the logged server message is readable.
                    var errContent = response.Content.ReadAsStringAsync().Result.Replace("\\r\\n", Environment.NewLine);
                    TraceInfo.Error.WriteLine("Error getting entity: {0}, with id: {1}", typeof(T).FullName, id);
                    TraceInfo.Error.WriteLine("==========\n{0}\n==========", errContent);
                }

                // A non-success status, a null response and an exception all give null, so callers
                // cannot tell a missing document from a failed request.
                return null;
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex);
                return null;
            }
        }

        public async Task<T> GetSingle(Expression<Func<T, bool>> criteria)
        {
            return await this.GetSingle(criteria, CancellationToken.None);
        }

        /// <summary>
        /// Runs the unpaged filtered read and takes the first match, so every matching document is
        /// fetched; returns null when nothing matches.
        /// </summary>
        public async Task<T> GetSingle(Expression<Func<T, bool>> criteria, CancellationToken token)
        {
            var items = (await this.All(criteria, token));

            return items != null ? items.FirstOrDefault() : null;
        }

        public async Task Add(T entity)
        {
            await this.Add(entity, CancellationToken.None);
        }

        /// <summary>
        /// Posts the entity, then reads the stored copy back from the Added response header. If
        /// that header is absent, GetValues throws, the catch logs it, and the entity is left
        /// unchanged.
        /// </summary>
        public async Task Add(T entity, CancellationToken token)
        {
            UriBuilder builder = new UriBuilder(this._collectionPath);
            builder.Query = $"schema={this._schema}";

            try
            {
                var addedDocumentsJson = string.Empty;

                var response = await _repositorySession
                    .GetResponse<T, U>(HttpMethod.Post, builder.ToString(), token, entity, this._fieldsList, _schemaSettings);
                if (response == null)
                {
                    TraceInfo.Error.WriteLine("Response is null due to a hardware connnection error.");
                    return;
                }
                
                if (response.IsSuccessStatusCode)
                {
                    addedDocumentsJson = response.Headers.GetValues("Added").FirstOrDefault();
                }
                else
                {
                    var errContent = response.Content.ReadAsStringAsync().Result.Replace("\\r\\n", Environment.NewLine);
                    TraceInfo.Error.WriteLine("Error adding entity: {0}, with id: {1}", typeof(T).FullName, entity.Data.Id);
                    TraceInfo.Error.WriteLine("==========\n{0}\n==========", errContent);
                }

                if(!string.IsNullOrEmpty(addedDocumentsJson))
                {
                    // This web api call returns all records added but we only expect one, so just grab the first one that comes back
                    using (var content = this.CreateJsonContent(addedDocumentsJson))
                    {
                        // Parsed without the delegate's settings (only formatter defaults plus the
                        // extra converter); StringContent is not multipart, so the direct JSON
                        // path is taken.
                        var processedDoc = await this.GetContentAsync<T>(content, false);
                        // Writes the server-assigned Id and Metadata onto the caller's object in
                        // place; other fields keep the values that were sent.
                        entity.Id = processedDoc.Id;
                        entity.Metadata = processedDoc.Metadata;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex);
                return;
            }
        }

        public async Task Add(IEnumerable<T> entities)
        {
            await this.Add(entities, CancellationToken.None);
        }

        /// <summary>
        /// Bulk insert in one request. Nothing is read back, so the entities get no Ids or Metadata
        /// from the server; a failure status throws inside EnsureSuccessStatusCode and is only
        /// logged.
        /// </summary>
        public async Task Add(IEnumerable<T> entities, CancellationToken token)
        {
            UriBuilder builder = new UriBuilder(this._collectionPath);
            builder.Query = $"schema={this._schema}";
            try
            {
                var response = await _repositorySession
                    .GetBulkPostResponse<T, U>(HttpMethod.Post, builder.ToString(), token, entities, this._fieldsList, _schemaSettings);


                if (response == null)
                {
                    TraceInfo.Error.WriteLine("Response is null due to a hardware connnection error.");
                    return;
                }
                else
                    response.EnsureSuccessStatusCode();
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex);
                return;
            }
        }

        public async Task Update(T entity)
        {
            await this.Update(entity, CancellationToken.None);
        }

        /// <summary>
        /// PUTs to the document's own URL with the entity's current LastUpdate as the lastUpdate
        /// query value; schema is not sent here. On success only Metadata is refreshed from the
        /// Updated header, and Id is left as it was.
        /// </summary>
        public async Task Update(T entity, CancellationToken token)
        {
            var strLastupdate = entity.Metadata.LastUpdate.ToString(ISO8601, CultureInfo.InvariantCulture);
            Uri baseUri = new Uri(this._collectionPath + "/");
            Uri constructedUri = new Uri(baseUri, entity.Id);
            UriBuilder builder = new UriBuilder(constructedUri);
            builder.Query = $"lastUpdate={strLastupdate}";

            try
            {
                var updatedDocuments = string.Empty;
                var response = await _repositorySession
                    .GetResponse<T, U>(HttpMethod.Put, builder.ToString(), token, entity, this._fieldsList, _schemaSettings);
                if (response == null)
                {
                    TraceInfo.Error.WriteLine("Response is null due to a hardware connnection error.");
                    return;
                }
                else if (response.IsSuccessStatusCode)
                {
                    updatedDocuments = response.Headers.GetValues("Updated").FirstOrDefault();
                }
                else
                {
                    var errContent = response.Content.ReadAsStringAsync().Result.Replace("\\r\\n", Environment.NewLine);
                    TraceInfo.Error.WriteLine("Error updating entity: {0}, with id: {1}", typeof(U).FullName, entity.Data.Id);
                    TraceInfo.Error.WriteLine("==========\n{0}\n==========", errContent);
                }

                if(!string.IsNullOrEmpty(updatedDocuments))
                {
                    // This web api call returns all records updated but we only expect one, so just grab the first one that comes back
                    using (var content = this.CreateJsonContent(updatedDocuments))
                    {
                        // The Updated header holds an object whose UpdatedDocuments array carries
                        // the changed documents, which is why the helper type is needed to
                        // deserialize it.
                        var rootNode = await this.GetContentAsync<DummyRootNodeForUpdates>(content, false);
                        var processedDoc = rootNode.UpdatedDocuments.FirstOrDefault();
                        if (processedDoc != null)
                            entity.Metadata = processedDoc.Metadata;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex);
                return;
            }
        }

        public async Task Update(IEnumerable<T> entities)
        {
            await this.Update(entities, CancellationToken.None);
        }

        /// <summary>
        /// Updates one entity at a time, each PUT awaited before the next. A failure on one entity
        /// is logged inside the single-entity Update, and the loop carries on with the rest.
        /// </summary>
        public async Task Update(IEnumerable<T> entities, CancellationToken token)
        {
            foreach (var entity in entities)
            {
                await this.Update(entity);
            }
        }

        public async Task Delete(T entity)
        {
            await Delete(entity, CancellationToken.None);
        }

        /// <summary>
        /// Sends a DELETE with no body to the same URL shape as Update. Only a definite response
        /// changes local state: success sets Deleted to true, an error status sets it to false, and
        /// a null response or an exception leaves it untouched.
        /// </summary>
        public async Task Delete(T entity, CancellationToken token)
        {
            var strLastupdate = entity.Metadata.LastUpdate.ToString(ISO8601, CultureInfo.InvariantCulture);
            Uri baseUri = new Uri(this._collectionPath + "/");
            Uri constructedUri = new Uri(baseUri, entity.Id);
            UriBuilder builder = new UriBuilder(constructedUri);
            builder.Query = $"lastUpdate={strLastupdate}";

            try
            {
                var response = await _repositorySession
                    .GetResponse<T, U>(HttpMethod.Delete, builder.ToString(), token);
                if (response == null)
                {
                    TraceInfo.Warning.WriteLine("Response is null due to a hardware connnection error.");
                    return;
                }

                if (response.IsSuccessStatusCode)
                {
                    entity.Metadata.Deleted = true;
                }
                else
                {
                    var errContent = response.Content.ReadAsStringAsync().Result.Replace("\\r\\n", Environment.NewLine);
                    TraceInfo.Error.WriteLine("Error deleting entity: {0}, with id: {1}", typeof(T).FullName, entity.Data.Id);
                    TraceInfo.Error.WriteLine("==========\n{0}\n==========", errContent);
                    entity.Metadata.Deleted = false;
                }

            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex);
            }
        }
        #endregion

        #region HelperEntity used to Deserialize Update Response

        /// <summary>
        /// Shape of the JSON in the Updated header, used only to deserialize it.
        /// </summary>
        private class DummyRootNodeForUpdates
        {
            public IEnumerable<T> UpdatedDocuments { get; set; }
        }

        #endregion

        /// <summary>
        /// Never returns null: a null response, a null deserialized body, and an error status each
        /// yield an empty list, and the error case logs the request URI and server text. Multipart
        /// bodies lose their attachments here because the target type is IEnumerable&lt;T&gt;.
        /// </summary>
        private async Task<IEnumerable<T>> ExtractItemsFromResponseAsync(HttpResponseMessage response)
        {
            if (response == null)
            {
                TraceInfo.Error.WriteLine("Response is null due to a hardware connnection error.");
                    return new List<T>();
            }

            if (response.IsSuccessStatusCode)
            {
                var items = await GetContentAsync<IEnumerable<T>>(response.Content);

                if (items == null)
                {
                    return new List<T>();
                }

                return items;
            }
            else
            {
                var errContent = response.Content.ReadAsStringAsync().Result.Replace("\\r\\n", Environment.NewLine);
                TraceInfo.Error.WriteLine("Error getting entity: {0}, from url: {1}", typeof(T).FullName, response.RequestMessage.RequestUri.ToString());
                TraceInfo.Error.WriteLine("==========\n{0}\n==========", errContent);
            }

            return new List<T>();
        }
    }
}
