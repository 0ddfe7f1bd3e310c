using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using ArtOfTest.WebAii.Messaging.Http;
using Xunit;

namespace ArtOfTest.WebAii.HttpProxy.Tests
{
    /// <summary>
    /// The proxy started on 127.0.0.1, with requests sent through it to a local server.
    /// </summary>
    public class ProxyTests
    {
        private static AOTHttpProxy StartProxy(out int port)
        {
            port = Net.FreePort();
            AOTHttpProxy proxy = new AOTHttpProxy(IPAddress.Loopback, port);
            proxy.Start();
            return proxy;
        }

        // A local server answering with reply, and a started proxy, stopped after the test.
        private static void Through(Func<string, byte[]> reply, Action<LocalServer, AOTHttpProxy, int> test)
        {
            using (LocalServer server = new LocalServer(reply))
            {
                int port;
                AOTHttpProxy proxy = StartProxy(out port);
                try
                {
                    test(server, proxy, port);
                }
                finally
                {
                    proxy.Stop();
                }
            }
        }

        [Fact]
        public void RequestHandlerReadsAndChangesAHeader()
        {
            Through(head => LocalServer.Text("200 OK", "text/plain", "ok"), (server, proxy, port) =>
            {
                string seen = null;
                proxy.BeforeRequest += (sender, args) =>
                {
                    seen = args.Request.Headers.Get("X-Test");
                    args.Request.Headers["X-Test"] = "changed";
                };

                string answer = Net.Get(port, server.Port, "/page", "X-Test: original\r\n");

                Assert.StartsWith("HTTP/1.1 200 OK", answer);
                Assert.Equal("original", seen);
                Assert.Single(server.Requests);
                Assert.StartsWith("GET /page HTTP/1.1\r\n", server.Requests[0]);
                Assert.Contains("X-Test: changed\r\n", server.Requests[0]);
                Assert.DoesNotContain("Connection:", server.Requests[0]);
            });
        }

        [Fact]
        public void ResponseHandlerReadsTheBody()
        {
            Through(head => LocalServer.Text("200 OK", "text/html", "<p>from the server</p>"), (server, proxy, port) =>
            {
                string body = null;
                int status = 0;
                proxy.BeforeResponse += (sender, args) =>
                {
                    body = Encoding.UTF8.GetString(args.Response.Content);
                    status = args.Response.StatusCode;
                };

                string answer = Net.Get(port, server.Port, "/");

                Assert.Equal("<p>from the server</p>", body);
                Assert.Equal(200, status);
                Assert.EndsWith("\r\n\r\n<p>from the server</p>", answer);
            });
        }

        [Fact]
        public void RequestToAPortWhereNothingListensIsDroppedAndTheProxyGoesOn()
        {
            Through(head => LocalServer.Text("200 OK", "text/plain", "still here"), (server, proxy, port) =>
            {
                Assert.Equal(string.Empty, Net.Get(port, Net.FreePort(), "/"));
                Assert.EndsWith("still here", Net.Get(port, server.Port, "/"));
            });
        }

        [Fact]
        public void StartThatFailedOnABusyPortListensWhenCalledAgainOnceThePortIsFree()
        {
            using (LocalServer server = new LocalServer(head => LocalServer.Text("200 OK", "text/plain", "second start")))
            {
                int port = Net.FreePort();
                AOTHttpProxy proxy = new AOTHttpProxy(IPAddress.Loopback, port);
                TcpListener busy = new TcpListener(IPAddress.Loopback, port);
                busy.Start();
                proxy.Start();
                busy.Stop();
                try
                {
                    proxy.Start();
                    Assert.EndsWith("second start", Net.Get(port, server.Port, "/"));
                }
                finally
                {
                    proxy.Stop();
                }
            }
        }

