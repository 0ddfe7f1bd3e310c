/*
 * Exposes one object as a WCF service that fronts three things: a WebSocket server, an in-memory
 * HTTP file server and a CDP browser manager that is created on demand. Calls on the three
 * contracts are passed straight through to WebSocketHost, WebFilesHost or the browser manager.
 * Both hosts are built on a single ThreadDispatcher created in the constructor, so their state is
 * reached through that one dispatcher. Messages and session closures from the browser manager are
 * fed back into WebSocketHost, so listeners see them the same way as WebSocket traffic.
 */
using System;
using System.ServiceModel;
using Telerik.TestingFramework.Hosts.Common;
using Telerik.TestStudio.Core.Threading;

namespace Telerik.TestingFramework.Hosts.Manager
{
    /// <summary>
    /// Single instance mode is required because Program hands an already constructed object to
    /// ServiceHost, so every client call reaches this one instance and its shared hosts.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    class HostsManager :
        IWebSocketHost,
        IWebFilesHost,
        IBrowserLauncher
    {
        readonly WebSocketHost _socketHost;
        readonly WebFilesHost _filesHost;
        /// <summary>
        /// Stays null until the first LaunchBrowser call, which is why the forwarding in
        /// SendMessage and CloseSession checks for it.
        /// </summary>
        ArtOfTest.WebAii.Core.IBrowserManager _browserLauncher;

        #region IWebSocketHost

        void IWebSocketHost.RegisterListener(int pid)
        {
            _socketHost.RegisterListener(pid);
        }

        void IWebSocketHost.DeregisterListener(int pid)
        {
            _socketHost.DeregisterListener(pid);
        }        

        int IWebSocketHost.GetPort()
        {
            return _socketHost.Port;
        }

        /// <summary>
        /// A command goes to both transports. The WebSocket host ignores ids it has no session for.
        /// The browser manager receives the command only once a browser has been launched and the
        /// id is not null.
        /// </summary>
        void IWebSocketHost.SendMessage(string sessionId, string command)
        {
            _socketHost.SendMessage(sessionId, command);
            if (sessionId != null && _browserLauncher != null)
            {
                _browserLauncher.SendMessage(sessionId, command);
            }
        }

        void IWebSocketHost.CloseSession(string sessionId)
        {
            _socketHost.CloseSession(sessionId);
            if (sessionId != null && _browserLauncher != null)
            {
                _browserLauncher.Close(sessionId);
            }
        }

        #endregion

        #region IWebFilesHost

        int IWebFilesHost.GetPort()
        {
            return _filesHost.Port;
        }

        string IWebFilesHost.GetBaseUrl()
        {
            return _filesHost.BaseUrl;
        }

        void IWebFilesHost.MapUrl(string url, byte[] content)
        {
            _filesHost.MapUrl(url, content);
        }

        void IWebFilesHost.UnmapUrl(string url)
        {
            _filesHost.UnmapUrl(url);
        }

        void IWebFilesHost.MapResource(string name, byte[] content)
        {
            _filesHost.MapResource(name, content);
        }

        void IWebFilesHost.UnmapResource(string name)
        {
            _filesHost.UnmapResource(name);
        }

        #endregion

        /// <summary>
        /// Subscribers are stored on the WebSocket host, which raises the event when its last
        /// registered listener is removed.
        /// </summary>
        public event Action AllClientsClosed
        {
            add => _socketHost.AllClientsClosed += value;
            remove => _socketHost.AllClientsClosed -= value;
        }

        public HostsManager() 
        {
            // One dispatcher is shared by both hosts. Construction waits until it is operational
            // because each host dispatches work to it from its own callbacks.
            var dispatcher = new ThreadDispatcher("Host manager common dispatcher", System.Threading.ApartmentState.STA, 262144);
            dispatcher.WaitTillOperational();
            _socketHost = new WebSocketHost(dispatcher);
            _filesHost = new WebFilesHost(dispatcher);

        }

        private void BrowserLauncher_SendMessageToHost(object sender, ArtOfTest.WebAii.Core.NewMessageEventArgs e)
        {
            _socketHost.NewMessageReceived(e.SessionId, e.Message);   
        }

        private void BrowserLauncher_SessionClosed(object sender, string sessionId)
        {
            _socketHost.SessionClosed (sessionId);
        }  

        /// <summary>
        /// The browser manager is created, and its two events subscribed, only on the first launch.
        /// Later launches reuse it without adding duplicate handlers.
        /// </summary>
        void IBrowserLauncher.LaunchBrowser(ILauncherOptions options)
        {      
            if (_browserLauncher == null)
            {
                _browserLauncher = ArtOfTest.WebAii.Core.AssemblyLoader.CreateCDPBrowserManager();
                _browserLauncher.SessionClosed += BrowserLauncher_SessionClosed;
                _browserLauncher.NewMessage += BrowserLauncher_SendMessageToHost;
            }
            _browserLauncher.Launch(options);
        }

    }
}
