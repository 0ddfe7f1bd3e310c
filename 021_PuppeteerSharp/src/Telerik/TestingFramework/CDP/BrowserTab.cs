using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PuppeteerSharp;
using PuppeteerSharp.Input;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Telerik.TestingFramework.CDP.Dialogs;

namespace Telerik.TestingFramework.CDP
{
    /// <summary>
    /// One page target of a browser session, known to the framework as the client whose id is
    /// the target id. It answers the BrowserCommands sent to that client: navigation, history,
    /// cookies, dialogs, windows and event handlers through the DevTools protocol, everything else
    /// through the content processor script that it adds to each document of the page.
    /// </summary>
    internal class BrowserTab
    {
        private const string DialogDataSeparator = "-%$%-TS-%$%-";
        private const string EventDataSeparator = "--@@--";
        private const string ResponsiveDataSeparator = "_$TS#_";
        private const string KeyboardDataSeparator = "#$TS$#";
        private const string LogOnDataSeparator = "!$$$+TS+$$$!";

        /// <summary>
        /// Windows Forms key names whose DevTools key name differs.
        /// </summary>
        private static readonly Dictionary<string, string> KeyNames = new Dictionary<string, string>
        {
            { "Return", "Enter" }, { "Back", "Backspace" }, { "Left", "ArrowLeft" }, { "Right", "ArrowRight" },
            { "Up", "ArrowUp" }, { "Down", "ArrowDown" }, { "Prior", "PageUp" }, { "Next", "PageDown" },
            { "ShiftKey", "Shift" }, { "LShiftKey", "Shift" }, { "RShiftKey", "Shift" }, { "ControlKey", "Control" },
            { "LControlKey", "Control" }, { "RControlKey", "Control" }, { "Menu", "Alt" }, { "LMenu", "Alt" }, { "RMenu", "Alt" },
            { "D0", "0" }, { "D1", "1" }, { "D2", "2" }, { "D3", "3" }, { "D4", "4" }, { "D5", "5" }, { "D6", "6" }, { "D7", "7" }, { "D8", "8" }, { "D9", "9" },
        };

        private static readonly Lazy<string> ContentScript = new Lazy<string>(() =>
        {
            using (var stream = typeof(BrowserTab).Assembly.GetManifestResourceStream("Telerik.TestingFramework.CDP.Scripts.ContentProcessor.js"))
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        });

        private static int lastTabId;

        private IPage page;
        private BrowserSessionSettings settings;
        private TabInformation tabInformation;
        private ClientConnectParams connectParams;
        private Dialog openDialog;
        private CDPDownloadDialogWrapper openDownload;
        private string openDownloadGuid;
        private TaskCompletionSource<string> downloadEnded;
        private ICDPSession fetchSession;
        private string openLogOnRequestId;
        private PageExtensions.PageFileChooserOpenedResponse openFileChooser;
        private int isClosed;

        public event EventHandler<string> JavascriptEventReceived;

        public event EventHandler<string> RecorderMessageReceived;

        public event EventHandler<string> LogMessageReceived;

        public event EventHandler<ClientConnectedEventArgs> PopupConnected;

        public event EventHandler<ClientDisconnectedEventArgs> PopupDisconnected;

        public event EventHandler<DownloadStartingEventArgs> DownloadStarting;

        public event EventHandler<DownloadCompletedEventArgs> DownloadCompleted;

        public event EventHandler<FileChooserEventArgs> FileChooserRequested;

        public event EventHandler<JSDialogClosedEventArgs> JSDialogClosed;

        public event EventHandler<AuthorizationCompletedEventArgs> AuthorizationCompleted;

        public event EventHandler<AuthorizationRequestedEventArgs> AuthorizationRequested;

        public string ClientId { get; private set; }

