using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ArtOfTest.WebAii.HttpProxy
{
    /// <summary>
    /// Listening socket on one address and port, and the clients it accepted. The derived class
    /// accepts connections in OnAccept; Dispose closes the socket and every client.
    /// </summary>
    internal abstract class Listener : IDisposable
    {
        protected readonly ReaderWriterLock m_rwLock = new ReaderWriterLock();
        protected bool m_disposed = false;
        protected readonly List<Client> m_Clients = new List<Client>();
        protected readonly AOTHttpProxy m_proxy;

        private readonly Int32 _port;
        private readonly IPAddress _address;
        private Socket _listenSocket;

        protected Listener(Int32 port, IPAddress address, AOTHttpProxy proxy)
        {
            _port = port;
            _address = address;
            m_proxy = proxy;
        }

        public Int32 Port
        {
            get { return _port; }
        }

        public IPAddress Address
        {
            get { return _address; }
        }

        protected Socket ListenSocket
        {
            get { return _listenSocket; }
        }

        public abstract void OnAccept(IAsyncResult ar);

        public abstract string ConstructString { get; }

        public void Start()
        {
            _listenSocket = new Socket(_address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            _listenSocket.Bind(new IPEndPoint(_address, _port));
            _listenSocket.Listen(50);
            _listenSocket.BeginAccept(new AsyncCallback(OnAccept), _listenSocket);
        }

        protected void AddClient(Client client)
        {
            lock (m_Clients)
            {
                m_Clients.Add(client);
            }
        }

        /// <summary>
        /// The clients' destroy callback.
        /// </summary>
        protected void RemoveClient(Client client)
        {
            lock (m_Clients)
            {
                m_Clients.Remove(client);
            }
        }

        public void Dispose()
        {
            m_rwLock.AcquireWriterLock(-1);
            try
            {
                if (m_disposed)
                {
                    return;
                }
                m_disposed = true;
                if (_listenSocket != null)
                {
                    _listenSocket.Close();
                }

                // Each client removes itself from the list while disposing, so a copy is walked.
                Client[] clients;
                lock (m_Clients)
                {
                    clients = m_Clients.ToArray();
                }
                foreach (Client client in clients)
                {
                    client.Dispose();
                }
            }
            finally
            {
                m_rwLock.ReleaseWriterLock();
            }
        }
    }
}
