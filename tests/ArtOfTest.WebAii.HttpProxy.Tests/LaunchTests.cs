using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Messaging.Http;
using Xunit;

namespace ArtOfTest.WebAii.HttpProxy.Tests
{
    /// <summary>
    /// The framework finds the proxy program under its install folder's bin and runs it with
    /// InstallCertificate, as its settings page does.
    /// </summary>
    public class LaunchTests
    {
        private static readonly string FrameworkKey = @"\Frameworks\WebAii " + new Version(VersionConstants.DesignerVersion).ToString(2);

        [Fact]
        public void FrameworkFindsTheProxyUnderItsInstallPathAndRunsItToInstallTheCertificate()
        {
            string install = Path.Combine(Path.GetTempPath(), "proxy-install-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(install, "bin"));
            try
            {
                TestRegistry.Set(FrameworkKey, "InstallPath", install);
                Assert.Throws<ArgumentException>(() => HttpProxyConstants.ExecutablePath());

                string exe = Path.Combine(install, "bin", "ArtOfTest.WebAii.HttpProxy.exe");
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ArtOfTest.WebAii.HttpProxy.exe"), exe);
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ArtOfTest.WebAii.dll"), Path.Combine(install, "bin", "ArtOfTest.WebAii.dll"));
                Assert.Equal(exe, HttpProxyConstants.ExecutablePath());

                bool mono = Type.GetType("Mono.Runtime") != null;
                ProcessStartInfo info = new ProcessStartInfo(mono ? "mono" : exe,
                    (mono ? "\"" + exe + "\" " : "") + HttpProxyConstants.InstallCertificateArg) { UseShellExecute = false };
                using (Process process = Process.Start(info))
                {
                    Assert.True(process.WaitForExit(90000)); // Mono's shutdown may wait for a parked thread-pool worker
                    Assert.Equal(0, process.ExitCode);
                }

                TestRegistry.Set(FrameworkKey, "InstallPath", " ");
                Assert.Throws<InvalidOperationException>(() => HttpProxyConstants.ExecutablePath());
            }
            finally
            {
                Directory.Delete(install, true);
            }
        }

        /// <summary>
        /// A manager's proxy manager runs the proxy program found under the install folder on its port until it is stopped
        /// (the traffic recorder and profiled runs start it so).
        /// </summary>
        [Fact]
        public void ProxyManagerRunsTheProxyProgramUntilStopped()
        {
            string install = Path.Combine(Path.GetTempPath(), "proxy-install-" + Guid.NewGuid().ToString("N"));
            string bin = Path.Combine(install, "bin");
            Directory.CreateDirectory(bin);
            try
            {
                foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.*"))
                {
                    if (file.EndsWith(".dll") || file.EndsWith(".exe"))
                    {
                        File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));
                    }
                }
                TestRegistry.Set(FrameworkKey, "InstallPath", install);

                ArtOfTest.WebAii.Core.Settings settings = new ArtOfTest.WebAii.Core.Settings();
                settings.CreateLogFile = false;
                int port = Net.FreePort();
                HttpProxyManager proxy = new HttpProxyManager(new ArtOfTest.WebAii.Core.Manager(settings), port);
                using (LocalServer server = new LocalServer(head => LocalServer.Text("200 OK", "text/plain", "through")))
                {
                    proxy.Start(true);
                    try
                    {
                        Assert.StartsWith("HTTP/1.1 200 OK", Net.Get(port, server.Port, "/page", ""));
                    }
                    finally
                    {
                        proxy.Stop();
                    }
                }
                Assert.Throws<SocketException>(() => new System.Net.Sockets.TcpClient().Connect(System.Net.IPAddress.Loopback, port));
            }
            finally
            {
                TestRegistry.Set(FrameworkKey, "InstallPath", " ");
                Directory.Delete(install, true);
            }
        }
    }
}