        [Fact]
        public void ProgramRelaysUntilEnter()
        {
            using (LocalServer server = new LocalServer(head => LocalServer.Text("200 OK", "text/plain", "via the program")))
            {
                int port = Net.FreePort();
                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ArtOfTest.WebAii.HttpProxy.exe");
                bool mono = Type.GetType("Mono.Runtime") != null;
                ProcessStartInfo info = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + port + " 127.0.0.1")
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                };
                using (Process process = Process.Start(info))
                {
                    Assert.True(Net.WaitForListener(port), "the program did not listen on " + port);
                    Assert.EndsWith("via the program", Net.Get(port, server.Port, "/"));
                    process.StandardInput.WriteLine();
                    Assert.True(process.WaitForExit(90000)); // Mono's shutdown may wait for a parked thread-pool worker
                }
            }
        }

        [Theory]
        [InlineData("OPTIONS * HTTP/1.1\r\nHost: {0}\r\n", "HTTP/1.1 501 Not Implemented")]
        [InlineData("CONNECT {0} HTTP/1.1\r\nHost: {0}\r\n", "HTTP/1.1 501 Not Implemented")]
        [InlineData("GET / HTTP/1.1\r\n", "HTTP/1.1 400 Bad Request")]
        [InlineData("GET ftp://{0}/ HTTP/1.1\r\nHost: {0}\r\n", "HTTP/1.1 400 Bad Request")]
        [InlineData("POST http://{0}/ HTTP/1.1\r\nHost: {0}\r\nExpect: 100-continue\r\nContent-Length: 0\r\n", "HTTP/1.1 417 Expectation Failed")]
        public void RequestsTheProxyRefusesAreAnsweredByItAndNotForwarded(string request, string statusLine)
        {
            Through(head => LocalServer.Text("200 OK", "text/plain", "forwarded"), (server, proxy, port) =>
            {
                string answer = Net.Send(port, string.Format(request, "127.0.0.1:" + server.Port) + "Connection: close\r\n\r\n");
                Assert.StartsWith(statusLine + "\r\n", answer);
                Assert.Contains("Content-Length: 0\r\n", answer);
                Assert.Empty(server.Requests);
            });
        }

        [Fact]
        public void ChunkedResponseReachesHandlerAndBrowserAsOneBodyWithItsLength()
        {
            byte[] chunked = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nTransfer-Encoding: chunked\r\n\r\n5\r\nhello\r\n6\r\n world\r\n0\r\n\r\n");
            Through(head => chunked, (server, proxy, port) =>
            {
                string body = null;
                proxy.BeforeResponse += (sender, args) => body = Encoding.ASCII.GetString(args.Response.Content);

                string answer = Net.Get(port, server.Port, "/");

                Assert.Equal("hello world", body);
                Assert.DoesNotContain("Transfer-Encoding", answer);
                Assert.EndsWith("Content-Length: 11\r\n\r\nhello world", answer);
            });
        }

        [Fact]
        public void SecondRequestOnAConnectionReusesTheServerConnection()
        {
            Through(head => LocalServer.Text("200 OK", "text/plain", head.Substring(4, 2)), (server, proxy, port) =>
            {
                string host = "127.0.0.1:" + server.Port;
                using (TcpClient client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, port);
                    client.ReceiveTimeout = 10000;
                    StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII);
                    StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.ASCII);

                    writer.Write("GET http://" + host + "/a HTTP/1.1\r\nHost: " + host + "\r\n\r\n");
                    writer.Flush();
                    Assert.Equal("/a", ReadResponseBody(reader));

                    writer.Write("GET http://" + host + "/b HTTP/1.1\r\nHost: " + host + "\r\n\r\n");
                    writer.Flush();
                    Assert.Equal("/b", ReadResponseBody(reader));
                }
                Assert.Equal(2, server.Requests.Count);
                Assert.Equal(1, server.Connections);
            });
        }

        private static string ReadResponseBody(StreamReader reader)
        {
            int length = 0;
            string line;
            while ((line = reader.ReadLine()) != "")
            {
                if (line.StartsWith("Content-Length:"))
                {
                    length = Int32.Parse(line.Substring(15).Trim());
                }
            }
            char[] body = new char[length];
            reader.ReadBlock(body, 0, length);
            return new string(body);
        }

        [Fact]
        public void NextHopProxyFromSystemSettingsCarriesTheRequest()
        {
            using (LocalServer server = new LocalServer(head => LocalServer.Text("200 OK", "text/plain", "through two")))
            {
                int firstPort, secondPort;
                AOTHttpProxy first = StartProxy(out firstPort);
                AOTHttpProxy second = StartProxy(out secondPort);
                try
                {
                    int atSecond = 0;
                    second.BeforeRequest += (sender, args) => atSecond++;
                    first.SetNextHopProxy(new IEProxySettings
                    {
                        Flags = 2,
                        ProxyServerString = "ftp=127.0.0.1:1; HTTP=127.0.0.1:" + secondPort,
                    });

                    Assert.EndsWith("through two", Net.Get(firstPort, server.Port, "/x"));
                    Assert.Equal(1, atSecond);
                    Assert.StartsWith("GET /x HTTP/1.1", server.Requests[0]);
                }
                finally
                {
                    first.Stop();
                    second.Stop();
                }
            }
        }

        [Theory]
        [InlineData(0, "http=127.0.0.1:{0}")]
        [InlineData(2, "https=127.0.0.1:{0}")]
        public void NextHopIsIgnoredWithoutTheProxyFlagOrAnHttpEntry(int flags, string servers)
        {
            Through(head => LocalServer.Text("200 OK", "text/plain", "direct"), (server, proxy, port) =>
            {
                proxy.SetNextHopProxy(new IEProxySettings { Flags = flags, ProxyServerString = string.Format(servers, Net.FreePort()) });
                Assert.EndsWith("direct", Net.Get(port, server.Port, "/"));
            });
        }
    }
}