        /// <summary>
        /// Prepares the page (the content processor and the AJAX interceptor in every document, the
        /// event callback, the dialog and console handlers) and then connects it as a client.
        /// </summary>
        public async Task InitializeAsync(IPage page, BrowserSessionSettings settings, bool mainTab)
        {
            this.page = page;
            this.settings = settings;
            this.ClientId = ((PuppeteerSharp.Cdp.CdpTarget)page.Target).TargetId;

            page.Dialog += this.Page_Dialog;
            page.Console += this.Page_Console;
            page.Client.MessageReceived += this.Client_MessageReceived;
            // A file chooser is not shown but reported (Page.fileChooserOpened) and answered with the files.
            await page.SetInterceptFileChooserDialog(true).ConfigureAwait(false);
            // HTTP log-ons are paused on a session of their own, apart from the page's, whose network
            // manager would answer them at once; every other request goes on.
            this.fetchSession = await page.CreateCDPSessionAsync().ConfigureAwait(false);
            this.fetchSession.MessageReceived += this.FetchSession_MessageReceived;
            await this.fetchSession.SendAsync("Fetch.enable", new { handleAuthRequests = true }).ConfigureAwait(false);
            await page.ExposeFunctionAsync<System.Text.Json.JsonElement, string, bool>(CDPScripts.CALLBACK_NAME, this.JavascriptEventCallback).ConfigureAwait(false);
            await page.EvaluateExpressionOnNewDocumentAsync(ContentScript.Value).ConfigureAwait(false);
            await page.EvaluateExpressionAsync(ContentScript.Value).ConfigureAwait(false);
            // The framework's request counter, which the wait for AJAX reads, counts from the document's start (a
            // frame of another origin can't reach window.top's counter and is left out).
            await page.EvaluateExpressionOnNewDocumentAsync("try { " + BrowserScripts.AJAX_AND_CONSOLE_INTERCEPTION + " } catch (e) { }").ConfigureAwait(false);

            int windowId = -1;
            try
            {
                windowId = await settings.Browser.NativeInstance.GetWindowIdAsync(this.ClientId).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                TraceInfo.WebSocket.WriteLine("No window for tab " + this.ClientId + ": " + ex.Message);
            }

            this.tabInformation = new TabInformation { TabId = Interlocked.Increment(ref lastTabId), WindowId = windowId };
            this.connectParams = new ClientConnectParams(this.ClientId, (BrowserTypeTransport)(int)settings.BrowserType, settings.BrowserVersion, IntPtr.Zero, settings.Headless, false, true)
            {
                WindowId = this.tabInformation.WindowId,
                TabId = this.tabInformation.TabId,
                BrowserProcessId = settings.ProcessId,
            };

            this.PopupConnected?.Invoke(this, new ClientConnectedEventArgs(page.Url, this.connectParams));
        }

        /// <summary>
        /// The target is gone: the client disconnects, once.
        /// </summary>
        public void Close()
        {
            if (Interlocked.Exchange(ref this.isClosed, 1) == 1 || this.page == null)
            {
                return;
            }

            this.page.Dialog -= this.Page_Dialog;
            this.page.Console -= this.Page_Console;
            this.page.Client.MessageReceived -= this.Client_MessageReceived;
            this.fetchSession.MessageReceived -= this.FetchSession_MessageReceived;
            this.PopupDisconnected?.Invoke(this, new ClientDisconnectedEventArgs(this.ClientId, this.connectParams.BrowserType, this.page.Url, this.tabInformation.WindowId));
        }

        /// <summary>
        /// Recorder messages go to the recorder scripts of the page, which are loaded only when
        /// recording; without them the message has no receiver.
        /// </summary>
        public Task HandleRecorderMessageAsync(string clientId, string message)
        {
            if (!this.settings.LoadRecorderScripts)
            {
                TraceInfo.WebSocket.WriteLine("Recorder message for " + clientId + " dropped: recorder scripts are not loaded.");
                return Task.FromResult(0);
            }

            return this.page.EvaluateFunctionAsync(
                "m => window.postMessage(m, '*')", message);
        }

        /// <summary>
        /// Runs the command and answers it in place: Response (and Data) hold the result, or
        /// InError and Response the error.
        /// </summary>
        public async Task<BrowserCommand> ProcessCommandAsync(BrowserCommand command)
        {
            try
            {
                if (command.CommandType == BrowserCommandType.Action)
                {
                    await this.ProcessActionAsync(command).ConfigureAwait(false);
                }
                else if (command.CommandType == BrowserCommandType.Information)
                {
                    await this.ProcessInformationAsync(command).ConfigureAwait(false);
                }
                else
                {
                    throw new NotSupportedException("Command type " + command.CommandType + " is not supported by this browser.");
                }
            }
            catch (Exception e)
            {
                command.InError = true;
                command.Response = e.Message;
            }

            return command;
        }

