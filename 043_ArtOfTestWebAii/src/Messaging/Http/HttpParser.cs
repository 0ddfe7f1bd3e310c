using System;
using System.Collections.Specialized;
using System.Text;

namespace ArtOfTest.WebAii.Messaging.Http
{
    /// <summary>
    /// Finds where an HTTP/1.1 message ends in a buffer of received bytes (RFC 7230 section 3.3.3),
    /// so the proxy knows when a whole request or response has arrived.
    /// </summary>
    public static class HttpParser
    {
        /// <summary>
        /// Start line and header fields are ISO-8859-1 text.
        /// </summary>
        internal static readonly Encoding HeaderEncoding = Encoding.GetEncoding(28591);

        /// <summary>
        /// A request ends after its headers unless Content-Length or chunked transfer coding gives it
        /// a body. When the client has closed (connectionClosed), whatever arrived counts as the request.
        /// </summary>
        public static bool ContainsCompleteRequest(byte[] bytes, int offset, int count, bool connectionClosed, out int length)
        {
            length = 0;
            int headerEnd = FindHeaderEnd(bytes, offset, count);
            if (headerEnd < 0)
            {
                return false;
            }

            NameValueCollection headers = new NameValueCollection();
            ReadHead(bytes, offset, headerEnd, headers);
            int bodyLength = FramedBodyLength(bytes, headerEnd, offset + count, headers);
            if (bodyLength == -2)
            {
                bodyLength = 0;
            }
            if (bodyLength < 0)
            {
                if (!connectionClosed)
                {
                    return false;
                }
                bodyLength = offset + count - headerEnd;
            }
            length = headerEnd - offset + bodyLength;
            return true;
        }

        /// <summary>
        /// A response to HEAD and a 1xx, 204 or 304 response end after their headers. Otherwise the
        /// body is framed by chunked coding or Content-Length, or else runs until the server closes
        /// (isLastResponse).
        /// </summary>
        public static bool ContainsCompleteResponse(byte[] bytes, int offset, int count, string requestMethod, bool isLastResponse, out int length)
        {
            length = 0;
            int headerEnd = FindHeaderEnd(bytes, offset, count);
            if (headerEnd < 0)
            {
                return false;
            }

            NameValueCollection headers = new NameValueCollection();
            string statusLine = ReadHead(bytes, offset, headerEnd, headers);
            if (!HasBody(statusLine, requestMethod))
            {
                length = headerEnd - offset;
                return true;
            }

            int bodyLength = FramedBodyLength(bytes, headerEnd, offset + count, headers);
            if (bodyLength == -2 && isLastResponse)
            {
                bodyLength = offset + count - headerEnd;
            }
            if (bodyLength < 0)
            {
                return false;
            }
            length = headerEnd - offset + bodyLength;
            return true;
        }

        /// <summary>
        /// Status 1xx, 204 and 304, and any answer to HEAD, carry no body.
        /// </summary>
        internal static bool HasBody(string statusLine, string requestMethod)
        {
            if (string.Equals(requestMethod, "HEAD", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            string[] parts = statusLine.Split(new char[] { ' ' }, 3);
            int status;
            if (parts.Length > 1 && Int32.TryParse(parts[1], out status))
            {
                return !(status / 100 == 1 || status == 204 || status == 304);
            }
            return true;
        }

        /// <summary>
        /// Index just past the blank line that ends the headers, or -1.
        /// </summary>
        internal static int FindHeaderEnd(byte[] bytes, int offset, int count)
        {
            for (int i = offset; i + 3 < offset + count; i++)
            {
                if (bytes[i] == '\r' && bytes[i + 1] == '\n' && bytes[i + 2] == '\r' && bytes[i + 3] == '\n')
                {
                    return i + 4;
                }
            }
            return -1;
        }

        /// <summary>
        /// Adds the header fields to headers and returns the start line.
        /// </summary>
        internal static string ReadHead(byte[] bytes, int offset, int headerEnd, NameValueCollection headers)
        {
            string[] lines = HeaderEncoding.GetString(bytes, offset, headerEnd - offset)
                .Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 1; i < lines.Length; i++)
            {
                int colon = lines[i].IndexOf(':');
                if (colon > 0)
                {
                    headers.Add(lines[i].Substring(0, colon).Trim(), lines[i].Substring(colon + 1).Trim());
                }
            }
            return lines.Length > 0 ? lines[0] : string.Empty;
        }

        internal static bool IsChunked(NameValueCollection headers)
        {
            string coding = headers.Get("Transfer-Encoding");
            return coding != null && coding.IndexOf("chunked", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Bytes of body on the wire after bodyStart: -1 while incomplete, -2 when neither
        /// chunked coding nor Content-Length frames it.
        /// </summary>
        internal static int FramedBodyLength(byte[] bytes, int bodyStart, int end, NameValueCollection headers)
        {
            if (IsChunked(headers))
            {
                return ChunkedLength(bytes, bodyStart, end);
            }
            string contentLength = headers.Get("Content-Length");
            if (contentLength == null)
            {
                return -2;
            }
            int n = Int32.Parse(contentLength.Trim());
            return (end - bodyStart >= n) ? n : -1;
        }

        /// <summary>
        /// Length of a complete chunked body (chunks, last chunk and trailer), or -1.
        /// </summary>
        internal static int ChunkedLength(byte[] bytes, int start, int end)
        {
            int pos = start;
            while (true)
            {
                int lineEnd = FindLineEnd(bytes, pos, end);
                if (lineEnd < 0)
                {
                    return -1;
                }
                int size = ChunkSize(bytes, pos, lineEnd);
                pos = lineEnd + 2;
                if (size == 0)
                {
                    // Trailer fields, then an empty line.
                    while (true)
                    {
                        lineEnd = FindLineEnd(bytes, pos, end);
                        if (lineEnd < 0)
                        {
                            return -1;
                        }
                        bool empty = lineEnd == pos;
                        pos = lineEnd + 2;
                        if (empty)
                        {
                            return pos - start;
                        }
                    }
                }
                pos += size + 2;
                if (pos > end)
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// The data of a complete chunked body, without the chunk framing.
        /// </summary>
        internal static byte[] Dechunk(byte[] bytes, int start, int end)
        {
            System.IO.MemoryStream content = new System.IO.MemoryStream();
            int pos = start;
            while (pos < end)
            {
                int lineEnd = FindLineEnd(bytes, pos, end);
                if (lineEnd < 0)
                {
                    break;
                }
                int size = ChunkSize(bytes, pos, lineEnd);
                pos = lineEnd + 2;
                if (size == 0)
                {
                    break;
                }
                content.Write(bytes, pos, Math.Min(size, end - pos));
                pos += size + 2;
            }
            return content.ToArray();
        }

        private static int FindLineEnd(byte[] bytes, int pos, int end)
        {
            for (int i = pos; i + 1 < end; i++)
            {
                if (bytes[i] == '\r' && bytes[i + 1] == '\n')
                {
                    return i;
                }
            }
            return -1;
        }

        private static int ChunkSize(byte[] bytes, int pos, int lineEnd)
        {
            string line = HeaderEncoding.GetString(bytes, pos, lineEnd - pos);
            int semicolon = line.IndexOf(';');
            if (semicolon >= 0)
            {
                line = line.Substring(0, semicolon);
            }
            return Int32.Parse(line.Trim(), System.Globalization.NumberStyles.HexNumber);
        }
    }
}
