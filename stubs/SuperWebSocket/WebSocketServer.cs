// Stands in for SuperWebSocket's WebSocketServer and WebSocketSession (the web-socket server library that the hosts
// manager uses): a text-message server of RFC 6455 on TcpListener, with the members that part 039 calls.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using SuperSocket.SocketBase;
using SuperSocket.SocketBase.Config;
using SuperSocket.SocketBase.Logging;
using SuperSocket.SocketEngine;

namespace SuperWebSocket
{
    public class WebSocketServer
    {
        private const string HandshakeGuid = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";

        private readonly ConcurrentDictionary<string, WebSocketSession> sessions = new ConcurrentDictionary<string, WebSocketSession>();
        private ServerConfig config;
        private ILog log;
        private TcpListener listener;

        public event SessionHandler<WebSocketSession> NewSessionConnected;

        public event SessionHandler<WebSocketSession, string> NewMessageReceived;

        public event SessionHandler<WebSocketSession, CloseReason> SessionClosed;

        public ServerConfig Config
        {
            get { return this.config; }
        }

        public bool Setup(RootConfig rootConfig, ServerConfig config, SocketServerFactory socketServerFactory = null, ILogFactory logFactory = null)
        {
            this.config = config;
            this.log = logFactory == null ? null : logFactory.GetLog(config.Name);
            return true;
        }

        /// <summary>
        /// Listens on the configured address and port; each connection is served on a thread of
        /// its own.
        /// </summary>
        public bool Start()
        {
            IPAddress address = string.IsNullOrEmpty(this.config.Ip) || this.config.Ip == "Any" ? IPAddress.Any : IPAddress.Parse(this.config.Ip);
            this.listener = new TcpListener(address, this.config.Port);
            this.listener.Start();
            new Thread(this.AcceptLoop) { IsBackground = true, Name = this.config.Name }.Start();
            return true;
        }

        public void Stop()
        {
            TcpListener current = this.listener;
            this.listener = null;
            if (current != null)
            {
                current.Stop();
            }
            foreach (WebSocketSession session in this.sessions.Values)
            {
                session.Close(CloseReason.ServerShutdown);
            }
        }

        private void AcceptLoop()
        {
            while (this.listener != null)
            {
                TcpClient client;
                try
                {
                    client = this.listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }

                if (this.sessions.Count >= this.config.MaxConnectionNumber)
                {
                    client.Close();
                    continue;
                }

                new Thread(() => this.Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            WebSocketSession session = null;
            CloseReason reason = CloseReason.SocketError;
            try
            {
                client.ReceiveBufferSize = this.config.ReceiveBufferSize;
                NetworkStream stream = client.GetStream();
                if (!Handshake(stream))
                {
                    client.Close();
                    return;
                }

                session = new WebSocketSession(this, client, stream);
                this.sessions[session.SessionID] = session;
                this.NewSessionConnected?.Invoke(session);
                reason = this.ReadMessages(session, stream);
            }
            catch (Exception ex)
            {
                if (this.log != null)
                {
                    this.log.Error("Web socket connection failed", ex);
                }
            }
            finally
            {
                if (session != null)
                {
                    session.Close(reason);
                }
            }
        }

        /// <summary>
        /// Reads the HTTP upgrade request and answers it with the accept key of its
        /// Sec-WebSocket-Key.
        /// </summary>
        private static bool Handshake(NetworkStream stream)
        {
            var request = new StringBuilder();
            int b;
            while (!request.ToString().EndsWith("\r\n\r\n", StringComparison.Ordinal))
            {
                b = stream.ReadByte();
                if (b < 0 || request.Length > 16384)
                {
                    return false;
                }
                request.Append((char)b);
            }

            string key = null;
            foreach (string line in request.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                int colon = line.IndexOf(':');
                if (colon > 0 && line.Substring(0, colon).Trim().Equals("Sec-WebSocket-Key", StringComparison.OrdinalIgnoreCase))
                {
                    key = line.Substring(colon + 1).Trim();
                }
            }
            if (key == null)
            {
                byte[] refusal = Encoding.ASCII.GetBytes("HTTP/1.1 400 Bad Request\r\nContent-Length: 0\r\n\r\n");
                stream.Write(refusal, 0, refusal.Length);
                return false;
            }

            string accept;
            using (SHA1 sha1 = SHA1.Create())
            {
                accept = Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(key + HandshakeGuid)));
            }
            byte[] response = Encoding.ASCII.GetBytes(
                "HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
            stream.Write(response, 0, response.Length);
            return true;
        }

        /// <summary>
        /// Reads frames until the connection ends: text messages (possibly fragmented) are
        /// raised, pings answered, a close frame ends the session.
        /// </summary>
        private CloseReason ReadMessages(WebSocketSession session, NetworkStream stream)
        {
            var message = new MemoryStream();
            while (true)
            {
                byte[] header = ReadExactly(stream, 2);
                if (header == null)
                {
                    return CloseReason.ClientClosing;
                }

                bool fin = (header[0] & 0x80) != 0;
                int opcode = header[0] & 0x0F;
                bool masked = (header[1] & 0x80) != 0;
                long length = header[1] & 0x7F;
                if (length == 126)
                {
                    byte[] ext = ReadExactly(stream, 2);
                    length = (ext[0] << 8) | ext[1];
                }
                else if (length == 127)
                {
                    byte[] ext = ReadExactly(stream, 8);
                    length = 0;
                    for (int i = 0; i < 8; i++)
                    {
                        length = (length << 8) | ext[i];
                    }
                }

                if (message.Length + length > this.config.MaxRequestLength)
                {
                    return CloseReason.ProtocolError;
                }

                byte[] mask = masked ? ReadExactly(stream, 4) : null;
                byte[] payload = ReadExactly(stream, (int)length);
                if (payload == null)
                {
                    return CloseReason.SocketError;
                }
                if (mask != null)
                {
                    for (int i = 0; i < payload.Length; i++)
                    {
                        payload[i] ^= mask[i % 4];
                    }
                }

                switch (opcode)
                {
                    case 0x0:
                    case 0x1:
                    case 0x2:
                        message.Write(payload, 0, payload.Length);
                        if (fin)
                        {
                            string text = Encoding.UTF8.GetString(message.ToArray());
                            message.SetLength(0);
                            this.NewMessageReceived?.Invoke(session, text);
                        }
                        break;
                    case 0x8:
                        return CloseReason.ClientClosing;
                    case 0x9:
                        session.SendFrame(0xA, payload);
                        break;
                }
            }
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    return null;
                }
                read += n;
            }
            return buffer;
        }

