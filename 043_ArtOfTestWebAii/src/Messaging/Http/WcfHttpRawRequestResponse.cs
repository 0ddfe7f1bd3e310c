/*
 * Holds a status text, an exception and an IWcfHttpRequestResult together, all settable by any
 * caller.
 */
using System;
using ArtOfTest.WebAii.Messaging.Http.Interfaces;

namespace ArtOfTest.WebAii.Messaging.Http
{
    public class WcfHttpRawRequestResponse
    {
        public string StatusText { get; set; }

        public Exception Exception { get; set; }

        public IWcfHttpRequestResult Result { get; set; }
    }
}
