using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Microsoft.Win32;

namespace ChromiumExample
{
    // Drives headless Chromium through the framework: a page served on 127.0.0.1, an input typed
    // into, a button whose script changes the page, and the changed text read back.
    //   mono ChromiumExample.exe [path to chromium] [extra chromium arguments]
    // The chromium path and arguments are the framework's ChromeExePath and ChromeArguments
    // settings (HKLM\SOFTWARE\Telerik\TestStudio); the example writes them first. Under Mono the
    // registry is a folder of files (MONO_REGISTRY_PATH), and the browser profile is made under
    // LocalApplicationData (XDG_DATA_HOME).
    class Program
    {
        const string Page =
            "<html><head><title>Greeter</title></head><body>" +
            "<input id='name' type='text'/>" +
            "<button id='greet' onclick=\"document.getElementById('greeting').textContent = 'Hello, ' + document.getElementById('name').value + '!'\">Greet</button>" +
            "<p id='greeting'>Nobody greeted yet</p>" +
            "</body></html>";

        static int Main(string[] args)
        {
            string chromium = args.Length > 0 ? args[0] : "/usr/bin/chromium";
            string arguments = args.Length > 1 ? args[1] : "--no-sandbox --disable-gpu --disable-background-networking --disable-component-update --disable-sync --no-first-run";
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Telerik\TestStudio", "ChromeExePath", chromium);
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Telerik\TestStudio", "ChromeArguments", arguments);

            using (HttpListener server = StartServer(out string url))
            {
                Settings settings = new Settings();
                settings.Web.DefaultBrowser = BrowserType.ChromeHeadless;
                settings.CreateLogFile = false;
                using (Manager manager = new Manager(settings))
                {
                    manager.Start();
                    manager.LaunchNewBrowser();
                    Browser browser = manager.ActiveBrowser;

                    browser.NavigateTo(url);
                    Element name = browser.Find.ById("name");
                    browser.Actions.SetText(name, "World");
                    browser.Actions.Click(browser.Find.ById("greet"));
                    browser.RefreshDomTree();
                    string greeting = browser.Find.ById("greeting").InnerText;
                    browser.Close();

                    Console.WriteLine("Page title: " + browser.PageTitle);
                    Console.WriteLine("Greeting: " + greeting);
                    return greeting == "Hello, World!" ? 0 : 1;
                }
            }
        }

        // Serves the page on a free port of 127.0.0.1 until disposed.
        static HttpListener StartServer(out string url)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            url = "http://127.0.0.1:" + port + "/";
            HttpListener server = new HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            server.BeginGetContext(Answer, server);
            return server;
        }

        // Answers one request with the page and waits for the next; no thread waits on the
        // listener, so nothing is left waiting once it is closed.
        static void Answer(IAsyncResult result)
        {
            HttpListener server = (HttpListener)result.AsyncState;
            try
            {
                HttpListenerContext context = server.EndGetContext(result);
                server.BeginGetContext(Answer, server);
                byte[] body = Encoding.UTF8.GetBytes(Page);
                context.Response.ContentType = "text/html; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The listener was closed.
            }
        }
    }
}
