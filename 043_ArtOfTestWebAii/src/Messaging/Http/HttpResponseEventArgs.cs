using System;

namespace ArtOfTest.WebAii.Messaging.Http
{
    /// <summary>
    /// Carries the response itself, so a handler of BeforeResponse can change it before it goes back
    /// to the browser.
    /// </summary>
    public class HttpResponseEventArgs : EventArgs
    {
        private HttpResponse _response;

        public HttpResponseEventArgs(HttpResponse response)
        {
            _response = response;
        }

        public HttpResponse Response
        {
            get { return _response; }
        }
    }
}
