using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Telerik.JustMock.DebugWindow.Service.Client;
using Telerik.JustMock.DebugWindow.Service.Model;
using Xunit;

namespace Telerik.JustMock.DebugWindow.Service.Tests
{
    public class HostTests
    {
        [Fact]
        public void HostOpensOneListenerPerNamedServiceAndKeepsRunning()
        {
            using (var host = new HostProcess(new[] { "TraceEventsPublishingService", "MockRepositorySubscriptionService" }))
            {
                Assert.True(host.WaitListening(30000), "host did not start");
                Thread.Sleep(500);
                Assert.False(host.Process.HasExited);
            }
        }

        /// <summary>
        /// Ctrl+C typed at the host's console (a terminal that script(1) gives it here) closes
        /// the services and ends the host with 0.
        /// </summary>
        [Fact]
        public void CtrlCAtTheConsoleClosesTheServicesAndExitsWithZero()
        {
            string servicesString = HostProcess.MakeServicesString(new[] { "TraceEventsPublishingService" });
            var startInfo = new ProcessStartInfo("script", "-qefc \"exec mono '" + HostProcess.HostPath + "' --services " + servicesString + "\" /dev/null")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            startInfo.EnvironmentVariables["MONO_TRACE_LISTENER"] = "Console.Out";
            // exec: without SHELL, script(1) runs /bin/sh, which would itself die of the SIGINT (exit 130).
            // Mono routes Ctrl+C to CancelKeyPress only on a terminal type it knows (not TERM=dumb, as CI may have).
            startInfo.EnvironmentVariables["TERM"] = "xterm";
            using (var host = new HostProcess(Process.Start(startInfo), AddressHelper.ServicesFromString(servicesString)))
            {
                var output = host.Process.StandardOutput.ReadToEndAsync();
                Assert.True(host.WaitListening(30000), "host did not start");

                host.Process.StandardInput.Write('\u0003');
                host.Process.StandardInput.Flush();

                Assert.True(host.Process.WaitForExit(30000), "host did not stop");
                Assert.Equal(0, host.Process.ExitCode);
                Assert.Contains("closed", output.Result);
                Assert.False(HostProcess.IsListening(host.Services.Values.Single()));
            }
        }

        /// <summary>
        /// Main returns the exception's HResult; the process exit status keeps its low byte.
        /// </summary>
        [Theory]
        [InlineData("--services NoSuchService:{0}", unchecked((int)0x80131577))] // KeyNotFoundException
        [InlineData("--port {0}", unchecked((int)0x80070057))] // ArgumentException: no --services
        public void HostRefusesABadCommandLine(string arguments, int hresult)
        {
            int port = AddressHelper.ServicesFromString(HostProcess.MakeServicesString(new[] { "x" }))["x"];
            using (var process = HostProcess.Start(string.Format(arguments, port)))
            {
                Assert.True(process.WaitForExit(90000)); // Mono's shutdown may wait for a parked thread-pool worker
                Assert.Equal(hresult & 0xFF, process.ExitCode);
                Assert.False(HostProcess.IsListening(port));
            }
        }

        [Fact]
        public void MonitorReportsAHostThatExitedOnceWhenRestartIsOff()
        {
            int port = AddressHelper.ServicesFromString(HostProcess.MakeServicesString(new[] { "x" }))["x"];

            // Not disposed: Dispose would write Ctrl+C to the input of the host that has exited.
            var monitor = new ServiceHostMonitor(HostProcess.HostPath, "--port " + port);
            int stops = 0;
            var stopped = new ManualResetEvent(false);
            monitor.ServiceStopped += (sender, e) => { Interlocked.Increment(ref stops); stopped.Set(); };

            // Without --services the host refuses its command line and exits.
            monitor.StartService(2000);

            Assert.True(stopped.WaitOne(90000), "no stop notice");
            Thread.Sleep(3000);
            Assert.Equal(1, stops);
        }

        [Fact]
        public void MonitorStartsTheHostAndReportsStartAndStop()
        {
            string servicesString = HostProcess.MakeServicesString(HostProcess.AllServices);
            var ports = AddressHelper.ServicesFromString(servicesString).Values.ToArray();

            using (var monitor = new ServiceHostMonitor(HostProcess.HostPath, "--services " + servicesString))
            {
                var started = new ManualResetEvent(false);
                var stopped = new ManualResetEvent(false);
                monitor.ServiceStarted += (sender, e) => started.Set();
                monitor.ServiceStopped += (sender, e) => stopped.Set();

                monitor.StartService(2000);

                Assert.True(started.WaitOne(0), "no start notice");
                var deadline = DateTime.UtcNow.AddSeconds(30);
                while (!ports.All(HostProcess.IsListening) && DateTime.UtcNow < deadline)
                {
                    Thread.Sleep(100);
                }

                Assert.True(ports.All(HostProcess.IsListening), "host services are not listening");

                // Ctrl+C written to the host's input does not stop it here, so the monitor kills
                // it after its 3000 ms grace.
                monitor.StopService();

                Assert.True(stopped.WaitOne(0), "no stop notice");
                Assert.Null(monitor.ServiceHost);
                Assert.DoesNotContain(ports, HostProcess.IsListening);
            }
        }
    }
}
