/*
 * Bridges a loopback WebSocket server, used by a browser extension, to WCF listener processes
 * identified by process id. Incoming WebSocket messages and session closures are broadcast to
 * every registered listener, as are those fed in by HostsManager from the browser manager.
 * SendMessage and CloseSession act on the session with the given id. Listeners are dropped when a
 * broadcast to them fails with a CommunicationException or when their process exits, and
 * AllClientsClosed is raised when the last one goes. Every method that touches the dictionaries
 * first checks the shared ThreadDispatcher and re-dispatches itself when needed.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.ServiceModel;
using ArtOfTest.Common;
using SuperSocket.SocketBase;
using SuperSocket.SocketBase.Config;
using SuperSocket.SocketBase.Logging;
using SuperSocket.SocketEngine;
using SuperWebSocket;
using Telerik.TestingFramework.Hosts.Common;
using Telerik.TestingFramework.Hosts.Manager.SocketLogging;
using Telerik.TestStudio.Core.Common;
using Utils = Telerik.TestStudio.Core.Common.Utils;
using Telerik.TestStudio.Core.Threading;

namespace Telerik.TestingFramework.Hosts.Manager
{
    internal class WebSocketHost
    {
        readonly ThreadDispatcher _dispatcher;        
        readonly int _port;        
        readonly WebSocketServer _wsServer;
        /// <summary>
        /// Holds the live WebSocket sessions by SessionID. Entries are added on connect and removed
        /// only in SessionClosed.
        /// </summary>
        readonly Dictionary<String, WebSocketSession> _wsSessions;
        
        public event Action AllClientsClosed;    
        /// <summary>
        /// Holds one WCF proxy per registered listener process id. This count reaching zero is what
        /// raises AllClientsClosed.
        /// </summary>
        readonly Dictionary<Int32, ClientProxy<IWebSocketHostListener>> _listenerClients = 
        new Dictionary<Int32, ClientProxy<IWebSocketHostListener>>();
        readonly Dictionary<Int32, Process> _listenerProcesses = new Dictionary<Int32, Process>();
    
        private void BroadcastToClients (Action<IWebSocketHostListener> action)
        {
            if (_dispatcher.NeedsDispatching())
            {
                _dispatcher.Dispatch (BroadcastToClients, action);
                return;
            }            

            // Failed listeners are collected and deregistered after the loop because the
            // dictionary cannot be changed while it is being enumerated. Only
            // CommunicationException drops a listener, since other exceptions from the action are
            // not caught here.
            List<Int32> toRemove = null;
            foreach (var client in _listenerClients)
            {                
                try
                {
                    action (client.Value.Proxy);
                }
                catch (CommunicationException ex)
                {
                    if (toRemove == null)
                    {
                        toRemove = new List<int>();
                    }
                    toRemove.Add(client.Key);
                    TraceInfo.WebSocket.ReportException(ex);
                }
            }

            if (toRemove != null)
            {
                foreach (var pid in toRemove)
                {
                    DeregisterListener(pid);
                }
            }
        }

        
        private void OnNewSessionConnected(WebSocketSession session)
        {
            if (_dispatcher.NeedsDispatching())
            {
                _dispatcher.Dispatch (OnNewSessionConnected, session);
                return;
            }            
            // Indexer assignment keeps the latest session if an id is seen twice.
            _wsSessions[session.SessionID] = session;
        }

        private void OnSessionClosed(WebSocketSession session, CloseReason value)
        {
            SessionClosed (session.SessionID);
        }

        /// <summary>
        /// Also called by HostsManager for browser manager sessions that never entered _wsSessions.
        /// Remove on an absent id does nothing, and listeners are notified either way.
        /// </summary>
        internal void SessionClosed(string sessionId)
        {
            if (_dispatcher.NeedsDispatching())
            {
                _dispatcher.Dispatch (SessionClosed, sessionId);
                return;
            }
            
            _wsSessions.Remove(sessionId);
            BroadcastToClients(client => client.OnSessionClosed(sessionId));
        }


        private void OnNewMessageReceived(WebSocketSession session, string message)
        {
            NewMessageReceived (session.SessionID, message);
        }

        /// <summary>
        /// Reached both from WebSocket traffic and from the browser manager, so listeners get the
        /// same OnClientResponseReceived call for either source.
        /// </summary>
        internal void NewMessageReceived(string sessionId, string message)
        {
            if (_dispatcher.NeedsDispatching())
            {
                _dispatcher.Dispatch (NewMessageReceived, sessionId, message);
                return;
            }
            
            BroadcastToClients(client => client.OnClientResponseReceived(sessionId, message));
        }       

        public WebSocketHost(ThreadDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
            _wsSessions = new Dictionary<String, WebSocketSession>();
            TraceInfo.WebSocket.WriteLine("Starting a web socket server to communicate with the browser extension...");
            try
            {
                var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                Int32 minimumPort;
                Int32 maximumPort;
                // A missing or non-numeric setting leaves _port at zero, as in WebFilesHost, and a
                // free port is picked instead.
                if (Int32.TryParse(config.AppSettings.Settings["HostsManagerSocketServerMinPort"].Value, out minimumPort) &&
                    Int32.TryParse(config.AppSettings.Settings["HostsManagerSocketServerMaxPort"].Value, out maximumPort))
                {
                    _port = Utils.GetFreePortInRange(minimumPort, maximumPort);
                }
            }
            catch (Exception ex)
            {
                TraceInfo.WebSocket.ReportException(ex);
            }

            if (_port == 0)
            {
                _port = Utils.GetFreePort();
            }

            _wsServer = new WebSocketServer();
            // The session handlers are attached before Setup and Start, so they are in place
            // before the server begins accepting connections.
            _wsServer.NewSessionConnected += OnNewSessionConnected;
            _wsServer.NewMessageReceived += OnNewMessageReceived;
            _wsServer.SessionClosed += OnSessionClosed;
            _wsServer.Setup (new RootConfig(),
                            new ServerConfig {
                                Port = _port,
                                Ip = "127.0.0.1",
                                ReceiveBufferSize = 40960,
                                MaxRequestLength = Int32.MaxValue,
                                MaxConnectionNumber = 100,
                                Mode = SocketMode.Tcp,
                                Name = "TestStudio.SocketServer",
                            }, new SocketServerFactory(), logFactory: new TestStudioSocketLogFactory());

            _wsServer.Start();
            TraceInfo.WebSocket.WriteLine(String.Format("A web socket server was successfully started on port: {0}.", _port));
        }

        public Int32 Port
        {
            get { return _port; }
        }

        public void RegisterListener(int pid)
        {
            if (_dispatcher.NeedsDispatching())
            {
                _dispatcher.Dispatch (RegisterListener, pid);
                return;
            }
            
            // A pid that is already registered is ignored, so repeated registration creates no
            // second proxy or exit watcher.
            if (_listenerClients.ContainsKey(pid))
            {
                return;
            }

            try
            {
                string address = String.Format (HostsConstants.BrowserMessageListenerAddressBase, pid);                
                var binding = new NetNamedPipeBinding ();
                _listenerClients[pid] = new ClientProxy<IWebSocketHostListener> (binding, new EndpointAddress (address));
                
                // Throws if no process has this id. The catch below then removes the proxy just
                // added, and if it was the only one, AllClientsClosed fires.
                var listenerProcess = Process.GetProcessById(pid);
                // A thread pool worker blocks until the listener process exits and then
                // deregisters it. The finally makes that happen even when the process lookup
                // inside the worker fails.
                System.Threading.ThreadPool.QueueUserWorkItem(o =>
                    {
                        try
                        {
                            using (var process = Process.GetProcessById(pid))
                            {
                                process.WaitForExit();
                            }
                        }
                        catch (Exception e)
                        {
                            TraceInfo.Error.ReportException (e);
                        }
                        finally
                        {
                            DeregisterListener(pid);
                        }
                    });

                _listenerProcesses[pid] = listenerProcess;
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex);
                // automatically deregister 
                DeregisterListener (pid);
            }
        }

        public void DeregisterListener(int pid)
        {            
            if (_dispatcher.NeedsDispatching())
            {
                _dispatcher.Dispatch (DeregisterListener, pid);
                return;
            }            

            // Unknown pids return early. The same listener can be deregistered by a failed
            // broadcast, a process exit and a failed registration, and this check makes each
            // removal raise AllClientsClosed at most once.
            if (!_listenerClients.ContainsKey (pid))
            {
                return;
            }
            
            _listenerClients.Remove(pid);
            if (_listenerProcesses.ContainsKey(pid))
            {
                _listenerProcesses.Remove(pid);
            }
            
            // Raised every time the count drops to zero, so it can fire again if listeners
            // register after an earlier exit signal.
            if (_listenerClients.Count == 0)
            {
                // all clients closed
                if (AllClientsClosed != null)
                {
                    AllClientsClosed();
                }
            }
        }

        public void SendMessage(string sessionId, string command)
        {
            if (_dispatcher.NeedsDispatching())
            {
                _dispatcher.Dispatch (SendMessage, sessionId, command);
                return;
            }            

            try
            {
                WebSocketSession session;
                // A message for an unknown session id is dropped silently, and send failures are
                // only logged.
                if (_wsSessions.TryGetValue(sessionId, out session))
                {
                    session.Send(command);
                }
            }
            catch (Exception ex)
            {
                TraceInfo.WebSocket.ReportException(ex);
            }
        }

        public void CloseSession(string sessionId)
        {            
            if (_dispatcher.NeedsDispatching())
            {
                _dispatcher.Dispatch (CloseSession, sessionId);
                return;
            }            

            try
            {
                WebSocketSession session;
                // The session is not removed from _wsSessions here. Removal happens only through
                // SessionClosed, which the server's SessionClosed event reaches via
                // OnSessionClosed.
                if (!_wsSessions.TryGetValue(sessionId, out session))
                {
                    return;
                }

                session.Close();
            }
            catch (Exception ex)
            {
                TraceInfo.WebSocket.ReportException(ex);
            }
        }
    }
}