        private async Task ProcessActionAsync(BrowserCommand command)
        {
            switch (command.ActionType)
            {
                case BrowserActionType.NavigateTo:
                    // No navigation timeout here: the framework bounds its wait for the answer.
                    await this.page.GoToAsync(command.Data, new NavigationOptions { Timeout = 0 }).ConfigureAwait(false);
                    break;
                case BrowserActionType.Refresh:
                    await this.page.ReloadAsync(new ReloadOptions { Timeout = 0 }).ConfigureAwait(false);
                    break;
                case BrowserActionType.GoBack:
                    await this.page.GoBackWithoutNavigationWaitAsync().ConfigureAwait(false);
                    break;
                case BrowserActionType.GoForward:
                    await this.page.GoForwardWithoutNavigationWaitAsync().ConfigureAwait(false);
                    break;
                case BrowserActionType.CloseWindow:
                    await this.page.CloseAsync().ConfigureAwait(false);
                    break;
                case BrowserActionType.SwitchTab:
                    await this.page.BringToFrontAsync().ConfigureAwait(false);
                    break;
                case BrowserActionType.SetCookie:
                    var cookie = JsonConvert.DeserializeObject<CookieParam>(command.Data);
                    if (string.IsNullOrEmpty(cookie.Domain))
                    {
                        cookie.Url = this.page.Url;
                    }
                    await this.page.SetCookieAsync(cookie).ConfigureAwait(false);
                    command.Response = bool.TrueString;
                    break;
                case BrowserActionType.ClearCookies:
                    await this.DeleteCookiesAsync(command.Data).ConfigureAwait(false);
                    break;
                case BrowserActionType.ClearHistory:
                    await this.page.ResetNavigationHistoryAsync().ConfigureAwait(false);
                    break;
                case BrowserActionType.ClearFilesCache:
                    await this.page.Client.SendAsync("Network.clearBrowserCache").ConfigureAwait(false);
                    break;
                case BrowserActionType.EnableResponsiveMode:
                    await this.EnableResponsiveModeAsync(command.Data).ConfigureAwait(false);
                    break;
                case BrowserActionType.WindowAction:
                    await this.WindowActionAsync(command).ConfigureAwait(false);
                    break;
                case BrowserActionType.HandleDialog:
                    await this.HandleDialogAsync(command.Data).ConfigureAwait(false);
                    break;
                case BrowserActionType.AttachEventHandler:
                case BrowserActionType.RemoveEventHandler:
                    command.Response = await this.EvaluateAsync(this.EventHandlerScript(command)).ConfigureAwait(false);
                    break;
                case BrowserActionType.RealMouseButtonAction:
                    await this.MouseButtonAsync(command.Data).ConfigureAwait(false);
                    break;
                case BrowserActionType.RealMouseMoveAction:
                    // Data is "R|A,x,y" (relative or absolute; a headless page has no window offset).
                    string[] point = command.Data.Split(',');
                    await this.page.Mouse.MoveAsync(decimal.Parse(point[1], CultureInfo.InvariantCulture), decimal.Parse(point[2], CultureInfo.InvariantCulture)).ConfigureAwait(false);
                    break;
                case BrowserActionType.RealKeyboardAction:
                    await this.KeyboardAsync(command.Data).ConfigureAwait(false);
                    break;
                case BrowserActionType.LoadRecorderScripts:
                    this.settings.EnableLoadRecorderScripts();
                    break;
                default:
                    await this.RunInPageAsync(command).ConfigureAwait(false);
                    break;
            }
        }

        private async Task ProcessInformationAsync(BrowserCommand command)
        {
            switch (command.InformationType)
            {
                case BrowserInformationType.Cookies:
                    // Data carries the cookies of the url as JSON; Response the "name=value; ..." text.
                    var cookies = await this.page.GetCookiesAsync(command.Data).ConfigureAwait(false);
                    command.Data = JsonConvert.SerializeObject(cookies.Select(c => new
                    {
                        c.Name,
                        c.Value,
                        c.Domain,
                        c.Path,
                        Secure = c.Secure ?? false,
                        HttpOnly = c.HttpOnly ?? false,
                    }));
                    command.Response = string.Join("; ", cookies.Select(c => c.Name + "=" + c.Value));
                    break;
                case BrowserInformationType.OpenedJSDialog:
                    var dialog = this.openDialog;
                    command.Response = dialog != null ? ToDialogType(dialog.DialogType).ToString()
                        : this.openDownload != null ? CDPDialogType.Download.ToString()
                        : this.openLogOnRequestId != null ? CDPDialogType.Logon.ToString()
                        : this.openFileChooser != null ? CDPDialogType.Upload.ToString() : string.Empty;
                    break;
                default:
                    await this.RunInPageAsync(command).ConfigureAwait(false);
                    break;
            }
        }

