// Stands in for the S3 object store (the service behind the AWS SDK's AmazonS3Client): keeps
// objects in memory and answers, path-style on 127.0.0.1, the calls the SDK makes for PUT, GET and
// DELETE of an object and for ListObjectsV2, with S3's XML error for a missing object.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace S3Store
{
    public sealed class S3Server : IDisposable
    {
        private static readonly XNamespace S3 = "http://s3.amazonaws.com/doc/2006-03-01/";

        private readonly HttpListener listener = new HttpListener();
        private readonly SortedDictionary<string, StoredObject> objects = new SortedDictionary<string, StoredObject>(StringComparer.Ordinal);
        private readonly Thread worker;

        /// <summary>
        /// Listens on http://127.0.0.1:port/; port 0 takes a free port.
        /// </summary>
        public S3Server(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }

            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            worker = new Thread(Serve) { IsBackground = true, Name = "S3Store" };
            worker.Start();
        }

        /// <summary>
        /// The service URL to give the S3 client.
        /// </summary>
        public string Url { get; }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                try
                {
                    Handle(context);
                }
                catch (Exception ex)
                {
                    SendError(context.Response, 500, "InternalError", ex.Message, null);
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            var raw = request.RawUrl;
            var queryStart = raw.IndexOf('?');
            var path = queryStart < 0 ? raw : raw.Substring(0, queryStart);
            var query = ParseQuery(queryStart < 0 ? string.Empty : raw.Substring(queryStart + 1));

            // Path-style addressing: /bucket/key, the key may hold slashes.
            var trimmed = path.TrimStart('/');
            var slash = trimmed.IndexOf('/');
            var bucket = Uri.UnescapeDataString(slash < 0 ? trimmed : trimmed.Substring(0, slash));
            var key = slash < 0 ? string.Empty : Uri.UnescapeDataString(trimmed.Substring(slash + 1));

            if (bucket.Length == 0)
            {
                SendError(response, 400, "InvalidRequest", "Only path-style requests naming a bucket are served.", null);
                return;
            }

            if (key.Length == 0)
            {
                if (request.HttpMethod == "GET" && query.ContainsKey("list-type") && query["list-type"] == "2")
                    ListObjectsV2(response, bucket, query);
                else
                    SendError(response, 501, "NotImplemented", "Only ListObjectsV2 is served on a bucket.", null);
                return;
            }

            var id = bucket + "/" + key;
            switch (request.HttpMethod)
            {
                case "PUT":
                    var body = ReadBody(request);
                    var stored = new StoredObject(body, request.ContentType ?? "binary/octet-stream");
                    lock (objects)
                        objects[id] = stored;
                    response.AddHeader("ETag", stored.ETag);
                    response.StatusCode = 200;
                    response.Close();
                    break;
                case "GET":
                case "HEAD":
                    StoredObject found;
                    lock (objects)
                        objects.TryGetValue(id, out found);
                    if (found == null)
                    {
                        SendError(response, 404, "NoSuchKey", "The specified key does not exist.", key);
                        return;
                    }

                    response.StatusCode = 200;
                    response.ContentType = found.ContentType;
                    response.AddHeader("ETag", found.ETag);
                    response.AddHeader("Last-Modified", found.LastModified.ToString("R"));
                    response.ContentLength64 = found.Data.Length;
                    if (request.HttpMethod == "GET")
                        response.OutputStream.Write(found.Data, 0, found.Data.Length);
                    response.Close();
                    break;
                case "DELETE":
                    // Deleting a key that is not there succeeds too, as on S3.
                    lock (objects)
                        objects.Remove(id);
                    response.StatusCode = 204;
                    response.Close();
                    break;
                default:
                    SendError(response, 405, "MethodNotAllowed", "The specified method is not allowed against this resource.", key);
                    break;
            }
        }

        private void ListObjectsV2(HttpListenerResponse response, string bucket, IDictionary<string, string> query)
        {
            string prefix, startAfter, token, maxKeysText, encoding;
            query.TryGetValue("prefix", out prefix);
            query.TryGetValue("start-after", out startAfter);
            query.TryGetValue("continuation-token", out token);
            query.TryGetValue("encoding-type", out encoding);
            var maxKeys = query.TryGetValue("max-keys", out maxKeysText) ? Math.Min(1000, int.Parse(maxKeysText)) : 1000;
            prefix = prefix ?? string.Empty;
            var after = token ?? startAfter;

            List<KeyValuePair<string, StoredObject>> matching;
            lock (objects)
            {
                matching = objects
                    .Where(o => o.Key.StartsWith(bucket + "/", StringComparison.Ordinal))
                    .Select(o => new KeyValuePair<string, StoredObject>(o.Key.Substring(bucket.Length + 1), o.Value))
                    .Where(o => o.Key.StartsWith(prefix, StringComparison.Ordinal))
                    .Where(o => after == null || string.CompareOrdinal(o.Key, after) > 0)
                    .ToList();
            }

            var page = matching.Take(maxKeys).ToList();
            var truncated = matching.Count > page.Count;
            Func<string, string> encode = s => encoding == "url" ? Uri.EscapeDataString(s) : s;

            var result = new XElement(S3 + "ListBucketResult",
                new XElement(S3 + "Name", bucket),
                new XElement(S3 + "Prefix", encode(prefix)),
                startAfter != null ? new XElement(S3 + "StartAfter", encode(startAfter)) : null,
                token != null ? new XElement(S3 + "ContinuationToken", token) : null,
                truncated ? new XElement(S3 + "NextContinuationToken", page[page.Count - 1].Key) : null,
                new XElement(S3 + "KeyCount", page.Count),
                new XElement(S3 + "MaxKeys", maxKeys),
                encoding != null ? new XElement(S3 + "EncodingType", encoding) : null,
                new XElement(S3 + "IsTruncated", truncated ? "true" : "false"),
                page.Select(o => new XElement(S3 + "Contents",
                    new XElement(S3 + "Key", encode(o.Key)),
                    new XElement(S3 + "LastModified", o.Value.LastModified.ToString("yyyy-MM-ddTHH:mm:ss.fffZ")),
                    new XElement(S3 + "ETag", o.Value.ETag),
                    new XElement(S3 + "Size", o.Value.Data.Length),
                    new XElement(S3 + "StorageClass", "STANDARD"))));

            SendXml(response, 200, result);
        }

        /// <summary>
        /// The SDK may send the body aws-chunked ("size;ext\r\ndata\r\n ... 0\r\ntrailers\r\n\r\n");
        /// only the data of the chunks is kept.
        /// </summary>
        private static byte[] ReadBody(HttpListenerRequest request)
        {
            var buffer = new MemoryStream();
            request.InputStream.CopyTo(buffer);
            var body = buffer.ToArray();

            var encoding = request.Headers["Content-Encoding"] ?? string.Empty;
            var sha = request.Headers["x-amz-content-sha256"] ?? string.Empty;
            if (encoding.IndexOf("aws-chunked", StringComparison.OrdinalIgnoreCase) < 0 && !sha.StartsWith("STREAMING-", StringComparison.Ordinal))
                return body;

            var data = new MemoryStream();
            var position = 0;
            while (position < body.Length)
            {
                var lineEnd = IndexOfCrLf(body, position);
                var header = Encoding.ASCII.GetString(body, position, lineEnd - position);
                var size = Convert.ToInt32(header.Split(';')[0].Trim(), 16);
                position = lineEnd + 2;
                if (size == 0)
                    break;
                data.Write(body, position, size);
                position += size + 2;
            }

            return data.ToArray();
        }

        private static int IndexOfCrLf(byte[] data, int start)
        {
            for (var i = start; i + 1 < data.Length; i++)
            {
                if (data[i] == '\r' && data[i + 1] == '\n')
                    return i;
            }

            throw new InvalidDataException("Malformed aws-chunked body.");
        }

        private static IDictionary<string, string> ParseQuery(string query)
        {
            var result = new Dictionary<string, string>();
            foreach (var part in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var eq = part.IndexOf('=');
                var name = Uri.UnescapeDataString(eq < 0 ? part : part.Substring(0, eq));
                result[name] = eq < 0 ? string.Empty : Uri.UnescapeDataString(part.Substring(eq + 1).Replace('+', ' '));
            }

            return result;
        }

        private static void SendError(HttpListenerResponse response, int status, string code, string message, string key)
        {
            var error = new XElement("Error",
                new XElement("Code", code),
                new XElement("Message", message),
                key != null ? new XElement("Key", key) : null,
                new XElement("RequestId", Guid.NewGuid().ToString("N")));
            SendXml(response, status, error);
        }

        private static void SendXml(HttpListenerResponse response, int status, XElement element)
        {
            var bytes = Encoding.UTF8.GetBytes(new XDeclaration("1.0", "UTF-8", null) + element.ToString(SaveOptions.DisableFormatting));
            response.StatusCode = status;
            response.ContentType = "application/xml";
            response.AddHeader("x-amz-request-id", Guid.NewGuid().ToString("N"));
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private sealed class StoredObject
        {
            public StoredObject(byte[] data, string contentType)
            {
                Data = data;
                ContentType = contentType;
                LastModified = DateTime.UtcNow;
                using (var md5 = MD5.Create())
                    ETag = "\"" + string.Concat(md5.ComputeHash(data).Select(b => b.ToString("x2"))) + "\"";
            }

            public byte[] Data { get; }

            public string ContentType { get; }

            public DateTime LastModified { get; }

            public string ETag { get; }
        }
    }
}
