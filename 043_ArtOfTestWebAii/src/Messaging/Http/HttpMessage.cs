using System;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Threading;

namespace ArtOfTest.WebAii.Messaging.Http
{
    /// <summary>
    /// What a request and a response share: the bytes they were read from, the header fields, the
    /// content, and their serialization back to bytes.
    /// </summary>
    public abstract class HttpMessage
    {
        private static int s_lastId = 0;

        private byte[] _bytes;
        private int _id;
        private DateTime _timestamp;
        private string _httpVersion = "HTTP/1.1";
        private NameValueCollection _headers = new NameValueCollection();
        private byte[] _content;
        private bool _hasCloseConnectionOption;

        protected HttpMessage(byte[] bytes)
        {
            _bytes = bytes;
            _id = Interlocked.Increment(ref s_lastId);
            _timestamp = DateTime.Now;
        }

        /// <summary>
        /// Numbers requests and responses in the order they were made, for trace output.
        /// </summary>
        public int ID
        {
            get { return _id; }
        }

        public DateTime Timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }

        public string HttpVersion
        {
            get { return _httpVersion; }
            protected set { _httpVersion = value; }
        }

        /// <summary>
        /// Header fields by name, ignoring case; a name given twice keeps both values.
        /// </summary>
        public NameValueCollection Headers
        {
            get { return _headers; }
        }

        /// <summary>
        /// The entity body (chunked coding removed), or null when the message has none. When it is
        /// set, the message is sent with a Content-Length of its size.
        /// </summary>
        public byte[] Content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// True when the message asks to close the connection after it ("Connection: close", or
        /// HTTP/1.0 without keep-alive). Read by Initialize, so it survives CleanUpConnectionOptions.
        /// </summary>
        public bool HasCloseConnectionOption
        {
            get { return _hasCloseConnectionOption; }
            protected set { _hasCloseConnectionOption = value; }
        }

        protected abstract string StartLine { get; }

        /// <summary>
        /// Reads the header fields and returns the start line; readToEnd takes every byte after
        /// the headers as content when neither chunked coding nor Content-Length frames the body.
        /// </summary>
        protected string Parse(bool hasBody, bool readToEnd)
        {
            _headers.Clear();
            int headerEnd = HttpParser.FindHeaderEnd(_bytes, 0, _bytes.Length);
            if (headerEnd < 0)
            {
                headerEnd = _bytes.Length;
            }
            string startLine = HttpParser.ReadHead(_bytes, 0, headerEnd, _headers);

            _content = null;
            if (hasBody)
            {
                if (HttpParser.IsChunked(_headers))
                {
                    _content = HttpParser.Dechunk(_bytes, headerEnd, _bytes.Length);
                }
                else if (_headers.Get("Content-Length") != null || (readToEnd && _bytes.Length > headerEnd))
                {
                    _content = new byte[_bytes.Length - headerEnd];
                    Array.Copy(_bytes, headerEnd, _content, 0, _content.Length);
                }
            }
            return startLine;
        }

        protected void ReadConnectionOptions()
        {
            string options = (_headers.Get("Connection") ?? string.Empty) + "," + (_headers.Get("Proxy-Connection") ?? string.Empty);
            bool close = HasToken(options, "close");
            bool keepAlive = HasToken(options, "keep-alive");
            _hasCloseConnectionOption = close || (_httpVersion == "HTTP/1.0" && !keepAlive);
        }

        private static bool HasToken(string list, string token)
        {
            foreach (string item in list.Split(','))
            {
                if (item.Trim().Equals(token, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the hop-by-hop fields (Connection, the fields it names, Proxy-Connection and
        /// Keep-Alive), which apply only to one connection and must not be forwarded.
        /// </summary>
        public void CleanUpConnectionOptions()
        {
            string connection = _headers.Get("Connection");
            if (connection != null)
            {
                foreach (string name in connection.Split(','))
                {
                    if (name.Trim().Length > 0)
                    {
                        _headers.Remove(name.Trim());
                    }
                }
            }
            _headers.Remove("Connection");
            _headers.Remove("Proxy-Connection");
            _headers.Remove("Keep-Alive");
        }

        private string Head
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(StartLine).Append("\r\n");
                foreach (string name in _headers.AllKeys)
                {
                    if (_content != null
                        && (name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase)
                            || name.Equals("Transfer-Encoding", StringComparison.OrdinalIgnoreCase)))
                    {
                        continue;
                    }
                    foreach (string value in _headers.GetValues(name))
                    {
                        sb.Append(name).Append(": ").Append(value).Append("\r\n");
                    }
                }
                if (_content != null)
                {
                    sb.Append("Content-Length: ").Append(_content.Length).Append("\r\n");
                }
                return sb.Append("\r\n").ToString();
            }
        }

        public byte[] ToByteArray()
        {
            MemoryStream ms = new MemoryStream();
            byte[] head = HttpParser.HeaderEncoding.GetBytes(Head);
            ms.Write(head, 0, head.Length);
            if (_content != null)
            {
                ms.Write(_content, 0, _content.Length);
            }
            return ms.ToArray();
        }

        /// <summary>
        /// The start line and header fields; with includeContent, also the content as UTF-8 text.
        /// </summary>
        public string ToString(bool includeContent)
        {
            string text = Head;
            if (includeContent && _content != null)
            {
                text += Encoding.UTF8.GetString(_content);
            }
            return text;
        }

        public override string ToString()
        {
            return ToString(false);
        }
    }
}
