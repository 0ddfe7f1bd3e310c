namespace ArtOfTest.WebAii.Messaging.Http
{
    /// <summary>
    /// A listener that the HTTP proxy manager calls with each request before the proxy sends it on.
    /// </summary>
    public class RequestListenerInfo
    {
        private readonly HttpRequestHandler _handler;

        public RequestListenerInfo(HttpRequestHandler handler)
        {
            _handler = handler;
        }

        public HttpRequestHandler Handler
        {
            get { return _handler; }
        }
    }

    /// <summary>
    /// A listener that the HTTP proxy manager calls with each response before the proxy hands it
    /// to the browser.
    /// </summary>
    public class ResponseListenerInfo
    {
        private readonly HttpResponseHandler _handler;

        public ResponseListenerInfo(HttpResponseHandler handler)
        {
            _handler = handler;
        }

        public HttpResponseHandler Handler
        {
            get { return _handler; }
        }
    }
}
