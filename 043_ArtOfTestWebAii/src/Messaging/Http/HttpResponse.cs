using System;

namespace ArtOfTest.WebAii.Messaging.Http
{
    /// <summary>
    /// One response, read from the server or made by the proxy for an error status, paired with the
    /// request it answers. Handlers of BeforeResponse may change it before it goes back.
    /// </summary>
    public class HttpResponse : HttpMessage
    {
        private HttpRequest _request;
        private int _statusCode;
        private string _statusDescription = string.Empty;

        public HttpResponse(byte[] bytes, HttpRequest request)
            : base(bytes)
        {
            _request = request;
        }

        /// <summary>
        /// A response the proxy makes itself (400, 404, 417, 501, 504), with an empty body.
        /// </summary>
        public HttpResponse(int statusCode, HttpRequest request)
            : base(null)
        {
            _request = request;
            _statusCode = statusCode;
            _statusDescription = System.Web.HttpWorkerRequest.GetStatusDescription(statusCode);
            Content = new byte[0];
        }

        public HttpRequest Request
        {
            get { return _request; }
        }

        public int StatusCode
        {
            get { return _statusCode; }
        }

        protected override string StartLine
        {
            get { return HttpVersion + " " + _statusCode + " " + _statusDescription; }
        }

        /// <summary>
        /// Parses the status line, the header fields and the body. isLastResponse says the server
        /// closed the connection after it: a body without length runs to the end, and the server
        /// connection is not used again.
        /// </summary>
        public void Initialize(bool isLastResponse)
        {
            string statusLine = Parse(true, isLastResponse);
            string[] parts = statusLine.Split(new char[] { ' ' }, 3);
            HttpVersion = parts[0];
            if (parts.Length > 1)
            {
                Int32.TryParse(parts[1], out _statusCode);
            }
            if (parts.Length > 2)
            {
                _statusDescription = parts[2];
            }
            if (!HttpParser.HasBody(statusLine, _request != null ? _request.HttpMethod : null))
            {
                Content = null;
            }
            ReadConnectionOptions();
            if (isLastResponse)
            {
                HasCloseConnectionOption = true;
            }
        }
    }
}
