using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Telerik.TestingFramework.Net;
using Xunit;

namespace Telerik.TestingFramework.Tests
{
    public class HttpUtilitiesTests
    {
        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// A server on 127.0.0.1 answers with a gzip body and cookies; the client reads the raw
        /// response and decodes it with the utilities, as a proxy does.
        /// </summary>
        [Fact]
        public void ResponseFromLocalServerIsDecodedAndItsCookiesParsed()
        {
            string prefix = "http://127.0.0.1:" + FreePort() + "/";
            using (var server = new HttpListener())
            {
                server.Prefixes.Add(prefix);
                server.Start();
                Task serving = Task.Run(() =>
                {
                    var context = server.GetContext();
                    byte[] body = HttpUtilities.EncodeHttpContent("gzip", new MemoryStream(Encoding.UTF8.GetBytes("query=" + context.Request.Url.Query))).ToArray();
                    context.Response.AddHeader("Content-Encoding", "gzip");
                    context.Response.AddHeader("X-Cookies", "session=abc123; theme = dark;; flag");
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                });

                var request = (HttpWebRequest)WebRequest.Create(prefix + "page?a=1&b=x%20y");
                request.Proxy = null;
                request.KeepAlive = false;
                request.AutomaticDecompression = DecompressionMethods.None;
                using (var response = (HttpWebResponse)request.GetResponse())
                using (var raw = new MemoryStream())
                {
                    HttpUtilities.CopyStream(response.GetResponseStream(), raw);
                    string text = Encoding.UTF8.GetString(HttpUtilities.DecodeHttpContent(response.Headers["Content-Encoding"], raw).ToArray());
                    Assert.Equal("query=?a=1&b=x%20y", text);

                    var parameters = HttpUtilities.ExtractUriParameters(text.Substring("query=".Length));
                    Assert.Equal("1", parameters["a"]);
                    Assert.Equal("x y", parameters["b"]);

                    var cookies = HttpUtilities.ParseCookies(response.Headers["X-Cookies"]);
                    Assert.Equal(3, cookies.Count);
                    Assert.Equal("abc123", cookies[0].Value);
                    Assert.Equal("theme", cookies[1].Name);
                    Assert.Equal("dark", cookies[1].Value);
                    Assert.Equal("flag", cookies[2].Name);
                    Assert.Equal("", cookies[2].Value);
                }
                Assert.True(serving.Wait(TimeSpan.FromSeconds(10)));
            }
        }

        [Theory]
        [InlineData("deflate")]
        [InlineData("x-gzip")]
        [InlineData("")]
        public void EncodingRoundTrips(string encoding)
        {
            var encoded = HttpUtilities.EncodeHttpContent(encoding, new MemoryStream(Encoding.ASCII.GetBytes("payload payload payload")));
            // only the empty encoding passes the bytes through as they are
            Assert.Equal(encoding == "", Encoding.ASCII.GetString(encoded.ToArray()) == "payload payload payload");
            var decoded = HttpUtilities.DecodeHttpContent(encoding, encoded);
            Assert.Equal("payload payload payload", Encoding.ASCII.GetString(decoded.ToArray()));
        }

        [Fact]
        public void UnsupportedEncodingThrows()
        {
            Assert.Throws<NotImplementedException>(() => HttpUtilities.DecodeHttpContent("compress", new MemoryStream()));
            Assert.Throws<NotImplementedException>(() => HttpUtilities.EncodeHttpContent("br", new MemoryStream()));
        }

        [Theory]
        [InlineData("www.example.test", null, true)]
        [InlineData("www.example.test", ".example.test", true)]
        [InlineData("example.test", "example.test", true)]
        [InlineData("badexample.test", "example.test", false)]
        [InlineData("example.test", "other.test", false)]
        public void CookieDomainRules(string host, string domain, bool expected)
        {
            Assert.Equal(expected, HttpUtilities.CanHostUseCookie(host, domain));
        }

        [Fact]
        public void CookieTimesAreReadAsUtc()
        {
            var time = HttpUtilities.ParseCookieTime("Wed, 09-Jun-2021 10:18:14 GMT");
            Assert.Equal(new DateTime(2021, 6, 9, 10, 18, 14, DateTimeKind.Utc), time);
            Assert.Equal(DateTimeKind.Utc, time.Kind);
            Assert.Throws<ArgumentException>(() => HttpUtilities.ParseCookieTime("yesterday"));
        }

        [Fact]
        public void CookieTimesWithSpacesAreRead()
        {
            Assert.Equal(new DateTime(2021, 6, 9, 10, 18, 14, DateTimeKind.Utc), HttpUtilities.ParseCookieTime("Wed, 09 Jun 2021 10:18:14 GMT"));
        }

        [Fact]
        public void DuplicateAndEmptyUriParametersAreDropped()
        {
            var parameters = HttpUtilities.ExtractUriParameters("http://h/p?x=1&&x=2&y=&z");
            Assert.Equal(3, parameters.Count);
            Assert.Equal("1", parameters["x"]);
            Assert.Equal("", parameters["y"]);
            Assert.Equal("", parameters["z"]);
            Assert.Empty(HttpUtilities.ExtractUriParameters("http://h/p?"));
        }
    }
}
