using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading.Tasks;
using ArtOfTest.Common;
using ArtOfTest.WebAii.BrowserSpecialized.Chrome;
using ArtOfTest.WebAii.BrowserSpecialized.MicrosoftEdgeChromium;
using ArtOfTest.WebAii.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Telerik.TestingFramework.Hosts.Common;

namespace ArtOfTest.WebAii.Messaging.Process
{
    /// <summary>
    /// Stands between the managers and the DevTools-managed browsers: it starts their sessions
    /// (the Manager's command processor), hands each browser that connects to the manager that
    /// launched it, and carries the commands to the browser sessions through the hosts proxy and
    /// their answers back.
    /// </summary>
    internal class ExecutionMediator : ICommandProcessor
    {
        private static readonly ExecutionMediator instance = new ExecutionMediator();

        /// <summary>
        /// The commands sent and not yet answered, by request id.
        /// </summary>
        private readonly ConcurrentDictionary<string, PendingCommand> pendingCommands = new ConcurrentDictionary<string, PendingCommand>();
        /// <summary>
        /// The session of each connected client.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> clientSessions = new ConcurrentDictionary<string, string>();
        /// <summary>
        /// The first client (the main tab) of each session, and the end of each session.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> mainClients = new ConcurrentDictionary<string, string>();
        private readonly ConcurrentDictionary<string, TaskCompletionSource<bool>> sessionsEnded = new ConcurrentDictionary<string, TaskCompletionSource<bool>>();
        private readonly ConcurrentDictionary<string, Task> sessionsClosing = new ConcurrentDictionary<string, Task>();
        private readonly object hostsProxyLock = new object();
        private HostsProxy hostsProxy;
        private Manager manager;
        private BrowserType browserType;

        private ExecutionMediator()
        {
        }

        public static ExecutionMediator Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The browsers that connect from now on belong to this manager.
        /// </summary>
        public void RegisterManager(Manager manager, BrowserType browserType)
        {
            this.manager = manager;
            this.browserType = browserType;
        }

        /// <summary>
        /// The start url of a launch, with the execution options after '&amp;'.
        /// </summary>
        public string StartUrl
        {
            get
            {
                int timeout = this.manager == null ? 15000 : this.manager.Settings.ClientReadyTimeout;
                return string.Format(CultureInfo.InvariantCulture, "about:blank&mode=Execution&loadingtimeout={0}&webComponents=1", timeout);
            }
        }

        internal HostsProxy HostsProxy
        {
            get
            {
                lock (this.hostsProxyLock)
                {
                    if (this.hostsProxy == null)
                    {
                        this.hostsProxy = HostsProxy.Instance;
                        this.hostsProxy.MessageReceived += this.OnMessageReceived;
                        this.hostsProxy.SessionClosed += this.OnSessionClosed;
                    }
                    return this.hostsProxy;
                }
            }
        }

        public Task StartSession(Manager manager, BrowserType browserType, bool startInWindowMode, bool reuseUserData)
        {
            if (!browserType.IsHeadless())
            {
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture,
                    "A {0} browser can't be launched through the DevTools protocol.", browserType));
            }

            // The hosts proxy listens before the browser is launched, so its first connect is heard.
            var proxy = this.HostsProxy;
            if (browserType == BrowserType.ChromeHeadless)
            {
                ChromeHeadlessActions.LaunchNewBrowserInstance(manager);
            }
            else
            {
                EdgeChromiumHeadlessActions.LaunchNewBrowserInstance(manager);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Sends the command to the client's session and waits for its answer, up to the timeout.
        /// </summary>
        internal BrowserCommand SendCommand(string clientId, BrowserCommand command, int timeout)
        {
            string sessionId;
            if (!this.clientSessions.TryGetValue(clientId, out sessionId))
            {
                throw new InvalidOperationException("Browser '" + clientId + "' is not connected.");
            }

            command.ClientId = clientId;
            command.RequestId = Guid.NewGuid().ToString();
            var pending = new PendingCommand(sessionId);
            this.pendingCommands[command.RequestId] = pending;
            try
            {
                string message = JsonConvert.SerializeObject(new { message = HostsManagerCommands.ExecuteCommand, data = command });
                this.HostsProxy.SendMessage(sessionId, message);
                if (!pending.Answer.Task.Wait(timeout))
                {
                    throw new TimeoutException(string.Format(CultureInfo.InvariantCulture,
                        "Browser '{0}' did not answer {1}/{2} within {3} ms.", clientId, command.CommandType,
                        command.CommandType == BrowserCommandType.Information ? command.InformationType.ToString() : command.ActionType.ToString(), timeout));
                }
                return pending.Answer.Task.Result;
            }
            finally
            {
                this.pendingCommands.TryRemove(command.RequestId, out pending);
            }
        }

        /// <summary>
        /// Closing the main tab of a session ends the session (its browser process): waits for
        /// that end, up to the timeout, so the process that closed it may exit.
        /// </summary>
        internal void WaitForSessionEnd(string clientId, int timeout)
        {
            foreach (var main in this.mainClients)
            {
                if (main.Value == clientId)
                {
                    Task closing;
                    if (this.SessionEnded(main.Key).Task.Wait(timeout) && this.sessionsClosing.TryGetValue(main.Key, out closing))
                    {
                        closing.Wait(timeout);
                    }
                }
            }
        }

        private TaskCompletionSource<bool> SessionEnded(string sessionId)
        {
            return this.sessionsEnded.GetOrAdd(sessionId, id => new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously));
        }

