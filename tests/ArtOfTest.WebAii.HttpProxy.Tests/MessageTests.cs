using System;
using System.Text;
using ArtOfTest.WebAii.Messaging.Http;
using Xunit;

namespace ArtOfTest.WebAii.HttpProxy.Tests
{
    /// <summary>
    /// The message rules the proxy rests on: where a message ends, connection options, request targets.
    /// </summary>
    public class MessageTests
    {
        private static byte[] B(string s)
        {
            return Encoding.ASCII.GetBytes(s);
        }

        [Theory]
        [InlineData("GET / HTTP/1.1\r\nHost: a\r\n", false, 0)]
        [InlineData("GET / HTTP/1.1\r\nHost: a\r\n\r\nGET /next", true, 27)]
        [InlineData("POST / HTTP/1.1\r\nContent-Length: 4\r\n\r\nab", false, 0)]
        [InlineData("POST / HTTP/1.1\r\nContent-Length: 4\r\n\r\nabcdGET", true, 42)]
        [InlineData("POST / HTTP/1.1\r\nTransfer-Encoding: chunked\r\n\r\n2\r\nab\r\n", false, 0)]
        [InlineData("POST / HTTP/1.1\r\nTransfer-Encoding: chunked\r\n\r\n2\r\nab\r\n0\r\n\r\nX", true, 59)]
        public void RequestEndsAfterItsHeadersOrItsFramedBody(string text, bool complete, int length)
        {
            int found;
            Assert.Equal(complete, HttpParser.ContainsCompleteRequest(B(text), 0, text.Length, false, out found));
            Assert.Equal(length, found);
        }

        [Theory]
        [InlineData("HTTP/1.1 200 OK\r\nContent-Length: 50\r\n\r\n", "HEAD", false, true, 39)]
        [InlineData("HTTP/1.1 304 Not Modified\r\n\r\n", "GET", false, true, 29)]
        [InlineData("HTTP/1.1 200 OK\r\nContent-Length: 2\r\n\r\nab", "GET", false, true, 40)]
        [InlineData("HTTP/1.0 200 OK\r\n\r\nuntil close", "GET", false, false, 0)]
        [InlineData("HTTP/1.0 200 OK\r\n\r\nuntil close", "GET", true, true, 30)]
        public void ResponseEndsByMethodStatusLengthOrClose(string text, string method, bool last, bool complete, int length)
        {
            int found;
            Assert.Equal(complete, HttpParser.ContainsCompleteResponse(B(text), 0, text.Length, method, last, out found));
            Assert.Equal(length, found);
        }

        [Theory]
        [InlineData("HTTP/1.1", "Connection: close\r\n", true)]
        [InlineData("HTTP/1.1", "Proxy-Connection: Close\r\n", true)]
        [InlineData("HTTP/1.1", "", false)]
        [InlineData("HTTP/1.0", "", true)]
        [InlineData("HTTP/1.0", "Connection: keep-alive\r\n", false)]
        public void CloseOptionIsReadBeforeHopByHopFieldsAreRemoved(string version, string field, bool close)
        {
            HttpRequest request = new HttpRequest(B("GET / " + version + "\r\nHost: a\r\n" + field + "Keep-Alive: 5\r\n\r\n"));
            request.Initialize();
            request.CleanUpConnectionOptions();

            Assert.Equal(close, request.HasCloseConnectionOption);
            Assert.Equal(new[] { "Host" }, request.Headers.AllKeys);
        }

        [Theory]
        [InlineData("http://example.test:8080/p?q=1", "h", false, true, "/p?q=1", "example.test:8080")]
        [InlineData("/p", "example.test", true, true, "http://example.test/p", "example.test")]
        [InlineData("ftp://example.test/", "example.test", false, false, "ftp://example.test/", "example.test")]
        public void TargetIsMadeRelativeForServersAndAbsoluteForNextHop(string target, string host, bool nextHop, bool ok, string uri, string hostAfter)
        {
            HttpRequest request = new HttpRequest(B("GET " + target + " HTTP/1.1\r\nHost: " + host + "\r\n\r\n"));
            request.Initialize();

            Assert.Equal(ok, request.NormalizeNextHopUriForProxy(nextHop));
            Assert.Equal(uri, request.Uri);
            Assert.Equal(hostAfter, request.Headers.Get("Host"));
        }

        [Theory]
        [InlineData("text/html", "text/html", true)]
        [InlineData("TEXT/HTML", "text/html", true)]
        [InlineData("text/html; charset=utf-8", "text/html", false)]
        [InlineData("text/css", "text/html", false)]
        public void ResponseEntityFilterMatchesWholeContentType(string contentType, string wanted, bool match)
        {
            HttpResponse response = new HttpResponse(B("HTTP/1.1 200 OK\r\nContent-Type: " + contentType + "\r\nContent-Length: 1\r\n\r\nx"), null);
            response.Initialize(false);

            Assert.Equal(match, AOTHttpProxy.ResponseEntityOfType(wanted, "image/png")(response));
        }

        [Fact]
        public void ResponseEntityFilterNeedsContentAndRefusesNullTypes()
        {
            HttpResponse response = new HttpResponse(B("HTTP/1.1 204 No Content\r\nContent-Type: text/html\r\n\r\n"), null);
            response.Initialize(false);

            Assert.False(AOTHttpProxy.ResponseEntityOfType("text/html")(response));
            Assert.Throws<ArgumentException>(() => AOTHttpProxy.ResponseEntityOfType("text/html", null));
        }

        [Fact]
        public void ByteQueueKeepsToItsCapacityAndItsContents()
        {
            ByteQueue queue = ByteQueue.Create(4);
            queue.Enqueue(B("abc"));

            Assert.Throws<InvalidOperationException>(() => queue.Enqueue(B("de")));
            Assert.Throws<IndexOutOfRangeException>(() => queue.Dequeue(4));
            Assert.Equal(B("ab"), queue.Dequeue(2));
            Assert.Equal(B("c"), queue.Peek());
        }
    }
}
