/*
 * Runs an HTTP proxy on one address and port by owning an HttpListener, and republishes that
 * listener's four request and response events as its own, with this proxy as sender. Start builds
 * the listener, wires its events to the On* forwarders and starts it. Stop disposes it, and
 * Restart does both in that order; the listener also calls Restart after a failed accept.
 * SetNextHopProxy picks the http entry from a settings string and hands that host and port to the
 * listener unless they name this proxy itself. The static VerboseTracing switch is shared by every
 * instance and also gates tracing in ServerConnection.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Net;
using ArtOfTest.WebAii.Messaging.Http;

namespace ArtOfTest.WebAii.HttpProxy
{
    /// <summary>
    /// Events pass from each client connection to the HttpListener and then to this class, so
    /// subscribers here see the proxy, not the client, as sender.
    /// </summary>
    class AOTHttpProxy
    {
        /// <summary>
        /// IPAddress.Any when built with the port-only constructor; DifferentProxy compares
        /// resolved next-hop addresses against it.
        /// </summary>
        private IPAddress _listenAddress;
        private Int32 _listenPort;
        /// <summary>
        /// Null until the first Start; each Start after a Stop replaces it with a new listener.
        /// </summary>
        private HttpListener _listener = null;
        /// <summary>
        /// True from a successful Start until Stop; guards Start against building a second
        /// listener.
        /// </summary>
        private bool _running;

        /// <summary>
        /// Static, so one switch controls tracing for all proxies and for ServerConnection, which
        /// reads VerboseTracing.
        /// </summary>
        private static bool s_verboseTracing = false;
        public static bool VerboseTracing
        {
            get { return s_verboseTracing; }
            set { s_verboseTracing = value; }
        }

        #region CTORs

        public AOTHttpProxy(int port)
            : this(IPAddress.Any, port)
        {
        }

        public AOTHttpProxy( System.Net.IPAddress address, int port )
        {
            _listenAddress = address;
            _listenPort = port;
        }

        #endregion

        /// <summary>
        /// Failures anywhere in startup are printed to the console and not rethrown, so this method
        /// gives the caller no sign of a failed start.
        /// </summary>
        public void Start()
        {
            try
            {
                System.Diagnostics.Trace.WriteLineIf( VerboseTracing, "Starting proxy");

                // A second Start while running only traces and returns.
                if( _running )
                {
                    System.Diagnostics.Trace.WriteLineIf( VerboseTracing, "Proxy already running" );
                    return;
                }

                // The proxy passes itself to the listener, which calls Restart on it when an
                // accept fails.
                _listener = new HttpListener( _listenAddress, _listenPort, this );
                // Handlers are attached before Start, so events raised by the first connections
                // already reach the forwarders.
                _listener.BeforeRequest += new HttpRequestHandler(OnBeforeRequest);
                _listener.AfterRequest += new HttpRequestHandler(OnAfterRequest);
                _listener.BeforeResponse += new HttpResponseHandler(OnBeforeResponse);
                _listener.AfterResponse += new HttpResponseHandler(OnAfterResponse);


                // Start the listener
                _listener.Start();
                // Set only after the listener has started. If the constructor or Start throws, the
                // flag stays false and a later Start call tries again.
                _running = true;

                System.Diagnostics.Trace.WriteLineIf( VerboseTracing, "Proxy started" );
            }
            catch( Exception exc )
            {
                Console.WriteLine( string.Format(
                    "Exception caught in AOTHttpProxy.Start:\n{0}", exc.ToString() ) );
            }
        }

        /// <summary>
        /// Exceptions from disposing are printed and not rethrown.
        /// </summary>
        public void Stop()
        {
            // Dispose all sessions
            try
            {
                System.Diagnostics.Trace.WriteLineIf( VerboseTracing, "Stopping proxy" );
                _listener.Dispose();
                _running = false;
                System.Diagnostics.Trace.WriteLineIf( VerboseTracing, "Proxy stopped" );
            }
            catch( Exception exc )
            {
                Console.WriteLine( string.Format(
                    "Caught exception in AOTHttpProxy.Stop:\n{0}", exc.ToString() ) );
            }
        }

        /// <summary>
        /// Stop must come first, because Start returns early while _running is still true.
        /// </summary>
        public void Restart()
        {
            Stop();
            Start();
        }

        /// <summary>
        /// Example: "http=proxyhost:8080;https=proxyhost:8443" splits into two entries; "https=..."
        /// does not start with "http=", so the first is chosen, giving host proxyhost and port
        /// 8080.
        /// </summary>
        public void SetNextHopProxy( IEProxySettings nextHopSettings )
        {
            // If auto-proxy detection is not enabled, return
            if ((nextHopSettings.Flags & 2) == 0)
            {
                return;
            }

            //ProxyServerString (and SocksServerString) can be:
            //http=172.27.103.1:8080, https=172.27.103.1:8080, ftp=172.27.103.1:8080;socks=172.27.103.1:8080
            //http=172.27.103.1:8080;https=172.27.103.1:8080;ftp=172.27.103.1:8080;socks. Other cases are also possible.

            // Parse out next hop - right now we'll just look for http, since that's all we support
            string[] serverComponents = nextHopSettings.ProxyServerString.Split( new string[]{",", ";"},
                StringSplitOptions.RemoveEmptyEntries);

            // Stays null if no entry starts with "http=" (ignoring case and leading spaces); the
            // method then returns and the listener is left unchanged.
            string httpServer = null;
            foreach( string component in serverComponents )
            {
                if( component.TrimStart().StartsWith( "http=", StringComparison.OrdinalIgnoreCase ) )
                {
                    httpServer = component.Trim();
                    break;
                }
            }

            if( httpServer == null )
            {
                return;
            }

            //Must be in the format: http=1.1.1.1:8080
            string[] serverComps = httpServer.Split( new char[]{'=',':'} );
            // "http=proxyhost:8080" split on '=' and ':' gives ["http", "proxyhost", "8080"]. An
            // entry without a port leaves too few parts and the indexing throws, and a non-numeric
            // port makes Int32.Parse throw; neither is caught here.
            string hostName = serverComps[1];
            Int32 port = Int32.Parse( serverComps[2] );

            // Only accept the nextHop if it is different than the current proxy server
            if( DifferentProxy( hostName, port ) )
            {
                // The listener applies this to its existing clients and to later connections.
                _listener.SetNextHopProxy( hostName, port );
            }
        }

        /// <summary>
        /// Returns true when host:port is not this proxy. A differing port decides it without a DNS
        /// lookup; with equal ports, any resolved address equal to _listenAddress counts as this
        /// proxy. Example: listening on 8888, a next hop on 8080 returns true at once. A failed
        /// lookup throws out of SetNextHopProxy.
        /// </summary>
        private bool DifferentProxy( string host, Int32 port )
        {
            if( port != _listenPort )
            {
                return true;
            }

            IPAddress[] addrs = Dns.GetHostAddresses( host );
            foreach( IPAddress addr in addrs )
            {
                if( addr.Equals( _listenAddress ) )
                {
                    return false;
                }
            }
            return true;
        }

        #region Serialized responses

        /// <summary>
        /// Static handlers that match the request and response event signatures, for callers that
        /// want each message printed; PrintRequest adds a blank line after each request.
        /// </summary>
        public static void PrintRequest( object sender, HttpRequestEventArgs args )
        {
            Console.WriteLine( args.Request.ToString( true ) );
            Console.WriteLine();
        }

        public static void PrintResponse( object sender, HttpResponseEventArgs args )
        {
            Console.WriteLine( args.Response.ToString( true ) );
        }

        #endregion

        #region events

        #region private HttpRequestHandler BeforeRequestImpl

        /// <summary>
        /// Backing delegate for BeforeRequest; null when nobody is subscribed.
        /// </summary>
        private HttpRequestHandler _beforeRequest;

        internal event HttpRequestHandler BeforeRequest
        {
            // Lock-free add: combine with a snapshot and publish the result only if the field
            // still holds that snapshot. If another thread changed it, CompareExchange returns the
            // newer value and the loop retries from it. Every accessor below uses the same
            // pattern.
            add
            {
                HttpRequestHandler handler = _beforeRequest;
                HttpRequestHandler oldhandler;
                do
                {
                    oldhandler = handler;
                    HttpRequestHandler newhandler =
                        (HttpRequestHandler)Delegate.Combine(oldhandler, value);
                    handler =
                        System.Threading.Interlocked.CompareExchange
                            (ref _beforeRequest, newhandler, oldhandler);
                }
                while (handler != oldhandler);
            }
            // Removing a handler that was never added leaves the list unchanged, and the loop
            // exits after one pass.
            remove
            {
                HttpRequestHandler handler = _beforeRequest;
                HttpRequestHandler oldhandler;
                do
                {
                    oldhandler = handler;
                    HttpRequestHandler newhandler =
                        (HttpRequestHandler)Delegate.Remove(oldhandler, value);
                    handler =
                        System.Threading.Interlocked.CompareExchange
                            (ref _beforeRequest, newhandler, oldhandler);
                }
                while (handler != oldhandler);
            }
        }

        #endregion

        #region private HttpRequestHandler AfterRequestImpl

        /// <summary>
        /// Backing delegates for the other three events follow the same rules as _beforeRequest.
        /// </summary>
        private HttpRequestHandler _afterRequest;

        internal event HttpRequestHandler AfterRequest
        {
            add
            {
                HttpRequestHandler handler = _afterRequest;
                HttpRequestHandler oldhandler;
                do
                {
                    oldhandler = handler;
                    HttpRequestHandler newhandler =
                        (HttpRequestHandler)Delegate.Combine(oldhandler, value);
                    handler =
                        System.Threading.Interlocked.CompareExchange
                            (ref _afterRequest, newhandler, oldhandler);
                }
                while (handler != oldhandler);
            }
            remove
            {
                HttpRequestHandler handler = _afterRequest;
                HttpRequestHandler oldhandler;
                do
                {
                    oldhandler = handler;
                    HttpRequestHandler newhandler =
                        (HttpRequestHandler)Delegate.Remove(oldhandler, value);
                    handler =
                        System.Threading.Interlocked.CompareExchange
                            (ref _afterRequest, newhandler, oldhandler);
                }
                while (handler != oldhandler);
            }
        }

        #endregion

        #region private HttpResponseHandler BeforeResponseImpl

        private HttpResponseHandler _beforeResponse;

        internal event HttpResponseHandler BeforeResponse
        {
            add
            {
                HttpResponseHandler handler = _beforeResponse;
                HttpResponseHandler oldhandler;
                do
                {
                    oldhandler = handler;
                    HttpResponseHandler newhandler =
                        (HttpResponseHandler)Delegate.Combine(oldhandler, value);
                    handler =
                        System.Threading.Interlocked.CompareExchange
                            (ref _beforeResponse, newhandler, oldhandler);
                }
                while (handler != oldhandler);
            }
            remove
            {
                HttpResponseHandler handler = _beforeResponse;
                HttpResponseHandler oldhandler;
                do
                {
                    oldhandler = handler;
                    HttpResponseHandler newhandler =
                        (HttpResponseHandler)Delegate.Remove(oldhandler, value);
                    handler =
                        System.Threading.Interlocked.CompareExchange
                            (ref _beforeResponse, newhandler, oldhandler);
                }
                while (handler != oldhandler);
            }
        }

        #endregion

        #region private HttpResponseHandler AfterResponseImpl

        private HttpResponseHandler _afterResponse;

        internal event HttpResponseHandler AfterResponse
        {
            add
            {
                HttpResponseHandler handler = _afterResponse;
                HttpResponseHandler oldhandler;
                do
                {
                    oldhandler = handler;
                    HttpResponseHandler newhandler =
                        (HttpResponseHandler)Delegate.Combine(oldhandler, value);
                    handler =
                        System.Threading.Interlocked.CompareExchange
                            (ref _afterResponse, newhandler, oldhandler);
                }
                while (handler != oldhandler);
            }
            remove
            {
                HttpResponseHandler handler = _afterResponse;
                HttpResponseHandler oldhandler;
                do
                {
                    oldhandler = handler;
                    HttpResponseHandler newhandler =
                        (HttpResponseHandler)Delegate.Remove(oldhandler, value);
                    handler =
                        System.Threading.Interlocked.CompareExchange
                            (ref _afterResponse, newhandler, oldhandler);
                }
                while (handler != oldhandler);
            }
        }

        #endregion

        /// <summary>
        /// Forwarders that Start attaches to the listener; each re-raises the event with this proxy
        /// as sender and drops the original sender.
        /// </summary>
        protected void OnBeforeRequest(object sender, HttpRequestEventArgs args)
        {
            if (_beforeRequest != null)
            {
                _beforeRequest(this, args);
            }
        }
        protected void OnAfterRequest(object sender, HttpRequestEventArgs args)
        {
            if (_afterRequest != null)
            {
                _afterRequest(this, args);
            }
        }
        protected void OnBeforeResponse(object sender, HttpResponseEventArgs args)
        {
            if (_beforeResponse != null)
            {
                _beforeResponse(this, args);
            }
        }
        protected void OnAfterResponse(object sender, HttpResponseEventArgs args)
        {
            if (_afterResponse != null)
            {
                _afterResponse(this, args);
            }
        }


        /// <summary>
        /// Returns true for a null string, so ResponseEntityOfType rejects any null entry among its
        /// types.
        /// </summary>
        static Predicate<string> s_isNotNull = delegate(string s)
        {
            return s == null;
        };

        /// <summary>
        /// The types are checked once, when the filter is built, so a null entry throws
        /// ArgumentException here and not when the filter runs. The filter is true only when
        /// Content-Type equals one of the types in full, ignoring case, and the response has
        /// content. Example: "text/html" matches "TEXT/HTML" but not "text/html; charset=utf-8".
        /// </summary>
        public static Predicate<HttpResponse> ResponseEntityOfType(params string[] types)
        {
            if(Array.Exists(types, s_isNotNull) )
            {
                throw new ArgumentException("Type must not be null");
            }

            return delegate(HttpResponse response)
            {
                // A null header value makes the filter false before the types are searched.
                string contentType = response.Headers.Get("Content-Type");
                return contentType != null
                    && Array.Exists(
                    types,
                    delegate(string s) { return s.Equals(contentType, StringComparison.OrdinalIgnoreCase); }
                ) && response.Content != null;
            };
        }

        #endregion
    }
}
