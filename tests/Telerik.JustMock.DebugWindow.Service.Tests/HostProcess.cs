using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Telerik.JustMock.DebugWindow.Service.Tests
{
    /// <summary>
    /// Runs the service host exe from the test output folder under mono, with one free
    /// 127.0.0.1 port per service.
    /// </summary>
    internal sealed class HostProcess : IDisposable
    {
        internal static readonly string[] AllServices =
        {
            "TraceEventsPublishingService",
            "TraceEventsSubscriptionService",
            "MockRepositoryPublishingService",
            "MockRepositorySubscriptionService"
        };

        internal static string HostPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Telerik.JustMock.DebugWindow.Service.Host.exe"); }
        }

        internal static string MakeServicesString(IEnumerable<string> names)
        {
            return string.Join(";", names.Select(name => name + ":" + FreePort()));
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        internal static Process Start(string arguments)
        {
            var startInfo = new ProcessStartInfo("mono", "\"" + HostPath + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };
            startInfo.EnvironmentVariables["MONO_TRACE_LISTENER"] = "Console.Out";
            return Process.Start(startInfo);
        }

        internal HostProcess(IEnumerable<string> names)
        {
            var servicesString = MakeServicesString(names);
            this.Process = Start("--services " + servicesString);
            this.Services = Model.AddressHelper.ServicesFromString(servicesString);
        }

        internal HostProcess(Process process, Dictionary<string, int> services)
        {
            this.Process = process;
            this.Services = services;
        }

        internal Process Process { get; private set; }

        internal Dictionary<string, int> Services { get; private set; }

        internal string Address(string serviceName)
        {
            return Model.AddressHelper.MakeServiceAddress(serviceName, this.Services);
        }

        /// <summary>
        /// True once every service port accepts a connection, false if the host exits first.
        /// </summary>
        internal bool WaitListening(int millisecondsTimeout)
        {
            var deadline = DateTime.UtcNow.AddMilliseconds(millisecondsTimeout);
            while (DateTime.UtcNow < deadline && !this.Process.HasExited)
            {
                if (this.Services.Values.All(IsListening))
                {
                    return true;
                }

                Thread.Sleep(100);
            }

            return false;
        }

        internal static bool IsListening(int port)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, port);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public void Dispose()
        {
            if (!this.Process.HasExited)
            {
                this.Process.Kill();
                this.Process.WaitForExit(5000);
            }

            this.Process.Dispose();
        }
    }
}
