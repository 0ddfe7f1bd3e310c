using System;
using System.IO;
using System.Linq;
using System.Text;
using ArtOfTest.WebAii.Messaging.Http;
using Ionic.Zip;
using Xunit;

namespace ArtOfTest.WebAii.HttpProxy.Tests
{
    /// <summary>
    /// A saved traffic log (a zip of raw/N_c.txt requests, raw/N_s.txt responses and raw/N_m.xml
    /// timers) read back as request and response pairs.
    /// </summary>
    public class TrafficLogTests
    {
        [Fact]
        public void LogIsReadAsPairsInSessionOrderSkippingIncompleteSessions()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".saz");
            try
            {
                using (ZipFile zip = new ZipFile())
                {
                    AddSession(zip, "2", "/second", "two");
                    AddSession(zip, "1", "/first", "one");
                    zip.AddEntry("raw/3_c.txt", Encoding.ASCII.GetBytes("GET /no-response HTTP/1.1\r\nHost: a\r\n\r\n"));
                    zip.Save(path);
                }

                HttpRequestResponsePair[] pairs = HttpRequestResponsePair.ImportFiddlerLog(path).ToArray();

                Assert.Equal(new[] { "/first", "/second" }, pairs.Select(p => p.HttpRequest.Uri));
                Assert.Equal("one", Encoding.ASCII.GetString(pairs[0].HttpResponse.Content));
                Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), pairs[0].HttpRequest.Timestamp);
                Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 6), pairs[0].HttpResponse.Timestamp);
            }
            finally
            {
                File.Delete(path);
            }
        }

        private static void AddSession(ZipFile zip, string id, string path, string body)
        {
            zip.AddEntry("raw/" + id + "_c.txt", Encoding.ASCII.GetBytes("GET " + path + " HTTP/1.1\r\nHost: a\r\n\r\n"));
            zip.AddEntry("raw/" + id + "_s.txt", Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\n\r\n" + body));
            zip.AddEntry("raw/" + id + "_m.xml", Encoding.ASCII.GetBytes(
                "<Session><SessionTimers ClientDoneRequest=\"2020-01-02T03:04:05\" ServerDoneResponse=\"2020-01-02T03:04:06\" /></Session>"));
        }
    }
}
