/*
 * Bridges one launched browser to a host process: browser page targets become tabs, tab events
 * become JSON messages raised through NewMessage, and host messages are routed back to tabs.
 * Create launches the browser, subscribes to its target events and opens the first page; the first
 * tab connection then assigns the session id and completes sessionCreating, which OpenNewTabAsync
 * waits on. A tab opened on request is matched to the next TabInitialized event, with
 * openNewTabInProgress letting only one such request run at a time. CloseAsync unsubscribes from
 * the browser, closes it if still open, then raises Closed even if closing fails.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PuppeteerSharp;
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Telerik.TestingFramework.Hosts.Common;

namespace Telerik.TestingFramework.CDP
{
    internal class BrowserSession
    {
        /// <summary>
        /// Tabs keyed by browser target id; GetTab looks them up with a client id, so a lookup only
        /// finds a tab whose target id equals that client id.
        /// </summary>
        private readonly ConcurrentDictionary<string, BrowserTab> tabs = new ConcurrentDictionary<string, BrowserTab>();
        private readonly NativeBrowser browser;
        /// <summary>
        /// Held while checking and replacing openNewTabInProgress, so concurrent OpenNewTabAsync
        /// calls queue up instead of overwriting each other's completion source.
        /// </summary>
        private readonly SemaphoreSlim tabInitializeSemaphore = new SemaphoreSlim(1, 1);
        /// <summary>
        /// isSessionCreationStarted and isSessionClosed are 0/1 flags flipped by
        /// Interlocked.CompareExchange, so the bodies of Create and CloseAsync each run at most
        /// once.
        /// </summary>
        private int isSessionCreationStarted;
        private int isSessionClosed;
        /// <summary>
        /// Null until the first tab connects; PopupConnected uses null to detect that first
        /// connection and Browser_TargetCreated uses it to mark a tab as the main one.
        /// </summary>
        private string sessionId;
        /// <summary>
        /// Client id of the first connected tab, so its disconnect is reported as mainClosed rather
        /// than popupClosed; cleared after that report.
        /// </summary>
        private string initialClientId;
        private BrowserSessionSettings settings;
        /// <summary>
        /// Completed by the TabInitialized handler once the requested page's navigation has ended;
        /// a later request waits on it before starting its own.
        /// </summary>
        private TaskCompletionSource<bool> openNewTabInProgress;
        /// <summary>
        /// Completed on the first tab connection; OpenNewTabAsync awaits it, so requested tabs are
        /// opened only after the session exists.
        /// </summary>
        private TaskCompletionSource<bool> sessionCreating;

        public BrowserSession(BrowserType browserType)
        {
            this.BrowserType = browserType;
            this.browser = new NativeBrowser();
        }

        /// <summary>
        /// Raised by PopupConnected with each connecting client id; OpenNewTabAsync subscribes to
        /// learn that its page's tab is ready.
        /// </summary>
        private event EventHandler<string> TabInitialized;

        public event EventHandler<string> Created;

        public event EventHandler<string> Closed;

        /// <summary>
        /// Every message for the host passes through SendMessageToHost and this event, tagged with
        /// the current session id.
        /// </summary>
        public event EventHandler<NewMessageEventArgs> NewMessage;

        public BrowserType BrowserType { get; private set; }

        public async Task Create(ILauncherOptions options)
        {
            // CompareExchange returns the previous value, so 1 means another call already started
            // creation and this one only logs and returns.
            if (Interlocked.CompareExchange(ref this.isSessionCreationStarted, 1, 0) == 1)
            {
                TraceInfo.Error.WriteLine("--- Create already called for this session. ---");
                return;
            }

            // Target events are wired before the first page is opened, so that page's creation
            // reaches Browser_TargetCreated and becomes the main tab.
            this.settings = await this.browser.LaunchAsync(options).ConfigureAwait(false);
            this.browser.NativeInstance.TargetCreated += this.Browser_TargetCreated;
            this.browser.NativeInstance.TargetChanged += this.Browser_TargetChanged;
            this.browser.NativeInstance.TargetDestroyed += this.Browser_TargetDestroyed;
            // Created before the first page opens, because that page's tab connection completes it
            // in PopupConnected.
            this.sessionCreating = new TaskCompletionSource<bool>();

            await this.browser.NativeInstance.NewPageAsync().ConfigureAwait(false);
        }

        public async Task CloseAsync()
        {
            if (Interlocked.CompareExchange(ref this.isSessionClosed, 1, 0) == 1)
            {
                TraceInfo.Error.WriteLine("--- Close already called for session: " + this.sessionId + " ---");
                return;
            }

            // Unsubscribing first means targets destroyed by the browser closing no longer reach
            // the tab handlers.
            this.browser.NativeInstance.TargetCreated -= this.Browser_TargetCreated;
            this.browser.NativeInstance.TargetChanged -= this.Browser_TargetChanged;
            this.browser.NativeInstance.TargetDestroyed -= this.Browser_TargetDestroyed;
            try
            {
                if (!this.browser.NativeInstance.IsClosed)
                {
                    // A TargetClosedException from closing is swallowed, and the finally block
                    // raises Closed in either case.
                    await this.browser.NativeInstance.CloseAsync().ConfigureAwait(false);
                }
            }
            catch (TargetClosedException)
            {
            }
            finally
            {
                this.Closed?.Invoke(this, this.sessionId);
            }
        }

        /// <summary>
        /// Accepts two host message shapes: execution.executeCommand carries a BrowserCommand whose
        /// ClientId selects the tab, and any message with a tjsr_v_2_message property is passed raw
        /// to the tab named by its clientId. Other messages and unknown client ids are ignored.
        /// </summary>
        public async Task SendMessageAsync(string message)
        {
            var messageBody = JObject.Parse(message);
            if (messageBody.Value<string>("message") == "execution.executeCommand")
            {
                var browserCommand = messageBody.Value<JToken>("data").ToObject<BrowserCommand>();
                // A JSON null data value deserializes to null, and the message is dropped without
                // a reply.
                if (browserCommand == null)
                {
                    return;
                }

                var tab = this.GetTab(browserCommand.ClientId);
                if (tab != null)
                {
                    BrowserCommand response;
                    // OpenNewTab is handled by the session rather than the tab because it creates
                    // a new target; the requesting tab must still be known before it runs.
                    if (browserCommand.ActionType == BrowserActionType.OpenNewTab)
                    {
                        response = await this.OpenNewTabAsync(browserCommand).ConfigureAwait(false);
                    }
                    else
                    {
                        response = await tab.ProcessCommandAsync(browserCommand).ConfigureAwait(false);
                    }

                    // Commands whose handling returns null get no execution.setCommandResponse
                    // reply.
                    if (response != null)
                    {
                        this.SendCommandMessageToHost("execution.setCommandResponse", response);
                    }
                }
            }
            else if (messageBody["tjsr_v_2_message"] != null)
            {
                var clientId = messageBody.Value<string>("clientId");
                var tab = this.GetTab(clientId);
                if (tab != null)
                {
                    await tab.HandleRecorderMessageAsync(clientId, message).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Turns a failure to open or navigate into an error flag and message on the same command
        /// object instead of an exception, so OpenNewTab requests always get a reply.
        /// </summary>
        private async Task<BrowserCommand> OpenNewTabAsync(BrowserCommand command)
        {
            try
            {
                await this.OpenNewTabAsync(command.Data).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                command.InError = true;
                command.Response = e.Message;
            }

            return command;
        }

        /// <summary>
        /// Opens a page and navigates it to url once its tab has connected; completes after that
        /// navigation ends and rethrows any navigation error.
        /// </summary>
        public async Task OpenNewTabAsync(string url)
        {
            // Once the session exists sessionId is set, so Browser_TargetCreated treats the page
            // opened here as a non-main tab.
            await this.sessionCreating.Task.ConfigureAwait(false);

            await this.tabInitializeSemaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                // If an earlier request is still waiting for its tab, wait for it while holding
                // the semaphore; with three callers A, B and C, B waits on A's source, and C can't
                // enter until B has installed its own.
                if (this.openNewTabInProgress != null)
                {
                    await this.openNewTabInProgress.Task.ConfigureAwait(false);
                }

                this.openNewTabInProgress = new TaskCompletionSource<bool>();
            }
            finally
            {
                this.tabInitializeSemaphore.Release();
            }

            EventHandler<string> handler = null;
            IPage newPage = null;
            Exception navigationError = null;
            // The first tab initialized after this subscription is taken as the new page; the
            // handler removes itself and navigates with no timeout. A failed navigation still
            // completes the request and is thrown to its caller below.
            handler = async (sender, e) =>
            {
                this.TabInitialized -= handler;
                try
                {
                    await newPage.GoToAsync(url, new NavigationOptions { Timeout = 0 }).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    navigationError = ex;
                }

                // Completing the source releases this call and also the next request waiting
                // inside the semaphore section.
                this.openNewTabInProgress.SetResult(true);
            };

            this.TabInitialized += handler;
            var page = await this.browser.NativeInstance.NewPageAsync().ConfigureAwait(false);
            newPage = page;

            // Returns only after the handler has finished navigating, whether or not navigation
            // succeeded.
            await this.openNewTabInProgress.Task.ConfigureAwait(false);
            if (navigationError != null)
            {
                throw navigationError;
            }
        }

        /// <summary>
        /// Unknown ids give null rather than an exception; callers treat null as a message to
        /// ignore.
        /// </summary>
        private BrowserTab GetTab(string clientId)
        {
            this.tabs.TryGetValue(clientId, out var tab);

            return tab;
        }

        /// <summary>
        /// Raises Created with the new session id, then tells the host the recorder socket is open
        /// for the given window, naming the browser type from the launch settings.
        /// </summary>
        private void SessionCreated(int windowId)
        {
            this.Created?.Invoke(this, this.sessionId);
            var recorderMessage = JsonConvert.SerializeObject(new { message = "recorderSocketOpened", data = new { browser = this.settings.BrowserType.ToString() }, windowId = windowId });
            this.SendMessageToHost(recorderMessage);
        }

        /// <summary>
        /// Runs for every tab connection. The first one, seen while sessionId is still null,
        /// creates and announces the session, completes sessionCreating and records its client id
        /// as the main tab; only later connections are candidates for a popupOpened message.
        /// </summary>
        private void PopupConnected(object sender, ClientConnectedEventArgs e)
        {
            ClientConnectParams value = e.Params;
            string clientId = value.ClientId;
            bool mainTabClosed = false;

            if (this.sessionId == null)
            {
                this.sessionId = Guid.NewGuid().ToString();
                this.SessionCreated(e.Params.WindowId);

                this.sessionCreating.SetResult(true);

                this.initialClientId = clientId;
                // Set only for the first connection, and it keeps that tab from being reported as
                // a popup below.
                mainTabClosed = true;
            }

            // Every connection, the first included, raises TabInitialized with its client id and
            // is then reported as execution.connect.
            this.TabInitialized?.Invoke(this, clientId);

            this.SendCommandMessageToHost("execution.connect", value);

            var url = e.Url;
            if (!mainTabClosed && !string.IsNullOrWhiteSpace(url) && !url.StartsWith("chrome-devtools://"))
            {
                var popupMessage = JsonConvert.SerializeObject(new { message = "browserState", data = new { browser = value.BrowserType.ToString(), state = "popupOpened", url = url }, windowId = value.WindowId, tabId = value.TabId, clientId = clientId });
                this.SendMessageToHost(popupMessage);
            }
        }

        /// <summary>
        /// Reports every disconnect as execution.disconnect, then as mainClosed if it is the first
        /// tab's client id, or as popupClosed with window and URL otherwise.
        /// </summary>
        private void PopupDisconnected(object sender, ClientDisconnectedEventArgs e)
        {
            string clientId = e.ClientId;

            this.SendCommandMessageToHost("execution.disconnect", clientId);

            string browserType = e.BrowserTypeTransport.ToString();
            string url = e.Url;
            int windowId = e.WindowId;

            string message;
            if (this.initialClientId == clientId)
            {
                message = JsonConvert.SerializeObject(new { message = "browserState", data = new { browser = browserType, state = "mainClosed" }, clientId = clientId });
                this.SendMessageToHost(message);
                // Clearing the id means a later disconnect for the same client id is reported as
                // popupClosed.
                this.initialClientId = null;
            }
            else
            {
                message = JsonConvert.SerializeObject(new { message = "browserState", windowId = windowId, clientId = clientId, data = new { browser = browserType, state = "popupClosed", url = url } });
                this.SendMessageToHost(message);
            }
        }

        private void JavascriptEventReceived(object sender, string e)
        {
            this.SendCommandMessageToHost("execution.dispatchJsEvent", e);
        }

        private void LogMessageReceived(object sender, string e)
        {
            this.SendCommandMessageToHost("logger.logMessage", e);
        }

        /// <summary>
        /// Recorder messages are already serialized and go to the host unwrapped.
        /// </summary>
        private void RecorderMessageReceived(object sender, string e)
        {
            this.SendMessageToHost(e);
        }

        /// <summary>
        /// The download, file chooser, dialog and authorization handlers share one shape: a message
        /// name, the tab's client id and the whole event args serialized as data.
        /// </summary>
        private void DownloadStarting(object sender, DownloadStartingEventArgs e)
        {
            var message = JsonConvert.SerializeObject(new { message = "downloadStarting", clientId = e.ClientId, data = e });
            this.SendMessageToHost(message);
        }

        private void DownloadCompleted(object sender, DownloadCompletedEventArgs e)
        {
            var message = JsonConvert.SerializeObject(new { message = "downloadCompleted", clientId = e.ClientId, data = e });
            this.SendMessageToHost(message);
        }

        private void FileChooserRequested(object sender, FileChooserEventArgs e)
        {
            var message = JsonConvert.SerializeObject(new { message = "fileChooserRequested", clientId = e.ClientId, data = e });
            this.SendMessageToHost(message);
        }

        private void JSDialogClosed(object sender, JSDialogClosedEventArgs e)
        {
            var message = JsonConvert.SerializeObject(new { message = "jsDialogClosed", clientId = e.ClientId, data = e });
            this.SendMessageToHost(message);
        }

        private void AuthorizationCompleted(object sender, AuthorizationCompletedEventArgs e)
        {
            var message = JsonConvert.SerializeObject(new { message = "authorizationCompleted", clientId = e.ClientId, data = e });
            this.SendMessageToHost(message);
        }

        private void AuthorizationRequested(object sender, AuthorizationRequestedEventArgs e)
        {
            var message = JsonConvert.SerializeObject(new { message = "authorizationRequested", clientId = e.ClientId, data = e });
            this.SendMessageToHost(message);
        }

        /// <summary>
        /// Wraps data in a {message, data} object; data is serialized as JSON, so a string argument
        /// becomes a quoted JSON string.
        /// </summary>
        private void SendCommandMessageToHost(string command, object data)
        {
            var message = JsonConvert.SerializeObject(new { message = command, data = data });
            this.SendMessageToHost(message);
        }

        /// <summary>
        /// Messages sent before the first tab connects carry a null session id.
        /// </summary>
        private void SendMessageToHost(string message)
        {
            this.NewMessage?.Invoke(this, new NewMessageEventArgs(this.sessionId, message));
        }

        private async void Browser_TargetCreated(object sender, TargetChangedArgs e)
        {
            if (e.Target.Type != TargetType.Page)
            {
                return;
            }

            var page = await e.Target.PageAsync().ConfigureAwait(false);
            if (page.Url.StartsWith("chrome://"))
            {
                return;
            }

            var newTab = new BrowserTab();
            var targetId = ((PuppeteerSharp.Cdp.CdpTarget)page.Target).TargetId;
            if (this.tabs.TryAdd(targetId, newTab))
            {
                this.AddEventHandlers(newTab);
                // A tab created before any connection has set sessionId is the main tab; every
                // later one is not.
                bool mainTab = this.sessionId == null;
                await newTab.InitializeAsync(page, this.settings, mainTab).ConfigureAwait(false);
            }
        }

        private void Browser_TargetChanged(object sender, TargetChangedArgs e)
        {
            var type = e.Target.Type;
        }

        /// <summary>
        /// Removes the tab by target id, closes it and detaches the session handlers so it stops
        /// forwarding events; ids with no tab, such as skipped targets, are ignored.
        /// </summary>
        private void Browser_TargetDestroyed(object sender, TargetChangedArgs e)
        {
            if (this.tabs.TryRemove(e.TargetInfo.TargetId, out var tab))
            {
                tab.Close();
                this.RemoveEventHandlers(tab);
            }
        }

        /// <summary>
        /// Each subscription here has a matching removal in RemoveEventHandlers, so a new tab event
        /// must be added to both or a closed tab keeps the session referenced.
        /// </summary>
        private void AddEventHandlers(BrowserTab browserTab)
        {
            browserTab.JavascriptEventReceived += this.JavascriptEventReceived;
            browserTab.RecorderMessageReceived += this.RecorderMessageReceived;
            browserTab.LogMessageReceived += this.LogMessageReceived;
            browserTab.PopupConnected += this.PopupConnected;
            browserTab.PopupDisconnected += this.PopupDisconnected;
            browserTab.DownloadStarting += this.DownloadStarting;
            browserTab.DownloadCompleted += this.DownloadCompleted;
            browserTab.FileChooserRequested += this.FileChooserRequested;
            browserTab.JSDialogClosed += this.JSDialogClosed;
            browserTab.AuthorizationCompleted += this.AuthorizationCompleted;
            browserTab.AuthorizationRequested += this.AuthorizationRequested;
        }

        private void RemoveEventHandlers(BrowserTab browserTab)
        {
            browserTab.JavascriptEventReceived -= this.JavascriptEventReceived;
            browserTab.RecorderMessageReceived -= this.RecorderMessageReceived;
            browserTab.LogMessageReceived -= this.LogMessageReceived;
            browserTab.PopupConnected -= this.PopupConnected;
            browserTab.PopupDisconnected -= this.PopupDisconnected;
            browserTab.DownloadStarting -= this.DownloadStarting;
            browserTab.DownloadCompleted -= this.DownloadCompleted;
            browserTab.FileChooserRequested -= this.FileChooserRequested;
            browserTab.JSDialogClosed -= this.JSDialogClosed;
            browserTab.AuthorizationCompleted -= this.AuthorizationCompleted;
            browserTab.AuthorizationRequested -= this.AuthorizationRequested;
        }
    }
}
