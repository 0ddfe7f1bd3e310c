using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Win32;

namespace Tests.Shared
{
    // A temporary folder with the framework's settings for headless Chromium (the registry, which Mono keeps in files
    // under MONO_REGISTRY_PATH, and the browser profile under XDG_DATA_HOME; processes started later inherit both), and
    // a page server on 127.0.0.1. Every process whose command line names the folder (the browsers started from its
    // profile) is ended when the host is disposed.
    public class ChromiumHost : IDisposable
    {
        private readonly HttpListener _server;
        private readonly Dictionary<string, string> _pages = new Dictionary<string, string>();

        public ChromiumHost(string name)
        {
            Root = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
            string chromium = Environment.GetEnvironmentVariable("CHROMIUM") ?? "/usr/bin/chromium";
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Telerik\TestStudio", "ChromeExePath", chromium);
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Telerik\TestStudio", "ChromeArguments", "--no-sandbox --disable-gpu --disable-background-networking --disable-component-update --disable-sync --no-first-run");

            BaseUrl = "http://127.0.0.1:" + FreePort() + "/";
            _server = new HttpListener();
            _server.Prefixes.Add(BaseUrl);
            _server.Start();
            _server.BeginGetContext(Answer, null);
        }

        public string Root { get; }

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

        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        // The example project (examples/RunnerProject), found above the tests' folder.
        public static string ExampleFolder()
        {
            for (string folder = AppDomain.CurrentDomain.BaseDirectory; folder != null; folder = Path.GetDirectoryName(folder))
            {
                string example = Path.Combine(folder, "examples", "RunnerProject");
                if (Directory.Exists(example))
                    return example;
            }
            throw new DirectoryNotFoundException("examples/RunnerProject");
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

        public virtual void Dispose()
        {
            _server.Close();

            // Closing a browser's main tab ends its session; whatever is left of the folder's processes after a
            // while is ended here.
            DateTime deadline = DateTime.UtcNow.AddSeconds(10);
            while (LeftProcesses().Any() && DateTime.UtcNow < deadline)
            {
                Thread.Sleep(200);
            }
            foreach (int pid in LeftProcesses())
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

        // The processes whose command line names the folder.
        private IEnumerable<int> LeftProcesses()
        {
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                int pid;
                string commandLine;
                try
                {
                    if (!int.TryParse(Path.GetFileName(dir), out pid))
                        continue;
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
