using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Win32;

namespace ArtOfTest.WebAii.Design.Execution.Tests
{
    // A project folder for the engine's runs, a page server on 127.0.0.1 and the framework's settings for headless
    // Chromium (the registry, which Mono keeps in files, and the browser profile live in a temporary folder); every
    // chromium process started from that folder is ended when the fixture is disposed.
    public sealed class EngineFixture : IDisposable
    {
        private readonly HttpListener _server;
        private readonly Dictionary<string, string> _pages = new Dictionary<string, string>();

        public EngineFixture()
        {
            Root = Path.Combine(Path.GetTempPath(), "engine-tests-" + Guid.NewGuid().ToString("N"));
            ProjectFolder = Path.Combine(Root, "Project");
            Directory.CreateDirectory(Path.Combine(ProjectFolder, "bin"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
            string chromium = Environment.GetEnvironmentVariable("CHROMIUM") ?? "/usr/bin/chromium";
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Telerik\TestStudio", "ChromeExePath", chromium);
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Telerik\TestStudio", "ChromeArguments", "--no-sandbox --disable-gpu");

            BaseUrl = "http://127.0.0.1:" + FreePort() + "/";
            _server = new HttpListener();
            _server.Prefixes.Add(BaseUrl);
            _server.Start();
            _server.BeginGetContext(Answer, null);
        }

        public string Root { get; }

        public string ProjectFolder { get; }

        public string BaseUrl { get; }

        // Serves the markup at BaseUrl + name.
        public string AddPage(string name, string html)
        {
            lock (_pages)
            {
                _pages[name] = html;
            }
            return BaseUrl + name;
        }

        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void Answer(IAsyncResult result)
        {
            try
            {
                HttpListenerContext context = _server.EndGetContext(result);
                _server.BeginGetContext(Answer, null);
                string html;
                lock (_pages)
                {
                    _pages.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out html);
                }
                context.Response.StatusCode = html == null ? 404 : 200;
                byte[] body = Encoding.UTF8.GetBytes(html ?? "<html><body>Not found</body></html>");
                context.Response.ContentType = "text/html; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The server stopped.
            }
        }

        public void Dispose()
        {
            _server.Close();
            DateTime deadline = DateTime.UtcNow.AddSeconds(10);
            while (ChromiumProcesses().Any() && DateTime.UtcNow < deadline)
            {
                Thread.Sleep(200);
            }
            foreach (int pid in ChromiumProcesses())
            {
                try
                {
                    System.Diagnostics.Process.GetProcessById(pid).Kill();
                }
                catch (Exception)
                {
                }
            }
            try
            {
                Directory.Delete(Root, true);
            }
            catch (Exception)
            {
            }
        }

        // The processes whose command line names this fixture's folder.
        private IEnumerable<int> ChromiumProcesses()
        {
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                int pid;
                if (!int.TryParse(Path.GetFileName(dir), out pid))
                {
                    continue;
                }
                string commandLine;
                try
                {
                    commandLine = File.ReadAllText(Path.Combine(dir, "cmdline"));
                }
                catch (Exception)
                {
                    continue;
                }
                if (commandLine.Contains(Root))
                {
                    yield return pid;
                }
            }
        }
    }
}
