/*
 * Sends storage requests to a remote repository over one process-wide HttpClient, with at most ten
 * requests in flight across all sessions. GetResponse and GetBulkPostResponse build an optional
 * body-writing callback and pass it to SendRequestAsync. SendRequestAsync waits on the shared
 * semaphore, creates the request and applies the callback. It then adds fields, query, sort keys,
 * unwind path and the total-count flag as headers. Queries and sort keys are translated by the
 * per-session builders, with member names remapped through the schema's injection tokens. Send
 * failures are logged and return a null response instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Versioning;
using System.Threading;
using System.Threading.Tasks;
using ArtOfTest.Common;
using Telerik.TestStudio.Interfaces.Serialization;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Interfaces.Storage.Cloud;
using Telerik.TestStudio.Shared.Communication;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http.Headers;
using Telerik.TestStudio.Shared.Serialization;
using System.Net.Http;
using System.Net.Http.Formatting;

namespace Telerik.TestStudio.Shared.Storage.Cloud
{
    public class CloudStorageSession : ICloudStorageSession
    {
        /// <summary>
        /// Static, so the limit of ten concurrent requests is shared by every session in the
        /// process. PendingOperations reports how many callers are queued on it.
        /// </summary>
        private static readonly AsyncSemaphore _maxOpenConnectionsFromProcess;
        /// <summary>
        /// Shared by all sessions and given no base address, so resourceUri must be absolute.
        /// Authorization is set per request, not on the client.
        /// </summary>
        private static readonly HttpClient _sharedHttpClient = new HttpClient();
        static CloudStorageSession()
        {
            _maxOpenConnectionsFromProcess = new AsyncSemaphore(10);
        }

        private readonly CloudStorageQueryBuilder   _queryBuilder             =                          new CloudStorageQueryBuilder();
        private readonly CloudStorageSortingKeysBuilder     _sortingKeysBuilder         =                          new CloudStorageSortingKeysBuilder();
                
        /// <summary>
        /// When non-empty, sent as a Basic Authorization header on each request and exposed as
        /// SessionId.
        /// </summary>
        private string                              _token                  = string.Empty;
        public static int PendingOperations         { get { return _maxOpenConnectionsFromProcess.TasksWaitingForResource; } }

        public CloudStorageSession(Uri repositoryUri)
        {
            // repositoryUri must be non-null, since ToString is called on it.
            RepositoryUri = repositoryUri.ToString();
        }

        public string RepositoryUri { get; private set; }
        public string SessionId { get { return _token; } }

        #region Request Handling methods

        /// <summary>
        /// Returns null in two cases: the token was cancelled while waiting for a slot, or
        /// SendAsync threw. Callers must check for null before reading a status. The slot is
        /// released in finally on every exit path.
        /// </summary>
        private async Task<HttpResponseMessage> SendRequestAsync<T, U>( HttpMethod method,
                                                                        string resourceUri,
                                                                        CancellationToken cancelToken,
                                                                        Action<HttpRequestMessage> contentAdderAction,
                                                                        List<string> fieldsList = null,
                                                                        ISerializationSchemaSettings schemaSettings = null,
                                                                        Expression<Func<T, bool>> criteria = null,
                                                                        string sortingKeys = null,
                                                                        string unwindField = null,
                                                                        bool shouldRequestTotalCount = false) where T : class, IStorageDocument<U>
        {
            try
            {
                await _maxOpenConnectionsFromProcess.WaitOne();
                if (cancelToken.IsCancellationRequested)
                {
                    return null;
                }

                HttpResponseMessage response = null;

                HttpClient httpClient = _sharedHttpClient;

                string tempToken = _token;

                var request = new HttpRequestMessage(method, resourceUri);
                if (!string.IsNullOrEmpty(tempToken))
                {
                    request.Headers.Authorization = new AuthenticationHeaderValue   (AuthenticationSchemes.Basic.ToString(),
                                                                                     tempToken);
                }
                if (contentAdderAction != null)
                {
                   // Runs after the slot is acquired and the cancellation check has passed. It
                   // sets request.Content.
                   contentAdderAction(request);
                }
                if (fieldsList != null &&
                    fieldsList.Count > 0)
                {
                    AddFieldsToRequest(request, fieldsList);
                }
                if (criteria != null)
                {
                    AddCriteriaToRequest   (request,
                                            criteria,
                                            schemaSettings);
                }
                if (sortingKeys!=null)
                {
                    // Sorting also receives unwindField, so sort keys can be built against the
                    // unwound field; the Unwind-Field header is added next.
                    AddSortingToRequest(request, 
                                        sortingKeys,
                                        schemaSettings,
                                        unwindField);
                }
                if (unwindField != null)
                {
                    AddUnwindingToRequest   (request,
                                             unwindField,
                                             schemaSettings);
                }
                if (shouldRequestTotalCount)
                {
                    // A header-only flag; the rest of the request is the same whether or not it is
                    // set.
                    request.Headers.Add("Provide-Total-Count", "true");
                }

                try
                {
                    response = await httpClient.SendAsync(request, cancelToken);
                }
                catch (Exception ex)
                {
                    // Any exception, including cancellation during the send, is logged and leaves
                    // response null.
                    TraceInfo.Error.WriteLine("Send to Storage failed: {0}", ex.Message);
                }
                return (response);
            }
            finally
            {
                _maxOpenConnectionsFromProcess.Release();
            }
        }

        /// <summary>
        /// Serializes entity.Data as UTF-8 JSON. Schema settings apply only when SerializerSettings
        /// is a JsonSerializerSettingsDelegate, which is invoked for the settings; otherwise the
        /// formatter defaults are used. With attachments, the body is multipart/mixed: the JSON
        /// part first, then one octet-stream part per attachment, named by its Filename.
        /// </summary>
        private void AddEntityDataToRequest<T, U>(HttpRequestMessage request, T entity, ISerializationSchemaSettings schemaSettings) where T : class, IStorageDocument<U> where U : IDataTransport
        {
            TelerikJsonMediaTypeFormatter jsonMediaTypeFormatter = new TelerikJsonMediaTypeFormatter();
            if (schemaSettings != null)
            {
                JsonSerializerSettingsDelegate serializerSettings = schemaSettings.SerializerSettings as JsonSerializerSettingsDelegate;
                if (serializerSettings != null)
                {
                    jsonMediaTypeFormatter.SerializerSettings = serializerSettings();
                }
            }

            ObjectContent<U> dataContent = new ObjectContent<U>(entity.Data, jsonMediaTypeFormatter);
            dataContent.Headers.ContentType = new MediaTypeHeaderValue(MediaTypes.ApplicationJson);
            
            dataContent.Headers.ContentType.CharSet = "utf-8";

            if (entity.Attachments != null &&
                entity.Attachments.Count > 0)
            {
                MultipartContent content = new MultipartContent("mixed");

                content.Add(dataContent);

                foreach(IBinaryStorageDocument binaryData in entity.Attachments)
                {
                    string dispositionHeader = string.Format("attachment; filename=\"{0}\"", binaryData.Filename);

                    // The stream is read when the request is sent, not here; GetResponse closes
                    // these streams after SendRequestAsync returns.
                    StreamContent fileContent = new StreamContent(binaryData.StreamData);
                    fileContent.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                    fileContent.Headers.ContentDisposition = ContentDispositionHeaderValue.Parse(dispositionHeader);

                    content.Add(fileContent);
                }

                request.Content = content;
            }
            else
            {
                request.Content = dataContent;
            }
        }

        private void AddBulkDataToRequest<T, U>(HttpRequestMessage request, IEnumerable<T> bulkEntityList, ISerializationSchemaSettings schemaSettings) where T : class, IStorageDocument<U> where U : IDataTransport
        {
            TelerikJsonMediaTypeFormatter jsonMediaTypeFormatter = new TelerikJsonMediaTypeFormatter();
            if (schemaSettings != null)
            {
                JsonSerializerSettingsDelegate serializerSettings = schemaSettings.SerializerSettings as JsonSerializerSettingsDelegate;
                if (serializerSettings != null)
                {
                    jsonMediaTypeFormatter.SerializerSettings = serializerSettings();
                }
            }

            // Only each entity's Data is sent, as one JSON array. Select is lazy, so
            // bulkEntityList is enumerated when the content is serialized during the send.
            ObjectContent<IEnumerable<U>> dataContent = new ObjectContent<IEnumerable<U>>(bulkEntityList.Select(entity => entity.Data), jsonMediaTypeFormatter);
            dataContent.Headers.ContentType = new MediaTypeHeaderValue(MediaTypes.ApplicationJson);
            dataContent.Headers.ContentType.CharSet = "utf-8";

            request.Content = dataContent;
        }
        
        private void AddFieldsToRequest(HttpRequestMessage request, List<string> fieldsList)
        {
            if (fieldsList != null &&
                fieldsList.Count > 0)
            {
                // For example, ["Name", "Id"] becomes the header value "Name,Id".
                request.Headers.Add("fields", string.Join(",", fieldsList));
            }
        }

        private void AddCriteriaToRequest<T>(HttpRequestMessage request, Expression<Func<T, bool>> criteria, ISerializationSchemaSettings schemaSettings)
        {
            Dictionary<string, string> memberTokens = null;
            if (schemaSettings != null)
            {
                memberTokens = schemaSettings.MemberInjectionTokens;
            }
            // The builder turns the expression into query text, remapping member names through the
            // injection tokens. When there are no schema settings, null tokens are passed.
            request.Headers.Add("Query", _queryBuilder.BuildQueryFromExpression(criteria, memberTokens));
        }
        
        private void AddSortingToRequest(HttpRequestMessage request, string sortingKeys, ISerializationSchemaSettings schemaSettings, string unwindField)
        {
            Dictionary<string, string> memberTokens = null;
            if (schemaSettings != null)
            {
                memberTokens = schemaSettings.MemberInjectionTokens;
            }
        
            request.Headers.Add("Sort-Keys", _sortingKeysBuilder.BuildSortingKeysFromExpression(sortingKeys, memberTokens, unwindField));
        }

        private void AddUnwindingToRequest(HttpRequestMessage request, string unwindField, ISerializationSchemaSettings schemaSettings)
        {
            Dictionary<string, string> memberTokens = null;
            if (schemaSettings != null)
            {
                memberTokens = schemaSettings.MemberInjectionTokens;
            }            

            string unwindFieldPath = "Data";
            string entityMappedPropertyName;
            if (memberTokens != null &&
                memberTokens.TryGetValue(unwindFieldPath, out entityMappedPropertyName))
            {
                // For example, if the tokens map Data to Payload and unwindField is Steps, the
                // result is Data.Payload.Steps. Without the tokens or that key, it is Data.Steps.
                unwindFieldPath = $"{unwindFieldPath}.{entityMappedPropertyName}";
            }

            string mappedUnwindField = $"{unwindFieldPath}.{unwindField}";

            request.Headers.Add("Unwind-Field", mappedUnwindField);
        }
        #endregion

        /// <summary>
        /// Sends one request, optionally with a single entity body and query options. Attachment
        /// streams are closed once the call returns, whether the send succeeded, failed or was
        /// cancelled, so the same entity cannot be resent with those streams.
        /// </summary>
        public async Task<HttpResponseMessage> GetResponse<T, U>(HttpMethod method,
                                                                 string resourceUri,
                                                                 CancellationToken cancelToken,
                                                                 T entity = null,
                                                                 List<string> fieldsList = null,
                                                                 ISerializationSchemaSettings schemaSettings = null,
                                                                 Expression<Func<T, bool>> criteria = null,
                                                                 string sortingKeys = null,
                                                                 string unwindField = null,
                                                                 bool shouldRequestTotalCount = false) where T : class, IStorageDocument<U> where U : class, IDataTransport
        {
            Action<HttpRequestMessage> contentAdderAction = null;
            
            if (entity != null)
            {
                // Deferred as a callback so the body is built only after SendRequestAsync holds a
                // slot and has not been cancelled.
                contentAdderAction = request => AddEntityDataToRequest<T, U>(request, entity, schemaSettings);
            }
            
            HttpResponseMessage response = await SendRequestAsync<T, U>(method,
                                                                        resourceUri,
                                                                        cancelToken,
                                                                        contentAdderAction,
                                                                        fieldsList,
                                                                        schemaSettings,
                                                                        criteria,
                                                                        sortingKeys,
                                                                        unwindField,
                                                                        shouldRequestTotalCount);
            
            if ( entity != null && entity.Attachments != null )
            {
                foreach( IBinaryStorageDocument attachment in entity.Attachments )
                    attachment.StreamData.Close();
            }
            
            return response;
        }

        /// <summary>
        /// Sends the Data of many entities as one JSON array. Attachments are not sent, and
        /// sorting, unwinding and total count are not offered on this path. Returns null under the
        /// same conditions as SendRequestAsync.
        /// </summary>
        public async Task<HttpResponseMessage> GetBulkPostResponse<T, U>(HttpMethod method,
                                                                         string resourceUri,
                                                                         CancellationToken cancelToken,
                                                                         IEnumerable<T> bulkEntityList = null,
                                                                         List<string> fieldsList = null,
                                                                         ISerializationSchemaSettings schemaSettings = null,
                                                                         Expression<Func<T, bool>> criteria = null) where T : class, IStorageDocument<U> where U : class, IDataTransport
        {
            Action<HttpRequestMessage> contentAdderAction = null;
            if (bulkEntityList != null)
            {
                contentAdderAction = request => AddBulkDataToRequest<T, U>(request, bulkEntityList, schemaSettings);
            }

            return await SendRequestAsync<T, U>(method, resourceUri, cancelToken, contentAdderAction, fieldsList, schemaSettings, criteria);
        }
    }
}
