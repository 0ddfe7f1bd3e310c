using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace Telerik.TestStudio.Shared.Tests
{
    /// <summary>
    /// Records the requests a client sends to 127.0.0.1 and answers each with 200 and an empty
    /// JSON array.
    /// </summary>
    public sealed class CaptureServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public CaptureServer()
        {
            Uri = Clients.DeadUri();
            _listener.Prefixes.Add(Uri.ToString());
            _listener.Start();
            Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await _listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    foreach (string key in context.Request.Headers)
                    {
                        headers[key] = context.Request.Headers[key];
                    }
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream))
                    {
                        body = reader.ReadToEnd();
                    }
                    lock (Requests)
                    {
                        Requests.Add(Tuple.Create(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery, headers, body));
                    }
                    var bytes = System.Text.Encoding.UTF8.GetBytes("[]");
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            });
        }

        public Uri Uri { get; }

        public List<Tuple<string, Dictionary<string, string>, string>> Requests { get; } = new List<Tuple<string, Dictionary<string, string>, string>>();

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