        internal void OnSessionClosed(WebSocketSession session, CloseReason reason)
        {
            WebSocketSession removed;
            this.sessions.TryRemove(session.SessionID, out removed);
            this.SessionClosed?.Invoke(session, reason);
        }
    }

    public class WebSocketSession
    {
        private readonly WebSocketServer server;
        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly object sendLock = new object();
        private int closed;

        internal WebSocketSession(WebSocketServer server, TcpClient client, NetworkStream stream)
        {
            this.server = server;
            this.client = client;
            this.stream = stream;
            this.SessionID = Guid.NewGuid().ToString();
        }

        public string SessionID { get; private set; }

        public void Send(string message)
        {
            this.SendFrame(0x1, Encoding.UTF8.GetBytes(message));
        }

        public void Close()
        {
            this.Close(CloseReason.ServerClosing);
        }

        internal void Close(CloseReason reason)
        {
            if (Interlocked.Exchange(ref this.closed, 1) == 1)
            {
                return;
            }

            try
            {
                this.SendFrame(0x8, new byte[0]);
            }
            catch (Exception)
            {
            }
            this.client.Close();
            this.server.OnSessionClosed(this, reason);
        }

        /// <summary>
        /// One unmasked frame with FIN set (a server masks nothing).
        /// </summary>
        internal void SendFrame(int opcode, byte[] payload)
        {
            var frame = new MemoryStream();
            frame.WriteByte((byte)(0x80 | opcode));
            if (payload.Length < 126)
            {
                frame.WriteByte((byte)payload.Length);
            }
            else if (payload.Length <= ushort.MaxValue)
            {
                frame.WriteByte(126);
                frame.WriteByte((byte)(payload.Length >> 8));
                frame.WriteByte((byte)payload.Length);
            }
            else
            {
                frame.WriteByte(127);
                for (int i = 7; i >= 0; i--)
                {
                    frame.WriteByte((byte)((long)payload.Length >> (8 * i)));
                }
            }
            frame.Write(payload, 0, payload.Length);

            lock (this.sendLock)
            {
                this.stream.Write(frame.GetBuffer(), 0, (int)frame.Length);
            }
        }
    }
}
