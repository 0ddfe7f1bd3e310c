using System;

namespace ArtOfTest.WebAii.Messaging.Http
{
    /// <summary>
    /// Carries the request itself, so a handler of BeforeRequest can change it before it is sent.
    /// </summary>
    public class HttpRequestEventArgs : EventArgs
    {
        private HttpRequest _request;

        public HttpRequestEventArgs(HttpRequest request)
        {
            _request = request;
        }

        public HttpRequest Request
        {
            get { return _request; }
        }
    }
}
