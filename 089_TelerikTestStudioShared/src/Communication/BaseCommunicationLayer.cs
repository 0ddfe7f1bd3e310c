/*
 * Wraps an HttpClient bound to one service endpoint and turns the service's log, version, ping and
 * exit calls into typed async operations. The public calls go through the protected verb helpers.
 * These send a relative resource against the client's base address and pass the reply to
 * HandleResponse. HandleResponse first lets the optional status-code mapper throw a specific
 * exception, then falls back to EnsureSuccessStatusCode. The typed overload deserializes the body
 * with MediaFormatters. Derived classes can add endpoints on the same helpers and extend the
 * formatter list.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Threading.Tasks;
using Telerik.TestStudio.Interfaces.Communication;
using Telerik.TestStudio.Interfaces.Serialization;
using Telerik.TestStudio.Shared.Communication.Interfaces;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.TestStudio.Shared.Serialization;
using System.Collections.Generic;
using System.IO;

namespace Telerik.TestStudio.Shared.Communication
{
    public abstract class BaseCommunicationLayer : IBaseCommunicationLayer
    {
        #region ICommunicationLayer

        /// <summary>
        /// Created on the first ValidateUri call and reused. It is separate from _httpClient, so
        /// validating a URI never changes the base address of the client used for real requests.
        /// </summary>
        private HttpClient _uriValidationHttpClient;

        private const string ServicePath = "serviceversion";
        private const string PingPath = "ping";
        private const string LogPath = "log";
        private const string LogEnabledHeaderKey = "Log-Enabled";
        private const string LogSizeHeaderKey = "Log-Size";

        public async Task<bool> LogEnabled()
        {
            // Sends HEAD to the log resource and parses the first Log-Enabled value. A missing
            // header makes GetValues throw, and a value that is not a boolean makes bool.Parse
            // throw.
            var enabled = bool.Parse((await Head(LogPath, LogEnabledHeaderKey)).First());
            return enabled;
        }

        public async Task<long?> LogSize()
        {
            var values = await Head(LogPath, LogSizeHeaderKey);
            // The return type is nullable, but a parsed number is always returned. A missing or
            // non-numeric header throws instead of yielding null.
            return long.Parse(values.First());
        }

        public async Task ClearLog()
        {
            await Delete(LogPath);
        }

        public async Task EnableLog()
        {
            // The flag travels in the query string. Post(string) sends an empty object as the JSON
            // body.
            await Post("log?enableFlag=true");
        }

        public async Task DisableLog()
        {
            await Post("log?enableFlag=false");
        }

        public async Task<string> GetShadowCopiedLogFileName()
        {
            // Must shadow copy here so we are protected from concurrent writes to the log file while we are trying to read.

            var systemTempDirPath = Path.GetTempPath();

            if (!Directory.Exists(systemTempDirPath))
            {
                Directory.CreateDirectory(systemTempDirPath);
            }

            // GetTempPath ends with a directory separator, so plain concatenation gives
            // "<temp>localhost <guid>.txt" for host localhost. The GUID keeps concurrent copies
            // from colliding, and the file is left in place after returning.
            var tempFileName = systemTempDirPath + Uri.Host + " " + Guid.NewGuid().ToString() + ".txt";

            // Reads through GetStreamAsync directly, so the exception mapper is not consulted. A
            // non-success status surfaces as the HttpRequestException that GetStreamAsync throws.
            using (var logStream = await _httpClient.GetStreamAsync(LogPath))
            {
                using (var fileStream = File.OpenWrite(tempFileName))
                    await logStream.CopyToAsync(fileStream);
            }

            return tempFileName;
        }


        /// <summary>
        /// exceptionMapper may be null, in which case only EnsureSuccessStatusCode judges
        /// responses. The passed client is modified: its BaseAddress becomes endPointUri and a JSON
        /// Accept header is added. It must not have sent requests yet, because HttpClient rejects
        /// BaseAddress changes after its first request.
        /// </summary>
        protected BaseCommunicationLayer(Uri endPointUri,
                                         ISerializerService serializer,
                                         HttpClient httpClient,
                                         IStatusCodeToExceptionMapper exceptionMapper)
        {
            if (serializer == null)
            {
                throw new ArgumentNullException(nameof(serializer));
            }

            if (endPointUri == null)
            {
                throw new ArgumentNullException(nameof(endPointUri));
            }

            if (httpClient == null)
            {
                throw new ArgumentNullException(nameof(httpClient));
            }

            _serializer = serializer;
            _httpClient = httpClient;
            _exceptionMapper = exceptionMapper;
            _httpClient.BaseAddress = endPointUri;
            _httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue(MediaTypes.ApplicationJson));

            Uri = endPointUri;
        }

        // Override this in derived classes to add mediatypeformatters.
        protected virtual IEnumerable<MediaTypeFormatter> MediaFormatters
        {
            // Returns a new list on each access, so an override can append formatters to the
            // result. HandleResponse<T> uses it for every typed reply.
            get { return new List<MediaTypeFormatter>() { JsonFormatter }; }
        }

        protected MediaTypeFormatter JsonFormatter
        {
            // Built fresh each time from the serializer's current settings. It writes request
            // bodies, while MediaFormatters reads responses.
            get { return new TelerikJsonMediaTypeFormatter() { SerializerSettings = _serializer.SerializerSettings }; }
        }

        public Uri Uri { get; private set; }

        #region HTTP -Verbs

        public async Task<IServiceVersion> GetVersion()
        {
            return await Get<ServiceVersion>(ServicePath);
        }
        
        public async Task<string> Ping()
        {
            return await Get<string>(PingPath);
        }

        public async Task<bool> ExitProcess()
        {
            // Sends DELETE to the endpoint root itself. Mapped statuses still throw, but
            // EnsureSuccessStatusCode is skipped, so only 202 Accepted gives true and any other
            // unmapped status gives false.
            var response = await _httpClient.DeleteAsync(Uri);
            await CheckForKnownResponseCode(response);
            return response.StatusCode == System.Net.HttpStatusCode.Accepted;
        }

        protected async Task Delete(string resource)
        {
            var response = await _httpClient.DeleteAsync(resource);
            await HandleResponse(response);
        }

        protected async Task<T> Delete<T>(string resource)
        {
            var response = await _httpClient.DeleteAsync(resource);
            return await HandleResponse<T>(response);
        }

        protected async Task<IEnumerable<string>> Head(string resource, string headerKey)
        {
            var request = new HttpRequestMessage(HttpMethod.Head, resource);

            HttpResponseMessage response = await _httpClient.SendAsync(request);
            await HandleResponse(response);

            // Headers are read only after HandleResponse has accepted the status. GetValues throws
            // if headerKey is absent.
            return response.Headers.GetValues(headerKey);
        }

        protected async Task<T> Get<T>(string resource)
        {
            var reply = await _httpClient.GetAsync(resource);
            return await HandleResponse<T>(reply);
        }

        /// <summary>
        /// Retries the GET until it succeeds or howLongToRetry elapses, doubling the wait each
        /// time: 250 ms, 500 ms, 1 s, 2 s. With a 2 s budget, attempts start near 0, 0.25, 0.75 and
        /// 1.75 s plus request time before the timer cancels. All failures are thrown together in
        /// one AggregateException.
        /// </summary>
        protected async Task<T> GetWithRetry<T>(string resource, TimeSpan howLongToRetry)
        {
            var cumulativeExceptions = new List<Exception>();
            var backOffDelay = TimeSpan.FromMilliseconds(250);

            var cancelTokenSource = new System.Threading.CancellationTokenSource();
            var cancelToken = cancelTokenSource.Token;

            // This timer cancels the shared token when the budget ends. The same token aborts an
            // in-flight GET as well as the backoff delay.
            var task = Task.Delay(howLongToRetry).ContinueWith(askedToBailTask => 
            {
                cancelTokenSource.Cancel();
            });

            while (true)
            {
                try
                {
                    var reply = await _httpClient.GetAsync(resource, cancelToken);
                    T damnItIsAnotherWindowsPhone8Bug = await HandleResponse<T>(reply);
                    return damnItIsAnotherWindowsPhone8Bug;
                }
                catch (Exception ex)
                {
                    cumulativeExceptions.Add(ex);
                }

                // don't try to do too much damage if somebody calls Cancel while the exception is being thrown.
                if (cancelToken.IsCancellationRequested)
                {
                    break;
                }

                try
                {
                    // Task.Delay throws when the token is cancelled mid-wait. The catch absorbs
                    // that, and the following check leaves the loop.
                    await Task.Delay(backOffDelay, cancelToken);
                }
                catch 
                {
                    // cancel leads to exception :(
                    cancelTokenSource.Cancel();
                }

                if (cancelToken.IsCancellationRequested)
                {
                    break;
                }

                // exponential back off
                backOffDelay = backOffDelay + backOffDelay;
            }

            // Holds one exception per failed attempt, in order, including the cancellation of the
            // last GET if the timer fired during it.
            var aggregate = new AggregateException("Unable to GET from remote endpoint " + resource, cumulativeExceptions);
            throw aggregate;
        }

        protected async Task<T> Post<T, U>(string resource, U objectToPost)
        {
            var response = await _httpClient.PostAsync(resource, objectToPost, JsonFormatter);
            return await HandleResponse<T>(response);
        }

        protected async Task Post<U>(string resource, U objectToPost)
        {
            var response = await _httpClient.PostAsync(resource, objectToPost, JsonFormatter);
            await HandleResponse(response);
        }

        protected async Task Post(string resource)
        {
            var response = await _httpClient.PostAsync(resource, new object(), JsonFormatter);
            await HandleResponse(response);
        }
        
        protected async Task<T> Put<T, U>(string resource, U objectToPost)
        {
            var response = await _httpClient.PutAsync(resource, objectToPost, JsonFormatter);
            return await HandleResponse<T>(response);
        }

        protected async Task<bool> Put<U>(string resource, U objectToPost)
        {
            var response = await _httpClient.PutAsync(resource, objectToPost, JsonFormatter);
            await HandleResponse(response);
            // true is returned whenever HandleResponse did not throw, so failures surface as
            // exceptions and never as false.
            return true;
        }

        private async Task HandleResponse(HttpResponseMessage response)
        {
            // The mapper runs first, so known statuses become specific exceptions before
            // EnsureSuccessStatusCode can raise a generic HttpRequestException.
            await CheckForKnownResponseCode(response);

            // will only throw for badly formed responses.  Anything else we can expect the derived class to handle.
            response.EnsureSuccessStatusCode();
        }

        private async Task<T> HandleResponse<T>(HttpResponseMessage response)
        {
            await HandleResponse(response);

            if (response.Content != null)
            {
                // Deserializes with MediaFormatters, so a derived override affects every typed
                // reply, including Ping's string body.
                return await response.Content.ReadAsAsync<T>(MediaFormatters);
            }

            // no more bombing on not having a data payload. We'll just return nothing.
            return default(T);
        }

        /// <summary>
        /// A null mapper or a null mapped exception leaves the response to the later success check.
        /// </summary>
        private async Task CheckForKnownResponseCode(HttpResponseMessage response)
        {
            // convert all known responses the appropriate exceptions and throw.
            if (_exceptionMapper != null)
            {
                var exception = await _exceptionMapper.GetExceptionFromResponse(response);

                // no throwing null.  if you meant to throw null, just don't do it.
                if (exception != null)
                    throw exception;
            }
        }

        #endregion

        #endregion

        private readonly ISerializerService _serializer;
        private readonly HttpClient _httpClient;
        private readonly IStatusCodeToExceptionMapper _exceptionMapper;

        /// <summary>
        /// Only checks that the HttpClient BaseAddress setter accepts the URI, which for example
        /// requires it to be absolute; no request is sent. On failure the exception message becomes
        /// error, and on success error is empty.
        /// </summary>
        public bool ValidateUri(Uri uri, out string error)
        {

            if (_uriValidationHttpClient == null)
            {
                _uriValidationHttpClient = new HttpClient();
            }

            error = string.Empty;
            try
            {
                _uriValidationHttpClient.BaseAddress = uri;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }

            return true;
        }
    }
}
