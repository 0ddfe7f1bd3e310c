using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ArtOfTest.WebAii.Core;
using Microsoft.Win32;

namespace ArtOfTest.WebAii.Chromium.Tests
{
    // One headless Chromium for the tests of a class, launched by the framework's own launch code,
    // and a page server on 127.0.0.1. The framework's settings (the registry, which Mono keeps in
    // files) and the browser profile (under LocalApplicationData) live in a temporary folder, and
    // every chromium process started from that profile is ended when the fixture is disposed.
    public sealed class ChromiumFixture : IDisposable
    {
        private readonly string _root;
        private readonly HttpListener _server;
        private readonly Dictionary<string, string> _pages = new Dictionary<string, string>();

        public ChromiumFixture()
        {
            _root = Path.Combine(Path.GetTempPath(), "chromium-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_root);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(_root, "registry"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(_root, "data"));
            string chromium = Environment.GetEnvironmentVariable("CHROMIUM") ?? "/usr/bin/chromium";
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Telerik\TestStudio", "ChromeExePath", chromium);
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Telerik\TestStudio", "ChromeArguments", "--no-sandbox --disable-gpu");

            BaseUrl = "http://127.0.0.1:" + FreePort() + "/";
            _server = new HttpListener();
            _server.Prefixes.Add(BaseUrl);
            _server.Start();
            _server.BeginGetContext(Answer, null);

            Settings settings = new Settings();
            settings.Web.DefaultBrowser = BrowserType.ChromeHeadless;
            settings.CreateLogFile = false;
            settings.ClientReadyTimeout = 30000;
            settings.ExecuteCommandTimeout = 30000;
            Manager = new Manager(settings);
            Manager.Start();
            Manager.LaunchNewBrowser();
            Browser = Manager.ActiveBrowser;
        }

        public string BaseUrl { get; }

        public Manager Manager { get; }

        public Browser Browser { get; }

        // Serves the markup at BaseUrl + name.
        public string AddPage(string name, string html)
        {
            lock (_pages)
            {
                _pages[name] = html;
            }
            return BaseUrl + name;
        }

        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        // Answers one request and waits for the next; no thread is left waiting on the closed server.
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
            Manager.Dispose();
            _server.Close();

            // Closing the browser's main tab ends its session; whatever is left of the profile's
            // processes after a while is ended here.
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
                Directory.Delete(_root, true);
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
                if (commandLine.Contains(_root))
                {
                    yield return pid;
                }
            }
        }
    }
}
