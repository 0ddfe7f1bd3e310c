using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;

namespace ArtOfTest.WebAii.Tests
{
    // A browser for the tests: it answers the framework's commands from pages held in memory, the
    // way a browser answers over its connection (the document markup, readiness, navigation), and
    // keeps every command it was sent.
    public class PageBrowser : Browser
    {
        private readonly Dictionary<string, string> _pages = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private string _currentUrl = string.Empty;

        public PageBrowser(string clientId, Manager manager)
            : this(clientId, manager, BrowserType.Chrome, false)
        {
        }

        public PageBrowser(string clientId, Manager manager, BrowserType browserType, bool isDialog)
            : base(clientId, browserType, "1.0", manager, IntPtr.Zero, false, null, false, isDialog, false)
        {
        }

        public List<BrowserCommand> Sent { get; } = new List<BrowserCommand>();

        // Answers the page's readiness with this; the tests make a page that never loads.
        public Func<bool> Ready { get; set; } = () => true;

        // What a script returns.
        public Func<string, string> Script { get; set; } = s => string.Empty;

        // A command the browser fails to run.
        public BrowserActionType FailingAction { get; set; } = BrowserActionType.NotSet;

        public void AddPage(string url, string html)
        {
            _pages[url] = html;
        }

        public void Show(string url)
        {
            _currentUrl = url;
        }

        public override BrowserCommand ExecuteCommand(BrowserCommand request, bool performDomRefresh, bool waitUntilReady)
        {
            Sent.Add(request);
            BrowserCommand response = new BrowserCommand(request.CommandType, request.InformationType, request.ActionType, request.Data, request.Target);

            if (request.CommandType == BrowserCommandType.Information)
            {
                switch (request.InformationType)
                {
                    case BrowserInformationType.DocumentMarkup:
                        string html;
                        _pages.TryGetValue(_currentUrl, out html);
                        response.Response = _currentUrl + "@@URL@@" + (html ?? string.Empty);
                        break;
                    case BrowserInformationType.IsReady:
                        response.Response = Ready().ToString();
                        break;
                }
            }
            else if (request.ActionType == FailingAction)
            {
                response.InError = true;
                response.Response = "Failed on purpose";
            }
            else if (request.ActionType == BrowserActionType.NavigateTo)
            {
                _currentUrl = request.Data;
            }
            else if (request.ActionType == BrowserActionType.InvokeJsFunction)
            {
                response.Response = Script(request.Data);
            }

            CompleteCommand(performDomRefresh, waitUntilReady);
            return response;
        }
    }

    // Starts PageBrowsers for the Manager, the way the DevTools connection starts browser sessions.
    internal class PageBrowserProcessor : ICommandProcessor
    {
        private int _count;

        public List<PageBrowser> Started { get; } = new List<PageBrowser>();

        public Action<PageBrowser> Setup { get; set; } = b => { };

        public Task StartSession(Manager manager, BrowserType browserType, bool startInWindowMode, bool reuseUserData)
        {
            return Task.Run(() =>
            {
                PageBrowser browser = new PageBrowser("client" + (++_count), manager);
                Setup(browser);
                Started.Add(browser);
                manager.OnClientConnected(new ClientConnectParams(browser.ClientId, BrowserTypeTransport.Chrome, "1.0", IntPtr.Zero, false, false, true) { WindowId = _count }, browser);
            });
        }
    }
}