        private void OnMessageReceived(object sender, NewMessageEventArgs e)
        {
            try
            {
                JObject body = JObject.Parse(e.Message);
                JToken data = body["data"];
                switch (body.Value<string>("message"))
                {
                    case HostsManagerCommands.Connect:
                        this.ClientConnected(e.SessionId, data.ToObject<ClientConnectParams>());
                        break;
                    case HostsManagerCommands.SetCommandResponse:
                        var response = data.ToObject<BrowserCommand>();
                        PendingCommand pending;
                        if (response.RequestId != null && this.pendingCommands.TryGetValue(response.RequestId, out pending))
                        {
                            pending.Answer.TrySetResult(response);
                        }
                        break;
                    case HostsManagerCommands.Disconnect:
                        string clientId = data.Value<string>();
                        string removed;
                        if (this.clientSessions.TryRemove(clientId, out removed) && this.manager != null)
                        {
                            this.manager.RemoveBrowser(clientId);
                        }
                        break;
                    case "browserState":
                        // The main tab of the session closed: the session (its browser process) ends too.
                        if (data.Value<string>("state") == "mainClosed")
                        {
                            this.sessionsClosing[e.SessionId] = Task.Run(() => this.HostsProxy.CloseSession(e.SessionId));
                        }
                        break;
                    default:
                        TraceInfo.WebSocket.WriteLine("Browser message: " + e.Message);
                        break;
                }
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex, "Handling browser message " + e.Message);
            }
        }

        /// <summary>
        /// Hands a browser that connected before (to the designer) to the registered manager, as if
        /// it connected now; its messages reach this mediator from then on.
        /// </summary>
        public void ConnectExistingClient(ExistingBrowserInfo browserInfo)
        {
            var proxy = this.HostsProxy;
            this.ClientConnected(browserInfo.SessionId, browserInfo.ConnectParams);
        }

        private void ClientConnected(string sessionId, ClientConnectParams clientParams)
        {
            Manager owner = this.manager;
            if (owner == null)
            {
                TraceInfo.Error.WriteLine("Browser '{0}' connected with no manager to take it.", clientParams.ClientId);
                return;
            }

            this.clientSessions[clientParams.ClientId] = sessionId;
            this.mainClients.TryAdd(sessionId, clientParams.ClientId);
            Browser browser = AssemblyLoader.CreateHeadlessBrowser(clientParams, owner);
            owner.OnClientConnected(clientParams, browser);
        }

        /// <summary>
        /// The commands still waiting on a closed session are answered in error.
        /// </summary>
        private void OnSessionClosed(object sender, string sessionId)
        {
            this.SessionEnded(sessionId).TrySetResult(true);
            foreach (var pending in this.pendingCommands.Values)
            {
                if (pending.SessionId == sessionId)
                {
                    pending.Answer.TrySetException(new InvalidOperationException("The browser session closed."));
                }
            }
            foreach (var client in this.clientSessions)
            {
                string removed;
                if (client.Value == sessionId && this.clientSessions.TryRemove(client.Key, out removed) && this.manager != null)
                {
                    this.manager.RemoveBrowser(client.Key);
                }
            }
        }

        private class PendingCommand
        {
            public PendingCommand(string sessionId)
            {
                this.SessionId = sessionId;
                this.Answer = new TaskCompletionSource<BrowserCommand>(TaskCreationOptions.RunContinuationsAsynchronously);
            }

            public string SessionId { get; }

            public TaskCompletionSource<BrowserCommand> Answer { get; }
        }
    }
}
