using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ArtOfTest.WebAii.HttpProxy.Tests
{
    /// <summary>
    /// Origin server on 127.0.0.1 for the tests: records the head of each request it gets and
    /// answers it with the bytes the test gives; keeps each connection until the peer closes it.
    /// </summary>
    internal sealed class LocalServer : IDisposable
    {
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Func<string, byte[]> _reply;
        public readonly List<string> Requests = new List<string>();
        public int Connections;

        public LocalServer(Func<string, byte[]> reply)
        {
            _reply = reply;
            _listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        public static byte[] Text(string status, string contentType, string body)
        {
            return Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + contentType
                + "\r\nContent-Length: " + body.Length + "\r\n\r\n" + body);
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    Socket s = _listener.AcceptSocket();
                    Interlocked.Increment(ref Connections);
                    new Thread(() => Serve(s)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
                // listener stopped
            }
        }

        private void Serve(Socket s)
        {
            try
            {
                string pending = string.Empty;
                byte[] buffer = new byte[4096];
                while (true)
                {
                    int end = pending.IndexOf("\r\n\r\n");
                    if (end < 0)
                    {
                        int n = s.Receive(buffer);
                        if (n == 0)
                        {
                            break;
                        }
                        pending += Encoding.ASCII.GetString(buffer, 0, n);
                        continue;
                    }
                    string head = pending.Substring(0, end + 4);
                    pending = pending.Substring(end + 4);
                    lock (Requests)
                    {
                        Requests.Add(head);
                    }
                    s.Send(_reply(head));
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                s.Close();
            }
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }

    /// <summary>
    /// The framework's settings live in the registry, which Mono keeps as files under MONO_REGISTRY_PATH; the tests
    /// keep theirs in one temporary folder, reused by later runs.
    /// </summary>
    internal static class TestRegistry
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "ArtOfTest.WebAii.HttpProxy.Tests-registry");

        static TestRegistry()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Root);
        }

        public static void Set(string key, string name, string value)
        {
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Telerik\TestStudio" + key, name, value);
        }
    }

    internal static class Net
    {
        public static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public static bool WaitForListener(int port)
        {
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        client.Connect(IPAddress.Loopback, port);
                        return true;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            return false;
        }

        /// <summary>
        /// Sends raw request text to the proxy and reads until the proxy closes the connection.
        /// </summary>
        public static string Send(int proxyPort, string request)
        {
            using (TcpClient client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, proxyPort);
                client.ReceiveTimeout = 10000;
                NetworkStream stream = client.GetStream();
                byte[] bytes = Encoding.ASCII.GetBytes(request);
                stream.Write(bytes, 0, bytes.Length);
                StringBuilder sb = new StringBuilder();
                byte[] buffer = new byte[4096];
                int n;
                try
                {
                    while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        sb.Append(Encoding.ASCII.GetString(buffer, 0, n));
                    }
                }
                catch (System.IO.IOException)
                {
                    // reset by the proxy: what arrived so far is the answer
                }
                return sb.ToString();
            }
        }

        public static string Get(int proxyPort, int serverPort, string path, string extraHeaders = "")
        {
            return Send(proxyPort, "GET http://127.0.0.1:" + serverPort + path + " HTTP/1.1\r\nHost: 127.0.0.1:" + serverPort
                + "\r\n" + extraHeaders + "Connection: close\r\n\r\n");
        }
    }
}
