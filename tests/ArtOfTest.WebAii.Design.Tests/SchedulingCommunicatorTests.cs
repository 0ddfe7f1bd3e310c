using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The designer's channel to the scheduling server: opened when the server answers its ping, closed with the
    /// error otherwise. The server is a listener on 127.0.0.1 that answers the ping.
    /// </summary>
    public class SchedulingCommunicatorTests
    {
        [Fact]
        public void ChannelOpensWhenTheServerAnswersAndStaysClosedWhenNoneListens()
        {
            // The replies are read with the serialization types the designer indexes at its first JSON read or write
            // (a project's settings), which comes before it connects.
            new SerializerService().SerializeToJSON(new UserSettings());
            string url = string.Format("http://127.0.0.1:{0}/", FreePort());
            using (var server = new HttpListener())
            {
                server.Prefixes.Add(url);
                server.Start();
                Task.Run(() =>
                {
                    HttpListenerContext context = server.GetContext();
                    byte[] body = Encoding.UTF8.GetBytes("\"pong\"");
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                });

                Assert.NotNull(Communicator.OpenChannel(url));
                Assert.True(Communicator.IsSchedulingServiceChannelOpen);
                Assert.Equal(string.Empty, Communicator.SchedulingServiceChannelError);
            }

            Communicator.OpenChannel(string.Format("http://127.0.0.1:{0}/", FreePort()));

            Assert.False(Communicator.IsSchedulingServiceChannelOpen);
            Assert.NotEqual(string.Empty, Communicator.SchedulingServiceChannelError);
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
