/*
 * Wraps one IPv4 TCP socket for a given host and port; the constructor creates the socket but does
 * not connect it. CloseConnection() shuts down and closes the socket, then puts a fresh
 * unconnected one in its place so the object can be used again. CloseConnection(true) leaves the
 * socket closed. Dispose shuts down, closes and clears the socket.
 */
using System;
using System.Net.Sockets;
using ArtOfTest.WebAii.Messaging.Http;

namespace ArtOfTest.WebAii.HttpProxy
{
    class ServerConnection : IDisposable
    {
        private string _hostName;
        private Int32 _port;
        private Socket _socket;

        public ServerConnection( string hostName, Int32 port )
        {
            _hostName = hostName;
            _port = port;

            // AddressFamily.InterNetwork limits the socket to IPv4.
            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream,
                ProtocolType.Tcp);
        }

        internal void CloseConnection()
        {
            CloseConnection(false);
        }

        /// <summary>
        /// Errors are logged and not rethrown, and the finally block closes the socket on every
        /// path.
        /// </summary>
        internal void CloseConnection(bool disposing)
        {
            System.Diagnostics.Trace.WriteLineIf( AOTHttpProxy.VerboseTracing,
                String.Format("Client ?: closing socket connection with server {0}:{1}", _hostName, _port ));
            try
            {
                // The socket is closed in the finally block, whether or not it was connected.
                if( _socket != null && _socket.Connected  )
                {
                    _socket.Shutdown( SocketShutdown.Both );
                }
            }
            catch( SocketException exc )
            {
                SocketError se = exc.SocketErrorCode;
                // A reset by the peer is skipped silently; other socket errors are traced.
                if (se != SocketError.ConnectionReset)
                {
                    System.Diagnostics.Trace.WriteLine(String.Format("Caught exception in ServerConnection.CloseConnection:\n{0}", exc.ToString()));
                }
            }
            catch ( Exception exc )
            {
                Console.WriteLine("Caught exception in ServerConnection.CloseConnection:\n{0}", exc.ToString());
            }
            finally
            {
                if( _socket != null )
                {
                    _socket.Close();
                }
            }

            // A closed socket cannot connect again, so a new one replaces it unless the caller is
            // disposing.
            if (!disposing)
            {
                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream,
                ProtocolType.Tcp);
            }
        }

        public bool Connected
        {
            get
            {
                return _socket.Connected;
            }
        }

        public Socket Socket
        {
            get { return _socket; }
        }

        public string Host
        {
            get { return _hostName; }
        }

        /// <summary>
        /// Always false for this class.
        /// </summary>
        public bool NextHopIsProxy
        {
            get { return false; }
        }

        public Int32 Port
        {
            get { return _port; }
        }

        #region IDisposable Members

        /// <summary>
        /// Leaves the socket field null, so Connected must not be read after Dispose.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (_socket != null)
                {
                    if (_socket.Connected)
                    {
                        _socket.Shutdown(SocketShutdown.Both);
                    }

                    _socket.Close();
                    _socket = null;
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine("Caught exception in ServerConnection.Dispose:\n{0}", exc.ToString());
            }
        }

        #endregion
    }
}
