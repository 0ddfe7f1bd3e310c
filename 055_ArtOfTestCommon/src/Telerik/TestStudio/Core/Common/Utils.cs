using System.Net;
using System.Net.Sockets;

namespace Telerik.TestStudio.Core.Common
{
    /// <summary>
    /// Helpers shared by the hosts that open a local port (hosts manager, PDF viewer server).
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// A TCP port on 127.0.0.1 that nothing listens on now, chosen by the system. The probe
        /// socket is closed again, so the port is free but not reserved.
        /// </summary>
        public static int GetFreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                return ((IPEndPoint)listener.LocalEndpoint).Port;
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>
        /// The lowest port from minPort to maxPort (both included) that can be bound on 127.0.0.1,
        /// or 0 when every port of the range is taken; callers then fall back to GetFreePort.
        /// </summary>
        public static int GetFreePortInRange(int minPort, int maxPort)
        {
            for (int port = minPort; port <= maxPort; port++)
            {
                var listener = new TcpListener(IPAddress.Loopback, port);
                try
                {
                    listener.Start();
                    return port;
                }
                catch (SocketException)
                {
                    // taken: try the next one
                }
                finally
                {
                    listener.Stop();
                }
            }
            return 0;
        }
    }
}
