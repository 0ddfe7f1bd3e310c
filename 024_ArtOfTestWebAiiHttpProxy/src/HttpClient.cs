/*
 * Relays HTTP traffic for one accepted client socket. BeginSession posts a read, and
 * OnClientReceive buffers the bytes in requestByteQueue, cuts out each complete request, queues it
 * on queryQueue and routes it through ProcessQuery to a ServerConnection kept per "server:port",
 * or to the next-hop proxy. Server bytes arriving in OnRemoteReceive collect in responseByteQueue
 * and are parsed and attached to the oldest waiting request for that host. FlushQueryQueue then
 * returns responses strictly in queue order. Each async callback holds the reader side of _rwLock
 * and checks _disposed, while Dispose takes the writer side, and DisposeOfClientException carries
 * a teardown decision to the outer catch that disposes.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using System.Diagnostics;

namespace ArtOfTest.WebAii.HttpProxy
{
    //----------------------------------------------------------------------------
    // HttpClient: Models an external HTTP program contacting our proxy
    //----------------------------------------------------------------------------
    internal sealed class HttpClient : Client
    {
        /// <summary>
        /// Shared by all instances and incremented atomically in the constructor, so each client
        /// gets a distinct _clientID starting at 1; the id appears only in trace output.
        /// </summary>
        private static int clientCount = 0;
        private int _clientID;
        /// <summary>
        /// Set as the last step of a successful Dispose; every callback tests it under the reader
        /// lock and returns at once when it is true, so late I/O completions touch no sockets.
        /// </summary>
        private bool _disposed;

        // Define event handlers to invoke when requests, responses are received.
        private Messaging.Http.HttpRequestHandler _beforeRequest;
        private Messaging.Http.HttpRequestHandler _afterRequest;
        private Messaging.Http.HttpResponseHandler _beforeResponse;
        private Messaging.Http.HttpResponseHandler _afterResponse;

        // We hold on to open socket connections, if clients need to make repeated requests
        // for resources on the same host.
        private Dictionary<string, ServerConnection> _connections = new Dictionary<string, ServerConnection>();

        // If we're chaining proxies, this is the contact info for our next-hop proxy.
        private bool _nextHopIsProxy = false;
        /// <summary>
        /// Read only when _nextHopIsProxy is true; the pair is combined as host + ":" + port when
        /// matching responses and used as the connect target for every request.
        /// </summary>
        private string _nextHopHost;
        private int _nextHopPort;

        // ReaderWriterLock protects us against shutting down while there are outstanding I/O requests
        private System.Threading.ReaderWriterLock _rwLock = new System.Threading.ReaderWriterLock();

        /// <summary>
        /// Base construction creates the byte buffers and stores the socket and destroy delegate;
        /// nothing is read from the socket until BeginSession is called.
        /// </summary>
        public HttpClient(Socket ClientSocket, DestroyDelegate Destroyer)
            : base(ClientSocket, Destroyer)
        {
            // Interlocked makes concurrent constructions receive different ids.
            _clientID = Interlocked.Increment(ref clientCount);
        }

        /// <summary>
        /// Same as the plain constructor followed by SetNextHopProxy(host, port).
        /// </summary>
        public HttpClient(Socket ClientSocket, DestroyDelegate Destroyer, string host, int port)
            : this(ClientSocket, Destroyer)
        {
            _nextHopIsProxy = true;
            _nextHopHost = host;
            _nextHopPort = port;
        }

        //------------------------------------------------------------------------------
        // Public event handlers
        #region Public event handlers
        internal event Messaging.Http.HttpRequestHandler BeforeRequest
        {
            // Lock-free add: take the current delegate, build the combined one, and publish it
            // only if the field still holds what was read; if another thread changed it meanwhile,
            // CompareExchange returns a different value and the loop retries, so concurrent
            // subscriptions are never lost.
            add
            {
                Messaging.Http.HttpRequestHandler oldHandler;
                Messaging.Http.HttpRequestHandler newHandler;

                do
                {
                    oldHandler = _beforeRequest;
                    newHandler = (Messaging.Http.HttpRequestHandler)
                        Delegate.Combine(oldHandler, value);

                } while (Interlocked.CompareExchange(ref _beforeRequest,
                    newHandler, oldHandler) != oldHandler);
            }
            // Same compare-and-swap loop with Delegate.Remove; removing the last handler leaves
            // the field null, which makes OnBeforeRequest skip raising.
            remove
            {
                Messaging.Http.HttpRequestHandler oldHandler;
                Messaging.Http.HttpRequestHandler newHandler;

                do
                {
                    oldHandler = _beforeRequest;
                    newHandler = (Messaging.Http.HttpRequestHandler)
                        Delegate.Remove(oldHandler, value);

                } while (Interlocked.CompareExchange(ref _beforeRequest,
                    newHandler, oldHandler) != oldHandler);
            }
        }

        /// <summary>
        /// Same lock-free pattern as BeforeRequest, applied to _afterRequest.
        /// </summary>
        internal event Messaging.Http.HttpRequestHandler AfterRequest
        {
            add
            {
                Messaging.Http.HttpRequestHandler oldHandler;
                Messaging.Http.HttpRequestHandler newHandler;

                do
                {
                    oldHandler = _afterRequest;
                    newHandler = (Messaging.Http.HttpRequestHandler)
                        Delegate.Combine(oldHandler, value);

                } while (Interlocked.CompareExchange(ref _afterRequest,
                    newHandler, oldHandler) != oldHandler);
            }
            remove
            {
                Messaging.Http.HttpRequestHandler oldHandler;
                Messaging.Http.HttpRequestHandler newHandler;

                do
                {
                    oldHandler = _afterRequest;
                    newHandler = (Messaging.Http.HttpRequestHandler)
                        Delegate.Remove(oldHandler, value);

                } while (Interlocked.CompareExchange(ref _afterRequest,
                    newHandler, oldHandler) != oldHandler);
            }
        }

        /// <summary>
        /// Same lock-free pattern, applied to _beforeResponse.
        /// </summary>
        internal event Messaging.Http.HttpResponseHandler BeforeResponse
        {
            add
            {
                Messaging.Http.HttpResponseHandler oldHandler;
                Messaging.Http.HttpResponseHandler newHandler;

                do
                {
                    oldHandler = _beforeResponse;
                    newHandler = (Messaging.Http.HttpResponseHandler)
                        Delegate.Combine(oldHandler, value);

                } while (Interlocked.CompareExchange(ref _beforeResponse,
                    newHandler, oldHandler) != oldHandler);
            }
            remove
            {
                Messaging.Http.HttpResponseHandler oldHandler;
                Messaging.Http.HttpResponseHandler newHandler;

                do
                {
                    oldHandler = _beforeResponse;
                    newHandler = (Messaging.Http.HttpResponseHandler)
                        Delegate.Remove(oldHandler, value);

                } while (Interlocked.CompareExchange(ref _beforeResponse,
                    newHandler, oldHandler) != oldHandler);
            }
        }

        /// <summary>
        /// Same lock-free pattern, applied to _afterResponse.
        /// </summary>
        internal event Messaging.Http.HttpResponseHandler AfterResponse
        {
            add
            {
                Messaging.Http.HttpResponseHandler oldHandler;
                Messaging.Http.HttpResponseHandler newHandler;

                do
                {
                    oldHandler = _afterResponse;
                    newHandler = (Messaging.Http.HttpResponseHandler)
                        Delegate.Combine(oldHandler, value);

                } while (Interlocked.CompareExchange(ref _afterResponse,
                    newHandler, oldHandler) != oldHandler);
            }
            remove
            {
                Messaging.Http.HttpResponseHandler oldHandler;
                Messaging.Http.HttpResponseHandler newHandler;

                do
                {
                    oldHandler = _afterResponse;
                    newHandler = (Messaging.Http.HttpResponseHandler)
                        Delegate.Remove(oldHandler, value);

                } while (Interlocked.CompareExchange(ref _afterResponse,
                    newHandler, oldHandler) != oldHandler);
            }
        }
        #endregion

        //------------------------------------------------------------------------------
        #region Invoke event callbacks
        private void OnBeforeRequest(Messaging.Http.HttpRequest request)
        {
            // Handlers run synchronously on the I/O callback thread that reached this point; an
            // exception from a handler propagates into that callback's catch, which ends in
            // Dispose.
            if (_beforeRequest != null)
            {
                _beforeRequest(this, new Messaging.Http.HttpRequestEventArgs(request));
            }
        }

        private void OnAfterRequest(Messaging.Http.HttpRequest request)
        {
            if (_afterRequest != null)
            {
                _afterRequest(this, new Messaging.Http.HttpRequestEventArgs(request));
            }
        }

        private void OnBeforeResponse(Messaging.Http.HttpResponse resp)
        {
            if (_beforeResponse != null)
            {
                _beforeResponse(this, new Messaging.Http.HttpResponseEventArgs(resp));
            }
        }

        private void OnAfterResponse(Messaging.Http.HttpResponse resp)
        {
            if (_afterResponse != null)
            {
                _afterResponse(this, new Messaging.Http.HttpResponseEventArgs(resp));
            }
        }
        #endregion

        //------------------------------------------------------------------------------
        #region Receive data from response server
        private void OnRemoteReceive(IAsyncResult ar)
        {
            // The reader lock is held for the whole callback so Dispose, which needs the writer
            // lock, cannot tear down sockets and buffers mid-way; several callbacks may hold the
            // reader lock at once.
            _rwLock.AcquireReaderLock(System.Threading.Timeout.Infinite);
            try
            {
                try
                {
                    Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                        string.Format("Client {0}: entering OnRemoteReceive", _clientID));

                    // A read posted before disposal can still complete afterwards; its data is
                    // dropped and no further read is posted.
                    if (_disposed == true)
                    {
                        Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                            string.Format("Client {0}: disposed client received data from server; junking it", _clientID));
                        return;
                    }

                    // AsyncState is the QueryState given to BeginReceive by StartRelay or by the
                    // re-post at the end of this method; its ResponseBuffer holds the bytes just
                    // read.
                    QueryState state = (QueryState)ar.AsyncState;
                    int bytesRead = 0;
                    try
                    {
                        Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                            string.Format("Client {0}: calling EndReceive on socket to inbound {1}", _clientID, state.DestinationHost));
                        bytesRead = state.DestinationSocket.EndReceive(ar);
                        Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                            string.Format("Client {0}: received {1} bytes from {2}", _clientID, bytesRead, state.DestinationHost));
                    }
                    catch (SocketException se)
                    {
                        // Reset and timeout are treated like end of stream: bytesRead becomes 0,
                        // which sets isLastResponse below, so whatever is buffered is still parsed
                        // and the server connection is then closed.
                        switch (se.SocketErrorCode)
                        {
                            case SocketError.ConnectionReset:
                            case SocketError.TimedOut:
                                Trace.WriteLineIf(AOTHttpProxy.VerboseTracing && se.SocketErrorCode == SocketError.ConnectionReset,
                                    string.Format("Client {0}: inbound socket closed by server", _clientID));
                                Trace.WriteLineIf(AOTHttpProxy.VerboseTracing && se.SocketErrorCode == SocketError.TimedOut,
                                    string.Format("Client {0}: closing inbound socket due to timeout", _clientID));
                                bytesRead = 0;
                                break;

                            default:
                                Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                                    string.Format("Client {0}: unhandled socket exception in OnRemoteReceive: {1}", _clientID, se));
                                Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                                    string.Format("Client {0}: leaving OnRemoteReceive via exception throw", _clientID));
                                // Any other socket error goes to the catch at the end, which logs
                                // it and turns it into DisposeOfClientException.
                                throw se;
                        }
                    }

                    // With bytesRead 0 nothing is appended, but parsing still runs so a response
                    // that ends with the connection close can complete.
                    responseByteQueue.Enqueue(state.ResponseBuffer, 0, bytesRead);

                    // If we got zero bytes from the server, or the server has closed its end of the 
                    // connection, then we know we'll be getting no more data from it. Remember that 
                    // condition for when we process next request-response outcomes.
                    bool isLastResponse = false;
                    if (bytesRead == 0 || state.DestinationSocket.Connected == false)
                    {
                        isLastResponse = true;
                    }

                    // Flags that tell us whether we need to respond back to the client
                    // and whether the server asked us to close the connection.
                    bool foundResponse = false;
                    // Set when any parsed response asks to close; acted on only after the
                    // responses have been flushed to the client.
                    bool closeServerConnection = false;

                    // Look for an HTTP 1.1-compliant response
                    bool foundCompleteResponse;
                    // Each pass examines the whole buffer, finds the oldest unanswered request for
                    // this host and checks whether the buffer starts with a complete response to
                    // it. Repeating lets several pipelined responses in one read pair with
                    // successive requests; the loop ends when no request is waiting or the bytes
                    // are incomplete.
                    do
                    {
                        // Peek is only for inspection; the bytes of a complete response are taken
                        // off by the Dequeue further down, and partial bytes stay queued for the
                        // next read.
                        byte[] responseBytes = responseByteQueue.Peek();

                        Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                            string.Format("Client {0}: checking {1} bytes from response buffer for a complete response", _clientID, responseBytes.Length));

                        Messaging.Http.HttpRequest req;

                        // queryQueue's lock guards both the queue and each request's Response
                        // field, because OnClientReceive enqueues and other callbacks assign
                        // responses concurrently.
                        lock (queryQueue)
                        {
                            req = FindRequestFromServer(state.DestinationHost);
                        }

                        int responseLength;
                        // With no waiting request for this host, the bytes stay buffered and the
                        // loop ends.
                        if (req == null)
                        {
                            responseLength = 0;
                            foundCompleteResponse = false;
                        }
                        else
                        {
                            // The request's method and isLastResponse are passed to the parser;
                            // responseLength receives the byte count of the complete response at
                            // the front of the buffer.
                            foundCompleteResponse = Messaging.Http.HttpParser.ContainsCompleteResponse(responseBytes, 0, responseBytes.Length, req.HttpMethod, isLastResponse, out responseLength);
                        }

                        if (foundCompleteResponse)
                        {
                            Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                                string.Format("Client {0}: found {1}-byte response", _clientID, responseLength));

                            foundResponse = true;

                            // Removes exactly the bytes of this response, leaving any following
                            // response at the front for the next pass.
                            byte[] responseBuffer = responseByteQueue.Dequeue(responseLength);

                            lock (queryQueue)
                            {
                                // We found a complete HTTP response. So construct an HttpResponse
                                // object out of it and attach it to the request it belongs to,
                                // for sending back to the client.
                                Messaging.Http.HttpResponse parsedResponse = new Messaging.Http.HttpResponse(responseBuffer, req);
                                // isLastResponse is passed on so the response knows the server
                                // will send nothing more on this connection.
                                parsedResponse.Initialize(isLastResponse);
                                if (req != null)
                                {
                                    req.Response = parsedResponse;
                                }

                                // The close request is only recorded here; closing now would
                                // happen before the response reaches the client.
                                if (parsedResponse.HasCloseConnectionOption == true)
                                {
                                    Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                                        string.Format("Client {0}: setting close connection option flag as instructed by response {1}", _clientID, parsedResponse.ToString(true)));
                                    closeServerConnection = true;
                                }
                                parsedResponse.CleanUpConnectionOptions();
                            }

                            Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                                string.Format("Client {0}: pairing request #{1} with response #{2}", _clientID, req.ID, req.Response.ID));
                            Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                                string.Format("Client {0}: parsed response: {1}", _clientID, req.Response.ToString(false)));
                        }
                    } while (foundCompleteResponse);

                    // FlushQueryQueue sends only from the head of the queue. Example: queue [A
                    // unanswered, B answered] sends nothing; once A gets its response, A and then
                    // B go out.
                    if (foundResponse == true)
                    {
                        // Send back every response at the head of the queue that is ready.
                        lock (queryQueue)
                        {
                            FlushQueryQueue();
                        }

                        // Closing after the flush lets the parsed responses reach the client
                        // first; returning skips posting another read on the closed socket.
                        if (closeServerConnection == true)
                        {
                            Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                                string.Format("Client {0}: closing connection with inbound {1} as instructed by response", _clientID, state.DestinationHost));

                            lock (_connections)
                            {
                                _connections[state.DestinationHost].CloseConnection();
                            }

                            // Don't initiate another read - we just closed this connection.
                            return;
                        }
                    }

                    // If the connection downstream was closed, close the connection
                    // with the downstream host and stop reading from it.
                    if (isLastResponse == true)
                    {
                        // Runs after the flush so a response completed by the close is delivered
                        // first. The ServerConnection stays in _connections; ProcessQuery reuses
                        // it and reconnects whenever Connected is false.
                        Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                            string.Format("Client {0}: received no data from {1}; closing connection", _clientID, state.DestinationHost));

                        lock (_connections)
                        {
                            _connections[state.DestinationHost].CloseConnection();
                        }

                        return;
                    }

                    // Gather the next part of the response, by posting a read request 
                    // against the destination server. When a response is received this
                    // routine will be invoked again to loop through the response-handling
                    // logic.
                    try
                    {
                        Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                            string.Format("Client {0}: listening for more data from server", _clientID));

                        // A new QueryState built from the current one carries the destination into
                        // the next read; reads are posted for 4096 bytes, as elsewhere in this
                        // class.
                        QueryState readState = new QueryState(state);
                        readState.DestinationSocket.BeginReceive(readState.ResponseBuffer,
                            0, 4096,
                            SocketFlags.None, OnRemoteReceive, readState);
                    }
                    catch (SocketException se)
                    {
                        // A reset closes only this server connection and keeps the client alive;
                        // any other error is rethrown and ends in Dispose.
                        if (se.SocketErrorCode == SocketError.ConnectionReset)
                        {
                            Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                                string.Format("Client {0}: connection to server closed; closing proxy end of connection", _clientID));

                            lock (_connections)
                            {
                                _connections[state.DestinationHost].CloseConnection();
                            }
                        }
                        else
                        {
                            Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                                string.Format("Client {0}: unhandled socket exception (leaving OnRemoteReceive): {1}", _clientID, se));
                            throw se;
                        }
                    }
                }
                catch (Exception e)
                {
                    // DisposeOfClientException passes through unchanged; any other exception is
                    // logged and converted so the outer catch disposes the client.
                    if (e is DisposeOfClientException)
                        throw e;

                    Console.WriteLine("Caught exception in HttpClient.OnRemoteReceive:\n{0}", e.ToString());
                    throw new DisposeOfClientException();
                }
            }
            catch (DisposeOfClientException)
            {
                // Dispose takes the writer lock, which a thread holding only the reader lock would
                // wait on forever. Upgrading waits for the other readers, after which Dispose's
                // own AcquireWriterLock succeeds on this thread.
                LockCookie cookie = _rwLock.UpgradeToWriterLock(System.Threading.Timeout.Infinite);
                try
                {
                    Dispose();
                }
                finally
                {
                    // Downgrading gives back the reader lock so the ReleaseReaderLock in the
                    // finally stays balanced with the acquire at the top.
                    _rwLock.DowngradeFromWriterLock(ref cookie);
                }
            }
            finally
            {
                // Runs on every exit path, including the early returns, so the reader count taken
                // at entry is always given back.
                _rwLock.ReleaseReaderLock();
            }
        }

        // If our host string corresponds to an HttpRequest somewhere in the queue, send
        // that back. Our search process is a little different depending on whether or
        // not we're forwarding to a next-hop proxy.
        private Messaging.Http.HttpRequest FindRequestFromServer(string host)
        {
            // host is the "server:port" string built in ProcessQuery. With a next hop of "proxy"
            // and 8080 it is "proxy:8080", and the case-insensitive match sends every response
            // from that proxy to the oldest unanswered request. Callers hold queryQueue's lock
            // while this runs.
            if (_nextHopIsProxy == true 
                && host.Equals(_nextHopHost + ":" + _nextHopPort.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                // We're getting content from a downstream proxy server, which necessitates a special case:
                // Since we don't know what IP/port the origin server is on, we can't match the "host" field,
                // So we'll just match the first request that has no response yet.
                foreach (Messaging.Http.HttpRequest req in queryQueue)
                {
                    // Requests are tested in queue order, so the first unanswered request is the
                    // oldest one.
                    if (req.Response == null)
                        return req;
                }
            }
            else
            {
                // Step through our request queue, finding the first message whose "Host"
                // field corresponds to this host.
                foreach (Messaging.Http.HttpRequest req in queryQueue)
                {
                    // A request that already has a response, for example an error reply, is
                    // skipped so the next request still waiting for this host is picked.
                    string hostVal = req.Headers.Get("Host");

                    // A request with no Host header is never matched here.
                    if (req.Response == null && hostVal != null && HostMatches(hostVal, host))
                    {
                        return req;
                    }
                }
            }
            // null means no unanswered request for this host; the caller then leaves the bytes
            // buffered.
            return null;
        }

        /// <summary>
        /// Compares a Host header value with the "server:port" key, appending the default port 80
        /// when the header has none. Example: "example.com" matches "example.com:80", while
        /// "example.com:8080" must equal the key exactly. The comparison is case-sensitive, but the
        /// key is built from the same header, so the case agrees.
        /// </summary>
        private bool HostMatches(string hostVal, string host)
        {
            bool matched;

            // Any colon counts as a port separator.
            if (hostVal.Contains(":"))
            {
                matched = (hostVal == host);
            }
            else
            {
                matched = ((hostVal + ":80") == host);
            }

            Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                string.Format("Client {0}: comparing hosts '{1}' vs. '{2}': {3}", 
                _clientID, hostVal, host, matched == true ? "match found" : "no match"));

            return matched;
        }

        #endregion

        //------------------------------------------------------------------------------
        #region Query sent to client
        private void OnFinishedSendToClient(IAsyncResult ar)
        {
            // Same locking pattern as the other callbacks: reader lock for the duration, upgraded
            // to writer only to call Dispose.
            _rwLock.AcquireReaderLock(System.Threading.Timeout.Infinite);
            try
            {
                try
                {
                    if (_disposed == true)
                    {
                        Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                            string.Format("Client {0}: disposed client entered OnQuerySent; aborting", _clientID));
                        return;
                    }

                    QueryState state = (QueryState)ar.AsyncState;

                    Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                        string.Format("Client {0}: sent response #{1} to outbound", _clientID, state.Response.ID));

                    SocketError err;
                    state.ClientSocket.EndSend(ar, out err);
                }
                catch (SocketException se)
                {
                    // A reset disposes right here; other socket errors are rethrown to the outer
                    // catch, which logs and also disposes.
                    if (se.SocketErrorCode == SocketError.ConnectionReset)
                    {
                        Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                            string.Format("Client {0}: outbound closed connection on us; cleaning up house", _clientID));

                        LockCookie cookie = _rwLock.UpgradeToWriterLock(System.Threading.Timeout.Infinite);
                        try
                        {
                            Dispose();
                        }
                        finally
                        {
                            _rwLock.DowngradeFromWriterLock(ref cookie);
                        }
                    }
                    else
                    {
                        Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                            string.Format("Client {0}: received SocketException {1} in OnFinishedSendToClient", _clientID, se));
                        throw se;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception from the inner block, including one rethrown above, ends the
                // client.
                Console.WriteLine("Caught exception in HttpClient.OnFinishedSendToClient:\n{0}", e.ToString());
                LockCookie cookie = _rwLock.UpgradeToWriterLock(System.Threading.Timeout.Infinite);
                try
                {
                    Dispose();
                }
                finally
                {
                    _rwLock.DowngradeFromWriterLock(ref cookie);
                }
            }
            finally
            {
                _rwLock.ReleaseReaderLock();
            }
        }
        #endregion

        //------------------------------------------------------------------------------
        #region Process a client query

        /// <summary>
        /// Process an HTTP query from the client - check it for errors and either send
        /// a reply with one or connect to the specified server.
        /// </summary>
        /// <param name="request"></param>
        private void ProcessQuery(QueryState state, Messaging.Http.HttpRequest request)
        {
            // See if the request fell afoul of compliance requirements and generated an error.
            if (request.Response == null)
            {
                // These checks run only when the request has no response yet, for example when
                // normalization has not already set a 400. Later checks overwrite earlier ones.
                // Example: a PATCH request with no Host header and no next hop gets 501, then 400,
                // and 400 is what is sent; an Expect header makes it 417. ToUpper makes the method
                // test case-insensitive.
                if (request.HttpMethod.ToUpper() != "GET"
                    && request.HttpMethod.ToUpper() != "HEAD"
                    && request.HttpMethod.ToUpper() != "POST"
                    && request.HttpMethod.ToUpper() != "PUT"
                    && request.HttpMethod.ToUpper() != "DELETE")
                {
                    lock (queryQueue)
                    {
                        request.Response = new Messaging.Http.HttpResponse(501, request);
                    }
                }

                // Incomplete/broken HTTP 1.1 request. No "Host:" field and we're not talking
                // to a next-hop proxy.
                if (_nextHopIsProxy == false && request.Headers.Get("Host") == null)
                {
                    // Through a next-hop proxy the Host header is not needed, because the
                    // destination comes from _nextHopHost.
                    lock (queryQueue)
                    {
                        request.Response = new Messaging.Http.HttpResponse(400, request);
                    }
                }

                // "Expect:" is not supported.
                if (state.Request.Headers.Get("Expect") != null)
                {
                    // state.Request is the same object as request when called from
                    // OnClientReceive, so the 417 belongs to this request.
                    lock (queryQueue)
                    {
                        request.Response =
                            new Messaging.Http.HttpResponse(417, state.Request);
                    }
                }
            }

            // A request with any response is not forwarded. Flushing sends it only if every
            // earlier request in the queue has its response too; otherwise it waits in the queue.
            if (request.Response != null)
            {
                lock (queryQueue)
                {
                    FlushQueryQueue();
                }
                return;
            }

            // Strip any "." character off the end of the host specified in the request.
            if (state.Request.Headers.Get("Host") != null
                && state.Request.Headers.Get("Host").EndsWith("."))
            {
                // Example: "example.com." becomes "example.com". The header on the queued request
                // is changed, so HostMatches later compares against the stripped value as well.
                state.Request.Headers["Host"] = state.Request.Headers.Get("Host").Substring(0,
                    state.Request.Headers.Get("Host").Length - 1);
            }

            // Route the request to the appropriate destination.
            string serverName;
            int port;
            // With a next hop, every request goes to the same host and port whatever its Host
            // header says.
            if (_nextHopIsProxy == true)
            {
                // We're chaining proxies, so ship the request to the downstream proxy.
                serverName = _nextHopHost;
                port = _nextHopPort;
            }
            else
            {
                // Split the "Host" header into the server name and the port.
                string hostAddress = state.Request.Headers.Get("Host");
                // colon > 0 means a name precedes the colon; a value with no colon, or one
                // starting with it, is taken whole with port 80.
                int colon = hostAddress.IndexOf(":");
                if (colon > 0)
                {
                    serverName = hostAddress.Substring(0, colon);
                    // Example: "example.com:8080" gives serverName "example.com" and port 8080. A
                    // non-numeric port such as "host:abc" makes Int32.Parse throw, which reaches
                    // OnClientReceive's catch and disposes the client.
                    port = Int32.Parse(hostAddress.Substring(colon + 1));
                }
                else
                {
                    serverName = hostAddress;
                    port = 80;
                }
            }

            // Set up the socket and dispatch the query.
            state.DestinationHost = serverName + ":" + port.ToString();

            // state.DestinationHost, e.g. "example.com:80", is the key into _connections and the
            // host string later passed to FindRequestFromServer.
            ServerConnection srvr = null;
            // Lookup-or-create under the lock, so two requests for the same host share one
            // ServerConnection.
            lock (_connections)
            {
                if (_connections.ContainsKey(state.DestinationHost) == true)
                {
                    srvr = _connections[state.DestinationHost];
                }
                else
                {
                    srvr = new ServerConnection(serverName, port);
                    _connections[state.DestinationHost] = srvr;
                }
            }

            // On a live connection NewConnection is false, so OnQuerySent does not start a second
            // read loop; the loop started for the first request keeps reading responses.
            if (srvr.Connected == true)
            {
                state.NewConnection = false;
                state.DestinationSocket = srvr.Socket;

                SendQueryToInbound(state);
            }
            else
            {
                // Unconnected: connect asynchronously on the ServerConnection's socket;
                // OnConnected sends the request and marks the connection new.
                try
                {
                    state.DestinationSocket = srvr.Socket;
                    state.DestinationSocket.BeginConnect(srvr.Host, srvr.Port, OnConnected, state);
                }
                catch (Exception e)
                {
                    // Rethrown to the caller, OnClientReceive, whose catch disposes the client.
                    throw e;
                }
            }
        }

        // Look to see if our message queue is queued up with messages that have
        // responses to them. If so, send them back. Strictly speaking, since
        // we're in-order processing HTTP 1.1 interactions, this is illegal. But browsers
        // can't tell the difference.
        private void FlushQueryQueue()
        {
            // Callers must hold queryQueue's lock; every call site in this class does.
            if(AOTHttpProxy.VerboseTracing == true
                && queryQueue.Count > 0 
                && queryQueue.Peek().Response != null)
            {
                Trace.WriteLineIf(AOTHttpProxy.VerboseTracing, 
                    string.Format("Client {0}: flushing error messages from queue", _clientID));
            }

            // Stops at the first request without a response, so responses leave in the same order
            // the requests arrived, even when later ones are ready first.
            while (queryQueue.Count > 0 && queryQueue.Peek().Response != null)
            {
                Messaging.Http.HttpRequest req = queryQueue.Dequeue();
                Messaging.Http.HttpResponse parsedResponse = req.Response;

                Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                    string.Format("Client {0}: pairing request #{1} with response #{2}", _clientID, req.ID, parsedResponse.ID));

                // Send the answer back to the requesting end.
                Trace.WriteLineIf(AOTHttpProxy.VerboseTracing, 
                    string.Format("Client {0}: sending response to user code", _clientID));
                // BeforeResponse is raised before the send starts; SendResponse only begins the
                // asynchronous send.
                OnBeforeResponse(parsedResponse);
                SendResponse(parsedResponse);
            }
        }

        #endregion

        //------------------------------------------------------------------------------
        #region Send data back to client         
        private void SendResponse(Messaging.Http.HttpResponse response)
        {
            // Serializes the response and starts an asynchronous send on the client socket;
            // OnClientSent completes it.
            Trace.WriteLineIf(AOTHttpProxy.VerboseTracing, string.Format("Client {0}: Sending message to client:\n{1}",
                _clientID, response.ToString(true)));

            byte[] outBuffer = response.ToByteArray();
            // The QueryState carries the response and its request to OnClientSent, which raises
            // AfterResponse and checks the request's close option.
            QueryState state = new QueryState(this.ClientSocket);
            state.Response = response;
            state.Request = response.Request;

            try
            {
                // ClientSocket is set to null by Dispose; after that no send is started.
                if (state.ClientSocket != null)
                {
                    state.ClientSocket.BeginSend(outBuffer, 0, outBuffer.Length,
                        SocketFlags.None, OnClientSent, state);
                }
            }
            catch (SocketException se)
            {
                // DisposeOfClientException reaches the calling callback's outer catch, which
                // disposes this client.
                if (se.SocketErrorCode == SocketError.ConnectionReset)
                {
                    // The connection to the client was closed. Let the incoming request
                    // handler know that.
                    throw new DisposeOfClientException();
                }
                else
                {
                    throw se;
                }
            }
        }

        private void OnClientSent(IAsyncResult ar)
        {
            // Completes a send to the client, raises AfterResponse and ends the session when the
            // request asked to close the connection.
            _rwLock.AcquireReaderLock(System.Threading.Timeout.Infinite);
            try
            {
                try
                {
                    Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                        string.Format("Client {0}: entered OnClientSent", _clientID));

                    if (_disposed == true)
                    {
                        Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                            string.Format("Client {0}: disposed client received data from server; junking it", _clientID));
                        return;
                    }

                    QueryState state = (QueryState)ar.AsyncState;
                    try
                    {
                        try
                        {
                            Socket sock = state.ClientSocket;
                            sock.EndSend(ar);
                        }
                        catch (SocketException se)
                        {
                            if (se.SocketErrorCode == SocketError.ConnectionReset)
                            {
                                throw new DisposeOfClientException();
                            }
                            else
                            {
                                throw se;
                            }
                        }
                    }
                    finally
                    {
                        // In the finally, AfterResponse is raised even when EndSend failed. An
                        // exception thrown here replaces any exception already leaving the try.
                        OnAfterResponse(state.Response);
                        // The close option is read from the request, not the response, so a client
                        // asking to close is disconnected after its response is sent.
                        if (state.Response.Request.HasCloseConnectionOption == true && _disposed == false)
                        {
                            Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                                string.Format("Client {0}: closing connection to client as instructed by request", _clientID));
                            throw new DisposeOfClientException();
                        }
                    }
                }
                catch (Exception e)
                {
                    // Same conversion as in the other callbacks: anything but
                    // DisposeOfClientException is logged first.
                    if (e is DisposeOfClientException)
                        throw e;

                    Console.WriteLine("Caught exception in HttpClient.OnClientSent:\n{0}", e.ToString());
                    throw new DisposeOfClientException();
                }
            }
            catch (DisposeOfClientException)
            {
                LockCookie cookie = _rwLock.UpgradeToWriterLock(System.Threading.Timeout.Infinite);
                try
                {
                    Dispose();
                }
                finally
                {
                    _rwLock.DowngradeFromWriterLock(ref cookie);
                }
            }
            finally
            {
                _rwLock.ReleaseReaderLock();
            }
        }
        #endregion

        //------------------------------------------------------------------------------
        #region Cleanup
        public override void Dispose()
        {
            // The writer lock waits until no callback holds the reader lock, so teardown never
            // overlaps one; callbacks upgrade their reader lock before calling here. A second call
            // finds _disposed true and returns.
            _rwLock.AcquireWriterLock(System.Threading.Timeout.Infinite);
            try
            {
                if (_disposed == true)
                {
                    return;
                }

                Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                    string.Format("Client {0}: disposing of this client", _clientID));

                // Shutdown errors are logged and teardown continues with Close, so a failing
                // client socket does not keep the server connections open.
                if (ClientSocket != null)
                {
                    try
                    {
                        if (ClientSocket.Connected == false)
                        {
                            ClientSocket.Shutdown(SocketShutdown.Both);
                        }
                    }
                    catch (SocketException se)
                    {
                        SocketError err;
                        err = se.SocketErrorCode;
                        if (err != SocketError.ConnectionReset)
                        {
                            Console.WriteLine("Caught exception in HttpClient.Dispose:\n{0}",
                                se.ToString());
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Caught exception in HttpClient.Dispose:\n{0}",
                            e.ToString());
                    }
                }

                try
                {
                    if (ClientSocket != null)
                    {
                        ClientSocket.Close();
                    }

                    // With ClientSocket null, SendResponse skips sending for any response flushed
                    // later.
                    ClientSocket = null;

                    // Each ServerConnection is closed and disposed before the dictionary is
                    // cleared, so no server socket outlives the client.
                    lock (_connections)
                    {
                        Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                            string.Format("Disposing of {0} connections for HttpClient", _connections.Count));

                        foreach (string s in _connections.Keys)
                        {
                            _connections[s].CloseConnection(true);
                            _connections[s].Dispose();
                        }
                        _connections.Clear();
                    }

                    // base.Dispose passes this client to the destroy delegate. _disposed becomes
                    // true only if all of this finished; after an exception it stays false and a
                    // later Dispose runs the steps again.
                    base.Dispose();
                    _disposed = true;

                }
                catch (Exception e)
                {
                    Console.WriteLine("Caught exception in HttpClient.Dispose:\n{0}",
                        e.ToString());
                }
            }
            finally
            {
                _rwLock.ReleaseWriterLock();
            }
        }
        #endregion

        //------------------------------------------------------------------------------
        #region Connect to inbound
        private void OnConnected(IAsyncResult ar)
        {
            // Completes the asynchronous connect started in ProcessQuery and sends the request, or
            // answers the client with an error response when the connect fails.
            _rwLock.AcquireReaderLock(System.Threading.Timeout.Infinite);
            QueryState state = null;
            try
            {
                try
                {
                    if (_disposed == true)
                    {
                        Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                            string.Format("Client {0}: disposed client entered OnQuerySent; aborting", _clientID));
                        return;
                    }

                    state = (QueryState)ar.AsyncState;

                    Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                        string.Format("Client {0}: entered NewOnConnected; sending request #{1} to {2}", _clientID, state.Request.ID, state.DestinationHost));

                    try
                    {
                        // A fresh connection gets NewConnection true so OnQuerySent starts the
                        // read loop for it.
                        state.DestinationSocket.EndConnect(ar);
                        state.NewConnection = true;
                        SendQueryToInbound(state);
                    }
                    catch (SocketException se)
                    {
                        switch (se.SocketErrorCode)
                        {
                            // IsConnected still leads to sending, because the socket can already
                            // be connected.
                            case SocketError.IsConnected:
                                // The socket connected during the async connection protocol.
                                // Just send the request.
                                Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                                    string.Format("Client {0}: apparently was already connected to {1}; still sending request", _clientID, state.DestinationHost));
                                SendQueryToInbound(state);
                                break;

                            // On timeout the request gets a 504, which is flushed if all earlier
                            // requests have responses, and the host's connection is closed so the
                            // next request reconnects.
                            case SocketError.TimedOut:
                                lock (queryQueue)
                                {
                                    state.Request.Response =
                                        new Messaging.Http.HttpResponse(504, state.Request);
                                    FlushQueryQueue();
                                }

                                lock (_connections)
                                {
                                    if (_connections.ContainsKey(state.DestinationHost) == true)
                                    {
                                        _connections[state.DestinationHost].CloseConnection();
                                    }
                                }
                                break;

                            // An unresolvable host gets a 404 for this request; the connection
                            // entry stays in _connections.
                            case SocketError.HostNotFound:
                                Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                                    string.Format("Client {0}: host {1} not found; sending 404 to client", _clientID, state.DestinationHost));

                                lock (queryQueue)
                                {
                                    state.Request.Response =
                                        new Messaging.Http.HttpResponse(404, state.Request);
                                    FlushQueryQueue();
                                }
                                break;

                            // Other connect errors reach the catch below and dispose the client.
                            default:
                                throw se;
                        }
                    }
                }
                catch (Exception e)
                {
                    if (e is DisposeOfClientException)
                        throw e;
                    Console.WriteLine("Caught exception in HttpClient.OnConnected:\n{0}", e.ToString());
                    throw new DisposeOfClientException();
                }
            }
            catch (DisposeOfClientException)
            {
                LockCookie cookie = _rwLock.UpgradeToWriterLock(System.Threading.Timeout.Infinite);
                try
                {
                    Dispose();
                }
                finally
                {
                    _rwLock.DowngradeFromWriterLock(ref cookie);
                }
            }
            finally
            {
                _rwLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Starts sending the serialized request; OnQuerySent completes the send. A reset or
        /// shut-down socket is reconnected through the host's ServerConnection and the request is
        /// sent again from OnConnectedToServerForRetry.
        /// </summary>
        private void SendQueryToInbound(QueryState state)
        {
            Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                string.Format("Client {0}: entering SendQueryToInbound; sending query {1} to {2}", _clientID, state.Request.ToString(true), state.DestinationHost));

            byte[] pbQuery = state.Request.ToByteArray();

            try
            {
                state.DestinationSocket.BeginSend(pbQuery, 0, pbQuery.Length, SocketFlags.None, OnQuerySent, state);
            }
            catch (SocketException se)
            {
                switch (se.SocketErrorCode)
                {
                    case SocketError.ConnectionReset:
                    case SocketError.Shutdown:
                        ServerConnection cn;
                        lock (_connections)
                        {
                            // The entry exists because ProcessQuery added it before any send to
                            // this host.
                            cn = _connections[state.DestinationHost];
                        }
                        state.DestinationSocket = cn.Socket;

                        // RetryState holds the socket to connect, the callback for the resend and
                        // the original QueryState, so the resend completes in OnQuerySent like a
                        // first send.
                        RetryState st =
                            new RetryState(state.DestinationSocket, OnQuerySent, state);
                        state.DestinationSocket.BeginConnect(cn.Host, cn.Port,
                            OnConnectedToServerForRetry, st);

                        break;

                    default:
                        throw se;
                }
            }

            Trace.WriteLineIf(AOTHttpProxy.VerboseTracing, 
                string.Format("Client {0}: leaving SendQueryToInbound", _clientID));
        }

        private void OnConnectedToServerForRetry(IAsyncResult ar)
        {
            // Same reader-lock pattern as the other callbacks.
            _rwLock.AcquireReaderLock(System.Threading.Timeout.Infinite);
            try
            {
                if (_disposed == true)
                {
                    Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                        string.Format("Client {0}: disposed client retrying send to server; aborting", _clientID));
                    return;
                }

                RetryState state = (RetryState)ar.AsyncState;

                Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                    string.Format("Client {0}: retrying send of request #{1} to {2}", _clientID, state.internalState.Request.ID, state.internalState.DestinationHost));

                try
                {
                    // IsConnected is tolerated; any other connect error falls to the catch below.
                    state.socket.EndConnect(ar);
                }
                catch (SocketException se)
                {
                    switch (se.SocketErrorCode)
                    {
                        case SocketError.IsConnected:
                            break;
                        default:
                            throw se;
                    }
                }

                byte[] pbQuery = state.internalState.Request.ToByteArray();

                // The resend passes internalState, not the RetryState, because OnQuerySent casts
                // its AsyncState to QueryState.
                state.socket.BeginSend(pbQuery, 0, pbQuery.Length,
                    SocketFlags.None, state.retryCallback,
                    state.internalState);
            }
            catch (Exception e)
            {
                // A failed retry is logged and ends the whole client, not just this connection.
                Console.WriteLine("Caught exception in HttpClient.OnConnectedToServerForRetry:\n{0}", e.ToString());
                LockCookie cookie = _rwLock.UpgradeToWriterLock(System.Threading.Timeout.Infinite);
                try
                {
                    Dispose();
                }
                finally
                {
                    _rwLock.DowngradeFromWriterLock(ref cookie);
                }
            }
            finally
            {
                _rwLock.ReleaseReaderLock();
            }
        }
        #endregion

        //------------------------------------------------------------------------------
        #region Receive data from client
        private void OnClientReceive(IAsyncResult ar)
        {
            // Handles bytes from the client: buffers them, dispatches each complete request in
            // arrival order, then posts the next read; a closed or reset client connection
            // disposes this client.
            _rwLock.AcquireReaderLock(System.Threading.Timeout.Infinite);
            try
            {
                try
                {
                    Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                        string.Format("Client {0}: entered OnClientReceive", _clientID));

                    if (_disposed == true)
                    {
                        Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                            string.Format("Client {0}: disposed client received data from server; junking it", _clientID));
                        return;
                    }

                    QueryState state = (QueryState)ar.AsyncState;
                    bool cleanUp = false;

                    int n;
                    try
                    {
                        // Returns the number of bytes placed in QueryBuffer by the read posted in
                        // BeginSession or at the end of this method.
                        n = state.ClientSocket.EndReceive(ar);
                    }
                    catch (SocketException se)
                    {
                        if (se.SocketErrorCode == SocketError.ConnectionReset)
                        {
                            Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                                string.Format("Client {0}: connection closed by outbound; disposing of this client object", _clientID));
                            cleanUp = true;
                            n = 0;
                        }
                        else
                        {
                            throw se;
                        }
                    }

                    // Zero bytes means the client closed its sending side.
                    if (n <= 0)
                    {
                        cleanUp = true;
                    }

                    if (state.ClientSocket.Connected == false)
                    {
                        cleanUp = true;
                    }

                    // Throwing before parsing means bytes from the final read are not parsed.
                    if (cleanUp == true)
                    {
                        throw new DisposeOfClientException();
                    }

                    Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                        string.Format("Client {0}: received {1} bytes from outbound", _clientID, n));

                    // Enqueue the received bytes. Some buffering to allow us to continue receiving
                    // data while we consume the current bytes to form partial requests.
                    requestByteQueue.Enqueue(state.QueryBuffer, n);

                    // At a minimum, we want to see if we've accumulated enough bytes to make
                    // a complete request.
                    bool foundRequest;
                    // One read can hold several pipelined requests. Example: two complete GETs and
                    // half of a third give two dispatches, and the partial bytes wait for the next
                    // read.
                    do
                    {
                        byte[] queryBytes = requestByteQueue.Peek();

                        // Unless there's a request entity message body, a complete request line and header
                        // constitutes a full request.
                        int requestLength;
                        // cleanUp is always false here, since any true value threw above;
                        // requestLength receives the byte count of the first complete request.
                        foundRequest = Messaging.Http.HttpParser.ContainsCompleteRequest(
                            queryBytes, 0, queryBytes.Length, cleanUp, out requestLength);

                        if (foundRequest == true)
                        {
                            byte[] requestBytes = requestByteQueue.Dequeue(requestLength);

                            // Parse the request to see what we've gotten and where it's supposed to go.
                            Messaging.Http.HttpRequest request = new Messaging.Http.HttpRequest(requestBytes);
                            // Initialize parses the bytes, and the connection options are cleaned
                            // before the request is queued and forwarded.
                            request.Initialize();
                            request.CleanUpConnectionOptions();

                            // Change absolute/proxy-style URIs to relative/transparent-style URIs
                            if (request.NormalizeNextHopUriForProxy(_nextHopIsProxy) == false)
                            {
                                // Failed URI normalization gives a 400; ProcessQuery then skips
                                // its checks and only flushes.
                                request.Response = new Messaging.Http.HttpResponse(400, request);
                            }

                            // The BeforeRequest event is raised after normalization, so handlers
                            // see the request as it will be sent.
                            OnBeforeRequest(request);

                            // Queue up the queries
                            lock (queryQueue)
                            {
                                // Enqueued before ProcessQuery so its flush, and
                                // FindRequestFromServer for later responses, can see this request;
                                // queue order is the order responses are returned in.
                                queryQueue.Enqueue(request);
                            }

                            // Each request gets its own QueryState, so concurrent requests never
                            // share DestinationHost or DestinationSocket.
                            QueryState sstate = new QueryState(state.ClientSocket);
                            sstate.Request = request;

                            // Called on this thread while holding the reader lock; errors from
                            // routing, such as a bad port, surface in the catch below.
                            ProcessQuery(sstate, request);
                        }
                    } while (foundRequest == true);

                    // Start gathering up another request or two, by posting another read.
                    // When that arrives, this routine will be called again to check it
                    // for headers and send any queued-up requests.
                    try
                    {
                        // The next read is posted only after every complete request has been
                        // dispatched, so each client has at most one outstanding read from this
                        // path.
                        QueryState readState = new QueryState(state.ClientSocket);
                        readState.ClientSocket.BeginReceive(readState.QueryBuffer, 0, 4096,
                            SocketFlags.None, OnClientReceive, readState);
                    }
                    catch (SocketException se)
                    {
                        // A reset while posting the read ends the client; other errors are
                        // rethrown and also end in Dispose through the catch below.
                        if (se.SocketErrorCode == SocketError.ConnectionReset)
                        {
                            throw new DisposeOfClientException();
                        }
                        else
                        {
                            throw se;
                        }
                    }
                }
                catch (Exception e)
                {
                    if (e is DisposeOfClientException)
                        throw e;
                    Console.WriteLine("Caught exception in HttpClient.OnClientReceive:\n{0}", e.ToString());
                    throw new DisposeOfClientException();
                }
            }
            catch (DisposeOfClientException)
            {
                // Same upgrade-then-dispose sequence as in OnRemoteReceive, so Dispose's writer
                // lock can be taken on this thread.
                LockCookie cookie = _rwLock.UpgradeToWriterLock(System.Threading.Timeout.Infinite);
                try
                {
                    Dispose();
                }
                finally
                {
                    _rwLock.DowngradeFromWriterLock(ref cookie);
                }
            }
            finally
            {
                _rwLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Marker thrown inside a callback's inner try to ask for teardown; the outer catch
        /// upgrades the lock and calls Dispose.
        /// </summary>
        private class DisposeOfClientException : Exception
        {
            public DisposeOfClientException()
                : base()
            {
            }
        }
        #endregion

        //------------------------------------------------------------------------------
        #region Request sent to outbound
        private void OnQuerySent(IAsyncResult ar)
        {
            // Completes a request send, raises AfterRequest and, for a newly connected server
            // socket, starts reading responses.
            _rwLock.AcquireReaderLock(System.Threading.Timeout.Infinite);
            try
            {
                if (_disposed == true)
                {
                    Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                        string.Format("Client {0}: disposed client entered OnQuerySent; aborting", _clientID));
                    return;
                }

                QueryState state = (QueryState)ar.AsyncState;
                SocketError errorCode;
                // With this overload a failed send shows up in errorCode; the connection is then
                // closed, and the request stays in the queue without a response.
                int n = state.DestinationSocket.EndSend(ar, out errorCode);
                // With the out-parameter overload, a failed send is reported through errorCode
                // rather than thrown.
                if (n < 0 || errorCode != SocketError.Success)
                {
                    Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                        string.Format("Client {0}: Error sending request to downstream server: {1}", _clientID, errorCode));
                    lock (_connections)
                    {
                        _connections[state.DestinationHost].CloseConnection();
                    }
                    return;
                }

                // The AfterRequest event is raised as soon as the request has been sent.
                OnAfterRequest(state.Request);

                // Only the first send on a connection starts the read loop; OnRemoteReceive keeps
                // re-posting reads after that, so a reused connection already has one.
                if (state.NewConnection == true)
                {
                    StartRelay(state);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Caught exception in HttpClient.OnQuerySent:\n{0}", e.ToString());
                LockCookie cookie = _rwLock.UpgradeToWriterLock(System.Threading.Timeout.Infinite);
                try
                {
                    Dispose();
                }
                finally
                {
                    _rwLock.DowngradeFromWriterLock(ref cookie);
                }
            }
            finally
            {
                _rwLock.ReleaseReaderLock();
            }
        }
        #endregion

        //------------------------------------------------------------------------------
        /// <summary>
        /// Connection established. Start listening for a response
        /// </summary>
        /// <param name="state"></param>
        public void StartRelay(QueryState state)
        {
            // Reads up to 4096 bytes into ResponseBuffer; each completion in OnRemoteReceive posts
            // the next read until the connection closes.
            state.DestinationSocket.BeginReceive(state.ResponseBuffer, 0, 4096,
                SocketFlags.None, OnRemoteReceive, state);
        }

        /// <summary>
        /// Sets the fields ProcessQuery and FindRequestFromServer read; requests processed
        /// afterwards are routed to this proxy.
        /// </summary>
        public void SetNextHopProxy(string host, int port)
        {
            _nextHopIsProxy = true;
            _nextHopHost = host;
            _nextHopPort = port;
        }

        /// <summary>
        /// Starts the client read loop; each completion in OnClientReceive posts the next read
        /// until the client disconnects or the client is disposed.
        /// </summary>
        internal void BeginSession(System.Net.Sockets.Socket clientSocket)
        {
            Trace.WriteLineIf(AOTHttpProxy.VerboseTracing,
                string.Format("Client {0}: received connection from client", _clientID));

            QueryState state = new QueryState(clientSocket);
            state.ClientSocket.BeginReceive(state.QueryBuffer, 0, 4096,
                SocketFlags.None, OnClientReceive, state);
        }

        /// <summary>
        /// Defines a class to retry a socket send in a relatively simple way.
        /// </summary>
        private class RetryState
        {
            /// <summary>
            /// socket is the one being reconnected, internalState is the original QueryState, and
            /// retryCallback receives the send completion.
            /// </summary>
            public Socket socket;
            public QueryState internalState;
            public AsyncCallback retryCallback;

            public RetryState(Socket sock, AsyncCallback cb, QueryState state)
            {
                socket = sock;
                retryCallback = cb;
                internalState = state;
            }
        }
    }
}
