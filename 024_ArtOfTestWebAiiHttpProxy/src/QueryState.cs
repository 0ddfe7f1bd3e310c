/*
 * Carries the state of one proxied exchange: the client and destination sockets, the destination
 * host name, two fixed 4 KB buffers, the request and response, and a NewConnection flag. The copy
 * constructor keeps only the sockets and the host. The copy therefore starts with new empty
 * buffers, no request or response, and NewConnection false.
 */
using System;
using System.Net.Sockets;
using ArtOfTest.WebAii.Messaging.Http;

namespace ArtOfTest.WebAii.HttpProxy
{
    class QueryState
    {
        public const int bufferSize = 4 * 1024;

        /// <summary>
        /// Allocated per instance and never replaced, so each QueryState holds two 4096-byte
        /// arrays.
        /// </summary>
        private byte[] _queryBuffer = new byte[bufferSize];
        private byte[] _responseBuffer = new byte[bufferSize];

        private Socket _clientSocket = null;
        private Socket _destinationSocket = null;
        private string _destinationHost;

        private HttpRequest _request;
        private HttpResponse _response;

        private bool _newConnection;

        public Socket ClientSocket
        {
            get { return _clientSocket; }
            set { _clientSocket = value; }
        }

        public Socket DestinationSocket
        {
            get { return _destinationSocket; }
            set { _destinationSocket = value; }
        }

        public string DestinationHost
        {
            get { return _destinationHost; }
            set { _destinationHost = value; }
        }

        public Byte[] QueryBuffer
        {
            get { return _queryBuffer; }
        }

        public byte[] ResponseBuffer
        {
            get { return _responseBuffer; }
        }

        public HttpRequest Request
        {
            get { return _request; }
            set { _request = value; }
        }

        public HttpResponse Response
        {
            get { return _response; }
            set { _response = value; }
        }

        public bool NewConnection
        {
            get { return _newConnection; }
            set { _newConnection = value; }
        }

        public QueryState(Socket sock)
        {
            ClientSocket = sock;
        }

        /// <summary>
        /// The buffers are not shared with the source state; this instance gets its own.
        /// </summary>
        public QueryState( QueryState state )
        {
            ClientSocket = state.ClientSocket;
            DestinationSocket = state.DestinationSocket;
            DestinationHost = state.DestinationHost;
        }
    }
}
