using System;

namespace ArtOfTest.WebAii.Messaging.Http
{
    /// <summary>
    /// One request as the proxy read it from the browser. Handlers of BeforeRequest may change its
    /// header fields and content before it is sent on.
    /// </summary>
    public class HttpRequest : HttpMessage
    {
        private string _httpMethod = string.Empty;
        private string _uri = string.Empty;
        private HttpResponse _response;

        public HttpRequest(byte[] bytes)
            : base(bytes)
        {
        }

        public string HttpMethod
        {
            get { return _httpMethod; }
        }

        /// <summary>
        /// The request target: absolute ("http://host/path") as a browser sends it to a proxy, or
        /// the path after NormalizeNextHopUriForProxy.
        /// </summary>
        public string Uri
        {
            get { return _uri; }
        }

        /// <summary>
        /// The name of the program that sent the request when the proxy knows it; empty when it does not (the
        /// proxy program takes requests from any client of its port and does not tell them apart).
        /// </summary>
        public string OriginatingProgram { get; set; }

        /// <summary>
        /// Set once the server answered, or when the proxy answers itself with an error status.
        /// </summary>
        public HttpResponse Response
        {
            get { return _response; }
            set { _response = value; }
        }

        protected override string StartLine
        {
            get { return _httpMethod + " " + _uri + " " + HttpVersion; }
        }

        /// <summary>
        /// Parses the request line ("GET http://host/ HTTP/1.1"), the header fields and the body.
        /// </summary>
        public void Initialize()
        {
            string[] requestLine = Parse(true, false).Split(' ');
            _httpMethod = requestLine[0];
            if (requestLine.Length > 1)
            {
                _uri = requestLine[1];
            }
            if (requestLine.Length > 2)
            {
                HttpVersion = requestLine[2];
            }
            ReadConnectionOptions();
        }

        /// <summary>
        /// An origin server wants the path only, with the host in the Host field; a next-hop proxy
        /// wants the absolute URI. False when the target is neither an http URI, a path nor the
        /// authority of a CONNECT.
        /// </summary>
        public bool NormalizeNextHopUriForProxy(bool nextHopIsProxy)
        {
            if (_uri.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
            {
                Uri uri;
                if (!System.Uri.TryCreate(_uri, UriKind.Absolute, out uri))
                {
                    return false;
                }
                // The host of an absolute target takes the place of any Host field (RFC 7230 5.4).
                Headers["Host"] = uri.Authority;
                if (!nextHopIsProxy)
                {
                    _uri = uri.PathAndQuery;
                }
                return true;
            }

            if (_uri.StartsWith("/") || _uri == "*")
            {
                if (nextHopIsProxy && _uri != "*")
                {
                    string host = Headers.Get("Host");
                    if (host == null)
                    {
                        return false;
                    }
                    _uri = "http://" + host + _uri;
                }
                return true;
            }

            return string.Equals(_httpMethod, "CONNECT", StringComparison.OrdinalIgnoreCase);
        }
    }
}