        /// <summary>
        /// Hands the command to the page's content processor and takes its answer.
        /// </summary>
        private async Task RunInPageAsync(BrowserCommand command)
        {
            string script = string.Format(CultureInfo.InvariantCulture, CDPScripts.COMMANDEXECUTION_SCRIPT,
                command.TargetFrameIndex,
                Quote(command.TargetFrameId),
                Js(command.InError),
                "false",
                Js(command.IsDialog),
                Js(command.HasFrames),
                Quote(command.FramesInfo),
                JsonConvert.SerializeObject(command.Response),
                command.CommandType,
                command.InformationType,
                command.ActionType,
                Quote(command.Target == null ? string.Empty : command.Target.TagName),
                command.Target == null ? -1 : command.Target.OccurrenceIndex,
                Quote(command.ClientId),
                Quote(command.RequestId),
                "null",
                Quote(command.Data));

            string answer = await this.EvaluateAsync(script).ConfigureAwait(false);
            JObject result = JObject.Parse(answer);
            command.InError = result.Value<bool>("InError");
            command.Response = result.Value<string>("Response");
        }

        private async Task<string> EvaluateAsync(string body)
        {
            return await this.page.EvaluateExpressionAsync<string>(string.Format(CultureInfo.InvariantCulture, CDPScripts.FUNCTION, body)).ConfigureAwait(false);
        }

        private string EventHandlerScript(BrowserCommand command)
        {
            string[] tokens = command.Data.Split(new[] { EventDataSeparator }, StringSplitOptions.None);
            string eventName = tokens[0].StartsWith("on", StringComparison.Ordinal) ? tokens[0].Substring(2) : tokens[0];
            string handlerGuid = tokens[1];
            string handlerName = handlerGuid.Replace("-", string.Empty);
            string window = command.HasFrames && command.TargetFrameIndex >= 0
                ? "window.top.Telerik_Test_Studio_Frames[" + command.TargetFrameIndex.ToString(CultureInfo.InvariantCulture) + "]"
                : "window";
            string script = command.ActionType == BrowserActionType.AttachEventHandler
                ? string.Format(CultureInfo.InvariantCulture, CDPScripts.ADD_EVENT_LISTENER_SCRIPT, window, eventName, handlerGuid, handlerName, command.Target.TagName, command.Target.OccurrenceIndex)
                : string.Format(CultureInfo.InvariantCulture, CDPScripts.REMOVE_EVENT_LISTENER_SCRIPT, window, eventName, handlerName, command.Target.TagName, command.Target.OccurrenceIndex);
            return script + "return 'True';";
        }

        private bool JavascriptEventCallback(System.Text.Json.JsonElement jem, string handlerGuid)
        {
            this.JavascriptEventReceived?.Invoke(this, JsonConvert.SerializeObject(new { clientId = this.ClientId, handler = handlerGuid, eventMessage = new JRaw(jem.GetRawText()) }));
            return true;
        }

        private async Task DeleteCookiesAsync(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                await this.page.ClearBrowserCookiesAsync().ConfigureAwait(false);
                return;
            }

