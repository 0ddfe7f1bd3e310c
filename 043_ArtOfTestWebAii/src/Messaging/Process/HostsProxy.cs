using System;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.Threading;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using Telerik.TestingFramework.Hosts.Common;

namespace ArtOfTest.WebAii.Messaging.Process
{
    /// <summary>
    /// The framework's end of the hosts manager: launches the DevTools-managed browsers, sends
    /// their sessions messages and hears their answers (as the manager's IWebSocketHostListener).
    /// The hosts manager program is reached over its named pipes, and started when it is not up;
    /// where it can't be reached (a runtime without named-pipe WCF, or no program to start), the
    /// browser manager that the program would load runs in this process instead.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal class HostsProxy : IWebSocketHostListener
    {
        private const int HostStartTimeout = 15000;

        private static readonly Lazy<HostsProxy> instance = new Lazy<HostsProxy>(() => new HostsProxy(), LazyThreadSafetyMode.ExecutionAndPublication);

        private ServiceHost listenerHost;
        private ClientProxy<IWebSocketHost> socketHost;
        private ClientProxy<IBrowserLauncher> browserLauncher;
        private IBrowserManager browserManager;

        private HostsProxy()
        {
            try
            {
                this.ConnectToHostsManager();
            }
            catch (Exception ex)
            {
                TraceInfo.WebSocket.WriteLine("The hosts manager can't be reached ({0}); the browser manager runs in this process.", ex.Message);
                this.CloseConnection();
                this.browserManager = AssemblyLoader.CreateCDPBrowserManager();
                if (this.browserManager == null)
                {
                    throw new InvalidOperationException("Neither the hosts manager nor the DevTools browser manager could be loaded.", ex);
                }
                this.browserManager.NewMessage += (sender, e) => this.OnClientResponseReceived(e.SessionId, e.Message);
                this.browserManager.SessionClosed += (sender, sessionId) => this.OnSessionClosed(sessionId);
            }
        }

        public static HostsProxy Instance
        {
            get { return instance.Value; }
        }

        /// <summary>
        /// A message from a browser session (sender is null, the session id and message are in
        /// the arguments).
        /// </summary>
        public event EventHandler<NewMessageEventArgs> MessageReceived;

        public event EventHandler<string> SessionClosed;

        public void LaunchBrowser(ILauncherOptions options)
        {
            if (this.browserManager != null)
            {
                this.browserManager.Launch(options);
            }
            else
            {
                this.browserLauncher.Proxy.LaunchBrowser(options);
            }
        }

        public void SendMessage(string sessionId, string message)
        {
            if (this.browserManager != null)
            {
                this.browserManager.SendMessage(sessionId, message);
            }
            else
            {
                this.socketHost.Proxy.SendMessage(sessionId, message);
            }
        }

        public void CloseSession(string sessionId)
        {
            if (this.browserManager != null)
            {
                this.browserManager.Close(sessionId);
            }
            else
            {
                this.socketHost.Proxy.CloseSession(sessionId);
            }
        }

        #region IWebSocketHostListener

        public void OnClientResponseReceived(string sessionId, string response)
        {
            this.MessageReceived?.Invoke(null, new NewMessageEventArgs(sessionId, response));
        }

        public void OnSessionClosed(string sessionId)
        {
            this.SessionClosed?.Invoke(null, sessionId);
        }

        #endregion

        private void ConnectToHostsManager()
        {
            var binding = new NetNamedPipeBinding
            {
                MaxReceivedMessageSize = Int32.MaxValue,
                ReceiveTimeout = TimeSpan.MaxValue,
                SendTimeout = TimeSpan.MaxValue,
            };
            int pid = System.Diagnostics.Process.GetCurrentProcess().Id;

            if (!IsHostUp())
            {
                StartHostsManager();
            }

            // The listener is opened before the manager is asked to call it back.
            this.listenerHost = new ServiceHost(this);
            this.listenerHost.AddServiceEndpoint(typeof(IWebSocketHostListener), binding, string.Format(HostsConstants.BrowserMessageListenerAddressBase, pid));
            this.listenerHost.Open();

            this.socketHost = new ClientProxy<IWebSocketHost>(binding, new EndpointAddress(HostsConstants.HostManagerAddress));
            this.browserLauncher = new ClientProxy<IBrowserLauncher>(binding, new EndpointAddress(HostsConstants.HostManagerAddress));
            this.socketHost.Proxy.RegisterListener(pid);
        }

        private static bool IsHostUp()
        {
            Mutex isUp;
            if (Mutex.TryOpenExisting(HostsConstants.HostIsUpMutexName, out isUp))
            {
                isUp.Dispose();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Starts the hosts manager program from the framework's bin folder and waits until it
        /// says it is up.
        /// </summary>
        private static void StartHostsManager()
        {
            string binPath = RegistryConstants.BinPath ?? AppDomain.CurrentDomain.BaseDirectory;
            string exePath = Path.Combine(binPath, HostsConstants.ExecutableName);
            if (!File.Exists(exePath))
            {
                throw new FileNotFoundException("The hosts manager program was not found.", exePath);
            }

            System.Diagnostics.Process.Start(new ProcessStartInfo(exePath) { UseShellExecute = false, CreateNoWindow = true });
            Stopwatch watch = Stopwatch.StartNew();
            while (!IsHostUp())
            {
                if (watch.ElapsedMilliseconds > HostStartTimeout)
                {
                    throw new TimeoutException("The hosts manager did not start within " + HostStartTimeout + " ms.");
                }
                Thread.Sleep(100);
            }
        }

        private void CloseConnection()
        {
            foreach (ICommunicationObject channel in new ICommunicationObject[] { this.socketHost, this.browserLauncher, this.listenerHost })
            {
                try
                {
                    channel?.Abort();
                }
                catch (Exception)
                {
                }
            }
            this.socketHost = null;
            this.browserLauncher = null;
            this.listenerHost = null;
        }
    }
}
