// Stands in for the part that every service of the scheduling system shares (the routes that
// BaseCommunicationLayer of part 089 calls): "serviceversion", "ping", the service log under "log"
// (HEAD gives Log-Enabled and Log-Size, GET the text, DELETE clears it, POST ?enableFlag= turns it
// on or off) and DELETE on the root, which answers 202 and stops the service.
// The server is an HttpListener on 127.0.0.1; each derived service adds its own routes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SchedulingServices.StandIn
{
    public class ServiceServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly StringBuilder _log = new StringBuilder();
        private bool _logEnabled = true;

        protected readonly object Sync = new object();

        public ServiceServer(string name, int port = 0)
        {
            Name = name;
            if (port == 0)
            {
                port = FreePort();
            }
            Uri = new Uri($"http://127.0.0.1:{port}/");
            _listener.Prefixes.Add(Uri.ToString());
            _listener.Start();
            Task.Run(ListenAsync);
        }

        public string Name { get; }

        public Uri Uri { get; }

        public bool IsRunning => _listener.IsListening;

        /// <summary>
        /// Requests served so far, one "METHOD path" line each, while the log is enabled.
        /// </summary>
        public string LogText
        {
            get { lock (Sync) return _log.ToString(); }
        }

        public virtual void Dispose()
        {
            if (_listener.IsListening)
            {
                _listener.Stop();
            }
            _listener.Close();
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private async Task ListenAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                var ignored = Task.Run(() => ServeAsync(context));
            }
        }

        private async Task ServeAsync(HttpListenerContext context)
        {
            var request = new Request(context.Request);
            Reply reply;
            lock (Sync)
            {
                if (_logEnabled)
                {
                    _log.AppendLine(request.Method + " " + context.Request.Url.PathAndQuery);
                }
            }
            try
            {
                reply = HandleBase(request) ?? await HandleAsync(request) ?? Reply.Error(HttpStatusCode.NotFound, $"{Name} serves no {request.Method} {request.Path}");
            }
            catch (Exception ex)
            {
                reply = Reply.Error(HttpStatusCode.InternalServerError, ex.Message);
            }

            try
            {
                var response = context.Response;
                response.StatusCode = reply.StatusCode;
                foreach (var header in reply.Headers)
                {
                    response.AddHeader(header.Key, header.Value);
                }
                if (reply.Body != null && request.Method != "HEAD")
                {
                    var bytes = Encoding.UTF8.GetBytes(reply.Body);
                    response.ContentType = reply.ContentType;
                    response.ContentLength64 = bytes.Length;
                    await response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                }
                response.Close();
            }
            catch (Exception)
            {
                // the client went away
            }

            if (reply.StopAfter)
            {
                Dispose();
            }
        }

        private Reply HandleBase(Request request)
        {
            switch (request.Method + " " + request.Path)
            {
                case "GET serviceversion":
                    var version = GetType().Assembly.GetName().Version;
                    return Reply.Json(new { Major = version.Major, Minor = version.Minor, Build = version.Build, Revision = version.Revision });
                case "GET ping":
                    return Reply.Json(Name);
                case "DELETE ":
                    return new Reply { StatusCode = (int)HttpStatusCode.Accepted, StopAfter = true };
                case "HEAD log":
                    lock (Sync)
                    {
                        var reply = new Reply();
                        reply.Headers["Log-Enabled"] = _logEnabled ? "true" : "false";
                        reply.Headers["Log-Size"] = Encoding.UTF8.GetByteCount(_log.ToString()).ToString();
                        return reply;
                    }
                case "GET log":
                    return new Reply { Body = LogText, ContentType = "text/plain" };
                case "DELETE log":
                    lock (Sync) _log.Clear();
                    return new Reply();
                case "POST log":
                    bool enable;
                    if (!bool.TryParse(request.Query("enableFlag"), out enable))
                    {
                        return Reply.Error(HttpStatusCode.BadRequest, "enableFlag must be true or false");
                    }
                    lock (Sync) _logEnabled = enable;
                    return new Reply();
            }
            return null;
        }

        /// <summary>
        /// The service's own routes; null when it serves no such route.
        /// </summary>
        protected virtual Task<Reply> HandleAsync(Request request)
        {
            return Task.FromResult<Reply>(null);
        }

        /// <summary>
        /// Calls another service as the real services call each other; null when it can't be
        /// reached.
        /// </summary>
        protected static async Task<JToken> CallAsync(Uri service, HttpMethod method, string path, JToken body = null)
        {
            using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
            {
                var message = new HttpRequestMessage(method, new Uri(service, path));
                if (body != null)
                {
                    message.Content = new StringContent(body.ToString(Formatting.None), Encoding.UTF8, "application/json");
                }
                HttpResponseMessage response;
                try
                {
                    response = await client.SendAsync(message);
                }
                catch (HttpRequestException)
                {
                    return null;
                }
                catch (TaskCanceledException)
                {
                    return null;
                }
                if (!response.IsSuccessStatusCode)
                {
                    return null;
                }
                var text = await response.Content.ReadAsStringAsync();
                return string.IsNullOrEmpty(text) ? JValue.CreateNull() : JToken.Parse(text);
            }
        }

        public class Request
        {
            private readonly HttpListenerRequest _request;

            internal Request(HttpListenerRequest request)
            {
                _request = request;
                Method = request.HttpMethod.ToUpperInvariant();
                var segments = request.Url.AbsolutePath.Trim('/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(Uri.UnescapeDataString).ToArray();
                Segments = segments;
                Path = string.Join("/", segments.Select(s => s.ToLowerInvariant()));
                if (request.HasEntityBody)
                {
                    using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    {
                        var text = reader.ReadToEnd();
                        Body = string.IsNullOrWhiteSpace(text) ? null : JToken.Parse(text);
                    }
                }
            }

            public string Method { get; }

            /// <summary>
            /// The path without slashes at either end, in lower case.
            /// </summary>
            public string Path { get; }

            /// <summary>
            /// The path's parts as sent (case kept, unescaped).
            /// </summary>
            public string[] Segments { get; }

            public JToken Body { get; }

            public string Query(string name)
            {
                return _request.QueryString[name];
            }

            /// <summary>
            /// True when the path is first/x; x is then the second part as sent.
            /// </summary>
            public bool Is(string method, string first, out string rest)
            {
                rest = null;
                if (Method != method || Segments.Length != 2 || !string.Equals(Segments[0], first, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                rest = Segments[1];
                return true;
            }
        }

        public class Reply
        {
            public int StatusCode { get; set; } = 200;

            public string Body { get; set; }

            public string ContentType { get; set; } = "application/json; charset=utf-8";

            public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>();

            public bool StopAfter { get; set; }

            public static Reply Json(object value)
            {
                return new Reply { Body = value is JToken ? ((JToken)value).ToString(Formatting.None) : JsonConvert.SerializeObject(value) };
            }

            /// <summary>
            /// An error with the body an HttpError reads back (its Message key).
            /// </summary>
            public static Reply Error(HttpStatusCode code, string message)
            {
                return Error((int)code, message);
            }

            public static Reply Error(int code, string message)
            {
                var reply = Json(new JObject { ["Message"] = message });
                reply.StatusCode = code;
                return reply;
            }
        }
    }
}