            // A cookie that names no cookie stands for every cookie of its domain.
            var wanted = JsonConvert.DeserializeObject<CookieParam>(data);
            var all = await this.page.GetAllCookiesAsync().ConfigureAwait(false);
            var matching = all.Where(c => (string.IsNullOrEmpty(wanted.Name) || c.Name == wanted.Name) &&
                                          (string.IsNullOrEmpty(wanted.Domain) || c.Domain.TrimStart('.').EndsWith(wanted.Domain.TrimStart('.'), StringComparison.OrdinalIgnoreCase)))
                              .ToArray();
            if (matching.Length > 0)
            {
                await this.page.DeleteCookieAsync(matching).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Data is "R|A,clickType,x,y,wheelDelta" with a MouseClickType name.
        /// </summary>
        private async Task MouseButtonAsync(string data)
        {
            string[] parts = data.Split(',');
            string clickType = parts[1];
            decimal x = decimal.Parse(parts[2], CultureInfo.InvariantCulture);
            decimal y = decimal.Parse(parts[3], CultureInfo.InvariantCulture);
            await this.page.Mouse.MoveAsync(x, y).ConfigureAwait(false);
            if (clickType == "Wheel")
            {
                // A positive wheel delta turns the wheel away from the user: the page scrolls up.
                int delta = parts.Length > 4 ? int.Parse(parts[4], CultureInfo.InvariantCulture) : 120;
                await this.page.Mouse.WheelAsync(0, -delta).ConfigureAwait(false);
                return;
            }

            MouseButton button = clickType.StartsWith("Right", StringComparison.Ordinal) ? MouseButton.Right
                : clickType.StartsWith("Middle", StringComparison.Ordinal) ? MouseButton.Middle : MouseButton.Left;
            switch (clickType.Substring(button.ToString().Length))
            {
                case "Down":
                    await this.page.Mouse.DownAsync(new ClickOptions { Button = button }).ConfigureAwait(false);
                    break;
                case "Up":
                    await this.page.Mouse.UpAsync(new ClickOptions { Button = button }).ConfigureAwait(false);
                    break;
                case "DoubleClick":
                    await this.page.Mouse.ClickAsync(x, y, new ClickOptions { Button = button }).ConfigureAwait(false);
                    await this.page.Mouse.ClickAsync(x, y, new ClickOptions { Button = button, Count = 2 }).ConfigureAwait(false);
                    break;
                default:
                    await this.page.Mouse.ClickAsync(x, y, new ClickOptions { Button = button }).ConfigureAwait(false);
                    break;
            }
        }

        /// <summary>
        /// Data is "keyDown|keyUp#$TS$#key": one character, typed as text, or a Windows Forms key
        /// name.
        /// </summary>
        private async Task KeyboardAsync(string data)
        {
            string[] parts = data.Split(new[] { KeyboardDataSeparator }, StringSplitOptions.None);
            bool up = parts[0] == "keyUp";
            string key = parts[1];
            if (key.Length == 1)
            {
                await this.page.DispatchUnicodeKeyEventAsync(key, up ? "keyUp" : "keyDown").ConfigureAwait(false);
                return;
            }

            string name;
            if (!KeyNames.TryGetValue(key, out name))
            {
                name = key;
            }
            if (up)
            {
                await this.page.Keyboard.UpAsync(name).ConfigureAwait(false);
            }
            else
            {
                await this.page.Keyboard.DownAsync(name).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Data is "enable_$TS#_width_$TS#_height_$TS#_userAgent".
        /// </summary>
        private async Task EnableResponsiveModeAsync(string data)
        {
            string[] parts = data.Split(new[] { ResponsiveDataSeparator }, StringSplitOptions.None);
            if (bool.Parse(parts[0]))
            {
                await this.page.SetViewportAsync(new ViewPortOptions { Width = int.Parse(parts[1], CultureInfo.InvariantCulture), Height = int.Parse(parts[2], CultureInfo.InvariantCulture), IsMobile = true, HasTouch = true }).ConfigureAwait(false);
                if (parts.Length > 3 && !string.IsNullOrEmpty(parts[3]))
                {
                    await this.page.SetUserAgentAsync(parts[3]).ConfigureAwait(false);
                }
            }
            else
            {
                await this.page.SetViewportAsync(new ViewPortOptions()).ConfigureAwait(false);
                await this.page.SetUserAgentAsync(this.settings.UserAgent).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Data is the WindowActionCommand name, for Move followed by ",left,top,width,height";
        /// Title answers the page title.
        /// </summary>
        private async Task WindowActionAsync(BrowserCommand command)
        {
            string[] parts = command.Data.Split(',');
            var browser = this.settings.Browser.NativeInstance;
            switch (parts[0])
            {
                case "Title":
                    command.Response = await this.page.GetTitleAsync().ConfigureAwait(false);
                    break;
                case "Normal":
                    await browser.SetWindowStateAsync(this.ClientId, "normal").ConfigureAwait(false);
                    break;
                case "Minimize":
                    await browser.SetWindowStateAsync(this.ClientId, "minimized").ConfigureAwait(false);
                    break;
                case "Maximize":
                    await browser.SetWindowStateAsync(this.ClientId, "maximized").ConfigureAwait(false);
                    break;
                case "Fullscreen":
                    await browser.SetWindowStateAsync(this.ClientId, "fullscreen").ConfigureAwait(false);
                    break;
                case "Move":
                    int[] bounds = parts.Skip(1).Select(p => int.Parse(p, CultureInfo.InvariantCulture)).ToArray();
                    await browser.SetWindowBoundsAsync(this.ClientId, bounds[0], bounds[1], bounds[2], bounds[3]).ConfigureAwait(false);
                    break;
                case "Screenshot":
                    command.Response = await this.page.ScreenshotBase64Async().ConfigureAwait(false);
                    break;
                default:
                    throw new NotSupportedException("Window action " + command.Data + " is not supported by this browser.");
            }
        }

        /// <summary>
        /// Data is "type-%$%-TS-%$%-accept|dismiss[-%$%-TS-%$%-text]" for the open dialog; for a
        /// download the text is the path the file is saved at, for a log-on "user!$$$+TS+$$$!password",
        /// for an upload the path of the file chosen.
        /// </summary>
        private async Task HandleDialogAsync(string data)
        {
            string[] parts = data.Split(new[] { DialogDataSeparator }, StringSplitOptions.None);
            if (parts[0] == CDPDialogType.Download.ToString())
            {
                await this.HandleDownloadAsync(parts.Length > 1 && parts[1] == "accept", parts.Length > 2 ? parts[2] : string.Empty).ConfigureAwait(false);
                return;
            }
            if (parts[0] == CDPDialogType.Logon.ToString())
            {
                await this.HandleLogOnAsync(parts.Length > 1 && parts[1] == "accept", parts.Length > 2 ? parts[2] : string.Empty).ConfigureAwait(false);
                return;
            }
            if (parts[0] == CDPDialogType.Upload.ToString())
            {
                await this.HandleFileChooserAsync(parts.Length > 1 && parts[1] == "accept", parts.Length > 2 ? parts[2] : string.Empty).ConfigureAwait(false);
                return;
            }

            var dialog = Interlocked.Exchange(ref this.openDialog, null);
            if (dialog == null)
            {
                throw new InvalidOperationException("No dialog is open.");
            }

            bool accept = parts.Length > 1 && parts[1] == "accept";
            string promptText = parts.Length > 2 ? parts[2] : string.Empty;
            if (accept)
            {
                await dialog.Accept(promptText).ConfigureAwait(false);
            }
            else
            {
                await dialog.Dismiss().ConfigureAwait(false);
            }

            this.JSDialogClosed?.Invoke(this, new JSDialogClosedEventArgs(this.ClientId, accept, promptText, ToDialogType(dialog.DialogType)));
        }

        /// <summary>
        /// Waits for the open download to end, then moves its file to the path (none given leaves it
        /// in the downloads folder) or deletes it.
        /// </summary>
        private async Task HandleDownloadAsync(bool accept, string path)
        {
            var ended = this.downloadEnded;
            var download = Interlocked.Exchange(ref this.openDownload, null);
            if (download == null)
            {
                throw new InvalidOperationException("No download is open.");
            }

            download.State = await ended.Task.ConfigureAwait(false);
            if (!accept)
            {
                await download.DismissAsync().ConfigureAwait(false);
            }
            else if (path.Length > 0)
            {
                await download.AcceptAsync(path).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Answers the open log-on with the user name and password, or cancels it.
        /// </summary>
        private async Task HandleLogOnAsync(bool accept, string credentials)
        {
            var requestId = Interlocked.Exchange(ref this.openLogOnRequestId, null);
            if (requestId == null)
            {
                throw new InvalidOperationException("No log-on is open.");
            }

            string[] parts = credentials.Split(new[] { LogOnDataSeparator }, StringSplitOptions.None);
            await this.fetchSession.SendAsync("Fetch.continueWithAuth", new
            {
                requestId,
                authChallengeResponse = new
                {
                    response = accept ? "ProvideCredentials" : "CancelAuth",
                    username = accept ? parts[0] : string.Empty,
                    password = accept && parts.Length > 1 ? parts[1] : string.Empty,
                },
            }).ConfigureAwait(false);
            this.AuthorizationCompleted?.Invoke(this, new AuthorizationCompletedEventArgs(this.ClientId));
        }

        /// <summary>
        /// Sets the file in the open chooser's file input; a dismissed chooser sets nothing.
        /// </summary>
        private async Task HandleFileChooserAsync(bool accept, string path)
        {
            var chooser = Interlocked.Exchange(ref this.openFileChooser, null);
            if (chooser == null)
            {
                throw new InvalidOperationException("No file chooser is open.");
            }

            if (accept)
            {
                await this.page.Client.SendAsync("DOM.setFileInputFiles", new PageExtensions.DomSetFileInputRequest
                {
                    Files = new[] { path },
                    BackendNodeId = chooser.BackendNodeId,
                }).ConfigureAwait(false);
            }
        }

        private void Page_Dialog(object sender, DialogEventArgs e)
        {
            this.openDialog = e.Dialog;
        }

        /// <summary>
        /// A download is saved in the session's downloads folder under its guid (allowAndName, set at
        /// launch) and stays the open Download dialog until it is handled; a file chooser stays the
        /// open Upload dialog.
        /// </summary>
        private void Client_MessageReceived(object sender, MessageEventArgs e)
        {
            if (e.MessageID == "Page.downloadWillBegin")
            {
                var begin = JsonConvert.DeserializeObject<PageExtensions.PageDownloadWillBeginResponse>(e.MessageData.GetRawText());
                this.downloadEnded = new TaskCompletionSource<string>();
                this.openDownloadGuid = begin.Guid;
                this.openDownload = new CDPDownloadDialogWrapper(Path.Combine(this.settings.DownloadPath, begin.Guid));
                this.DownloadStarting?.Invoke(this, new DownloadStartingEventArgs(this.ClientId, begin.Guid, begin.SuggestedFilename, begin.Url));
            }
            else if (e.MessageID == "Page.downloadProgress")
            {
                var progress = JsonConvert.DeserializeObject<PageExtensions.PageDownloadInProgressResponse>(e.MessageData.GetRawText());
                if (progress.Guid != this.openDownloadGuid || progress.State == "inProgress")
                {
                    return;
                }

                if (progress.State == "completed")
                {
                    this.DownloadCompleted?.Invoke(this, new DownloadCompletedEventArgs(this.ClientId, progress.Guid));
                }
                this.downloadEnded.TrySetResult(progress.State);
            }
            else if (e.MessageID == "Page.fileChooserOpened")
            {
                var chooser = JsonConvert.DeserializeObject<PageExtensions.PageFileChooserOpenedResponse>(e.MessageData.GetRawText());
                this.openFileChooser = chooser;
                this.FileChooserRequested?.Invoke(this, new FileChooserEventArgs(this.ClientId, chooser.Mode == "selectMultiple"));
            }
        }

        /// <summary>
        /// A log-on request stays the open Logon dialog until it is handled.
        /// </summary>
        private void FetchSession_MessageReceived(object sender, MessageEventArgs e)
        {
            if (e.MessageID == "Fetch.requestPaused")
            {
                this.fetchSession.SendAsync("Fetch.continueRequest", new { requestId = e.MessageData.GetProperty("requestId").GetString() }, false);
            }
            else if (e.MessageID == "Fetch.authRequired")
            {
                this.openLogOnRequestId = e.MessageData.GetProperty("requestId").GetString();
                this.AuthorizationRequested?.Invoke(this, new AuthorizationRequestedEventArgs(this.ClientId, e.MessageData.GetProperty("request").GetProperty("url").GetString()));
            }
        }

        private void Page_Console(object sender, ConsoleEventArgs e)
        {
            if (e.Message.Type == ConsoleType.Error)
            {
                this.LogMessageReceived?.Invoke(this, e.Message.Text);
            }
        }

        private static CDPDialogType ToDialogType(DialogType type)
        {
            switch (type)
            {
                case DialogType.Alert:
                    return CDPDialogType.Alert;
                case DialogType.Confirm:
                    return CDPDialogType.Confirm;
                case DialogType.Prompt:
                    return CDPDialogType.Prompt;
                case DialogType.BeforeUnload:
                    return CDPDialogType.BeforeUnload;
                default:
                    return CDPDialogType.Unknown;
            }
        }

        private static string Js(bool value)
        {
            return value ? "true" : "false";
        }

        /// <summary>
        /// The text as the inside of a single-quoted JavaScript string literal (COMMANDEXECUTION_SCRIPT
        /// puts the quotes).
        /// </summary>
        private static string Quote(string text)
        {
            if (text == null)
            {
                return string.Empty;
            }

            var builder = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                switch (c)
                {
                    case '\\': builder.Append("\\\\"); break;
                    case '\'': builder.Append("\\'"); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\u2028': builder.Append("\\u2028"); break;
                    case '\u2029': builder.Append("\\u2029"); break;
                    default: builder.Append(c); break;
                }
            }
            return builder.ToString();
        }
    }
}
