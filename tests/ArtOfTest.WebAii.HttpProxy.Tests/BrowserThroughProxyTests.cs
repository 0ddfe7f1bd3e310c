using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using ArtOfTest.WebAii.Core;
using Xunit;

namespace ArtOfTest.WebAii.HttpProxy.Tests
{
    /// <summary>
    /// A headless Chromium launched by the Manager, with the framework's Chrome arguments (ChromeArguments) pointing it at
    /// the proxy: the page it shows comes through the proxy's handlers.
    /// </summary>
    public class BrowserThroughProxyTests
    {
        [Fact]
        public void ManagersBrowserLoadsAPageThroughTheProxy()
        {
            string root = Path.Combine(Path.GetTempPath(), "proxy-browser-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(root, "data"));

            using (LocalServer server = new LocalServer(head => LocalServer.Text("200 OK", "text/html",
                "<html><head><title>From the server</title></head><body>page</body></html>")))
            {
                int port;
                port = Net.FreePort();
                AOTHttpProxy proxy = new AOTHttpProxy(IPAddress.Loopback, port);
                proxy.Start();
                System.Collections.Generic.List<string> requested = new System.Collections.Generic.List<string>();
                proxy.BeforeRequest += (sender, args) => { lock (requested) requested.Add(args.Request.Uri); };
                proxy.BeforeResponse += (sender, args) =>
                {
                    if (args.Response.Content != null)
                    {
                        args.Response.Content = Encoding.UTF8.GetBytes(
                            Encoding.UTF8.GetString(args.Response.Content).Replace("From the server", "Changed by the proxy"));
                    }
                };

                // Chromium sends 127.0.0.1 past any proxy unless <-loopback> takes it off the bypass list.
                TestRegistry.Set("", "ChromeExePath", Environment.GetEnvironmentVariable("CHROMIUM") ?? "/usr/bin/chromium");
                TestRegistry.Set("", "ChromeArguments",
                    "--no-sandbox --disable-gpu --disable-background-networking --disable-component-update --disable-sync --no-first-run --proxy-server=http://127.0.0.1:" + port + " --proxy-bypass-list=<-loopback>");

                Settings settings = new Settings();
                settings.Web.DefaultBrowser = BrowserType.ChromeHeadless;
                settings.CreateLogFile = false;
                settings.ClientReadyTimeout = 30000;
                settings.ExecuteCommandTimeout = 30000;
                try
                {
                    using (Manager manager = new Manager(settings))
                    {
                        manager.Start();
                        manager.LaunchNewBrowser();
                        manager.ActiveBrowser.NavigateTo("http://127.0.0.1:" + server.Port + "/page");

                        Assert.Equal("Changed by the proxy", manager.ActiveBrowser.PageTitle);
                        Assert.Contains("/page", requested);
                        manager.ActiveBrowser.Close();
                    }
                }
                finally
                {
                    proxy.Stop();
                    EndProcessesOf(root);
                }
            }
        }

        // Ends whatever chromium processes of this profile outlive the browser.
        private static void EndProcessesOf(string root)
        {
            Thread.Sleep(500);
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                int pid;
                if (!int.TryParse(Path.GetFileName(dir), out pid))
                {
                    continue;
                }
                try
                {
                    if (File.ReadAllText(Path.Combine(dir, "cmdline")).Contains(root))
                    {
                        System.Diagnostics.Process.GetProcessById(pid).Kill();
                    }
                }
                catch (Exception)
                {
                }
            }
            try
            {
                Directory.Delete(root, true);
            }
            catch (Exception)
            {
            }
        }
    }
}
