/*
 * Accepts TCP connections for the proxy, creates an HttpClient for each, and relays every client's
 * four request and response events to its own subscribers, which include AOTHttpProxy. The accept
 * loop runs through OnAccept: each call completes one pending accept, starts that client's session
 * and begins the next accept. Accept work runs under the base class reader lock. An accept error
 * upgrades that lock to the writer lock and restarts the owning proxy. A next-hop proxy, once set,
 * is pushed to the existing clients and used for every later connection.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ArtOfTest.WebAii.Messaging;
using ArtOfTest.WebAii.Messaging.Http;

namespace ArtOfTest.WebAii.HttpProxy
{
    /// <summary>
    /// The base Listener supplies ListenSocket, m_Clients, m_rwLock, m_disposed and m_proxy, which
    /// are used below.
    /// </summary>
    internal sealed class HttpListener : Listener
    {
        /// <summary>
        /// False until SetNextHopProxy; nothing in this class sets it back, so once it is set every
        /// new client gets the next-hop constructor.
        /// </summary>
        private bool _nextHopIsProxy = false;
        /// <summary>
        /// Host and port given to each new client while _nextHopIsProxy is true.
        /// </summary>
        private string _nextHopHost;
        private Int32 _nextHopPort;

        #region CTORs

        /// <summary>
        /// The base constructor takes port before address, the reverse of this constructor's
        /// parameter order.
        /// </summary>
        public HttpListener( IPAddress Address, Int32 Port, AOTHttpProxy proxy )
            : base(Port, Address, proxy)
        {

        }

        #endregion

        #region events

        #region private HttpRequestHandler BeforeRequestImpl

        /// <summary>
        /// Same lock-free accessors as in AOTHttpProxy: combine or remove against a snapshot, and
        /// retry until CompareExchange confirms that no other thread changed the field.
        /// </summary>
        private HttpRequestHandler _beforeRequest;

        internal event HttpRequestHandler BeforeRequest
        {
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
            remove
            {
                HttpRequestHandler handler = _beforeRequest;
                HttpRequestHandler oldhandler;
                do
                {
                    oldhandler = handler;
                    HttpRequestHandler newhandler =
                        (HttpRequestHandler) Delegate.Remove(oldhandler, value);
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
        /// Same accessor pattern as BeforeRequest.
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
                        (HttpRequestHandler) Delegate.Remove(oldhandler, value);
                    handler =
                        System.Threading.Interlocked.CompareExchange
                            (ref _afterRequest, newhandler, oldhandler);
                }
                while (handler != oldhandler);
    }
        }

        #endregion

        #region private HttpResponseHandler BeforeResponseImpl

        /// <summary>
        /// Same accessor pattern as BeforeRequest.
        /// </summary>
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
                        (HttpResponseHandler) Delegate.Remove(oldhandler, value);
                    handler =
                        System.Threading.Interlocked.CompareExchange
                            (ref _beforeResponse, newhandler, oldhandler);
                }
                while (handler != oldhandler);
    }
        }

        #endregion

        #region private HttpResponseHandler AfterResponseImpl

        /// <summary>
        /// Same accessor pattern as BeforeRequest.
        /// </summary>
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
                        (HttpResponseHandler) Delegate.Remove(oldhandler, value);
                    handler =
                        System.Threading.Interlocked.CompareExchange
                            (ref _afterResponse, newhandler, oldhandler);
                }
                while (handler != oldhandler);
    }
        }

        #endregion

        /// <summary>
        /// OnAccept attaches these to every new client; they pass the client's sender through
        /// unchanged, and AOTHttpProxy then replaces it with itself.
        /// </summary>
        private void OnBeforeRequest(object sender, HttpRequestEventArgs args)
        {
            if( _beforeRequest != null )
            {
                _beforeRequest(sender, args);
            }
        }
        private void OnAfterRequest(object sender, HttpRequestEventArgs args)
        {
            if (_afterRequest != null)
            {
                _afterRequest(sender, args);
            }
        }

        private void OnBeforeResponse(object sender, HttpResponseEventArgs args)
        {
            if (_beforeResponse != null)
            {
                _beforeResponse(sender, args);
            }
        }
        private void OnAfterResponse(object sender, HttpResponseEventArgs args)
        {
            if (_afterResponse != null)
            {
                _afterResponse(sender, args);
            }
        }

        #endregion

        #region Listener Implementation

        /// <summary>
        /// Callback for ListenSocket.BeginAccept; it re-arms itself at the end, so the loop handles
        /// one connection per call.
        /// </summary>
        public override void OnAccept(IAsyncResult ar)
        {
            // Before disposing the listener we must make sure
            // that any code in OnAccept either finish or do not run at all.
            base.m_rwLock.AcquireReaderLock(-1);
            try
            {
                // Set by the catch so that the finally block knows to restart.
                bool gotError = false;

                try
                {
                    // Return if we are disposed
                    if (m_disposed)
                    {
                        // Returning without a new BeginAccept ends the accept loop once the
                        // listener is disposed.
                        return;
                    }

                    // Completes the pending accept; if this throws, the restart below follows.
                    Socket incomingSocket = ListenSocket.EndAccept(ar);

                    if (incomingSocket != null)
                    {
                        // Create a new client based on the incoming socket
                        HttpClient c = 
                            (_nextHopIsProxy) ?
                            new HttpClient(incomingSocket, new DestroyDelegate(this.RemoveClient),
                                _nextHopHost, _nextHopPort)
                            : new HttpClient(incomingSocket, new DestroyDelegate(this.RemoveClient));

                        if (c != null)
                        {
                            // Handlers are wired before AddClient and BeginSession, so the
                            // client's first events already reach this listener.
                            c.BeforeRequest += new HttpRequestHandler(OnBeforeRequest);
                            c.AfterRequest += new HttpRequestHandler(OnAfterRequest);
                            c.BeforeResponse += new HttpResponseHandler(OnBeforeResponse);
                            c.AfterResponse += new HttpResponseHandler(OnAfterResponse);
                        }

                        // Add client connection to the list
                        AddClient(c);

                        // If this throws, the re-arm below is skipped and the proxy restarts
                        // instead.
                        c.BeginSession(incomingSocket);
                    }
                    // Also reached when EndAccept returned no socket, so the loop keeps running.
                    ListenSocket.BeginAccept(new AsyncCallback(OnAccept), ListenSocket);
                }
                catch(Exception exc)
                {
                    gotError = true;
                    Console.WriteLine(
                        string.Format(
                        "Caught exception in HttpListener.OnAccept:\n{0}", exc ) );
                }
                finally
                {
                    // In case of failure to accept a connection, restart the proxy as this
                    // is probably due to a problem with the listening socket.
                    if( gotError )
                    {
                        // UpgradeToWriterLock gives up the reader lock and waits with no timeout
                        // (-1) for exclusive access. No other OnAccept can hold the lock while
                        // Restart disposes this listener and starts a new one. The cookie lets
                        // DowngradeFromWriterLock restore the reader lock that the outer finally
                        // releases.
                        LockCookie lc = m_rwLock.UpgradeToWriterLock(-1);
                        try
                        {
                            m_proxy.Restart();
                        }
                        finally
                        {
                            m_rwLock.DowngradeFromWriterLock(ref lc);
                        }
                    }
                }
            }
            finally
            {
                // Balances the AcquireReaderLock at the top on every path, including the early
                // return after disposal.
                m_rwLock.ReleaseReaderLock();
            }
        }

        #endregion

        /// <summary>
        /// Existing clients are updated under the client list's lock. The fields are set
        /// afterwards, so connections accepted later use the next-hop HttpClient constructor. Every
        /// entry of m_Clients is cast to HttpClient, so the list must hold only HttpClient
        /// instances.
        /// </summary>
        public void SetNextHopProxy( string nextHopHost, Int32 nextHopPort )
        {
            lock( m_Clients )
            {
                foreach( Client client in m_Clients )
                {
                    ((HttpClient) client).SetNextHopProxy( nextHopHost, nextHopPort );
                }
            }

            _nextHopIsProxy = true;
            _nextHopHost = nextHopHost;
            _nextHopPort = nextHopPort;
        }

        #region TO_STRING

        /// <summary>
        /// Gives "HTTP service on &lt;address&gt;:&lt;port&gt;" from the base Address and Port.
        /// </summary>
        public override string ToString()
        {
            return "HTTP service on " + Address.ToString() + ":" + Port.ToString();
        }

        #endregion

        #region CONSTRUCT_STRING

        /// <summary>
        /// Packs address and port as "host:&lt;address&gt;;int:&lt;port&gt;"; for port 8080 the
        /// string ends in ";int:8080".
        /// </summary>
        public override string ConstructString
        {
            get
            {
                return "host:" + Address.ToString() + ";int:" + Port.ToString();
            }

        }

        #endregion
    }
}
