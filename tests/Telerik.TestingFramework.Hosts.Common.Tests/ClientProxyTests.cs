using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using Telerik.TestingFramework.Hosts.Common;
using Xunit;

namespace Telerik.TestingFramework.Hosts.Common.Tests
{
    public class ClientProxyTests
    {
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        private class PdfViewerServerHost : IPDFViewerServerHost
        {
            public bool Stopped;
            public int GetPort() { return 4711; }
            public void Stop() { this.Stopped = true; }
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void Proxy_CallsTheHostThroughOneSharedChannel()
        {
            var service = new PdfViewerServerHost();
            var address = new Uri("http://127.0.0.1:" + FreePort() + "/PdfViewerServer");
            var host = new ServiceHost(service, address);
            host.AddServiceEndpoint(typeof(IPDFViewerServerHost), new BasicHttpBinding(), "");
            host.Open();
            try
            {
                var client = new ClientProxy<IPDFViewerServerHost>(new BasicHttpBinding(), new EndpointAddress(address));

                Assert.Same(client.Proxy, client.Proxy);
                Assert.Equal(4711, client.Proxy.GetPort());
                client.Proxy.Stop();
                Assert.True(service.Stopped);
                client.Close();
            }
            finally
            {
                host.Close();
            }
        }
    }
}
