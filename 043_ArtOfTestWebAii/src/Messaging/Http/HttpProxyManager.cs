using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Messaging.Http
{
    /// <summary>
    /// Runs the framework's HTTP proxy program (ArtOfTest.WebAii.HttpProxy.exe, found by
    /// HttpProxyConstants.ExecutablePath) on a port of this machine for a manager, and keeps the
    /// listeners of the requests and responses that pass it and the traffic events of a profiled
    /// run. The proxy program relays plain HTTP and reports no traffic back to this process (the
    /// repository has no channel for it), so no listener is called yet and a profiled run gives no
    /// traffic events.
    /// </summary>
    public class HttpProxyManager
    {
        /// <summary>
        /// The port the proxy program listens on when none is given (its own default too).
        /// </summary>
        public const int DefaultPort = 9001;

        private readonly Manager _manager;
        private readonly int _port;
        private readonly object _lock = new object();
        private readonly List<RequestListenerInfo> _requestListeners = new List<RequestListenerInfo>();
        private readonly List<ResponseListenerInfo> _responseListeners = new List<ResponseListenerInfo>();
        private readonly Queue<HttpTrafficEvent> _profilingData = new Queue<HttpTrafficEvent>();
        private System.Diagnostics.Process _proxy;

        public HttpProxyManager(Manager manager, int port)
        {
            _manager = manager;
            _port = port;
        }

        private bool IsRunning
        {
            get { return _proxy != null && !_proxy.HasExited; }
        }

        /// <summary>
        /// Starts the proxy program on 127.0.0.1 at Port unless it runs already; with waitForProxy,
        /// waits (up to the manager's client-ready timeout) until the port takes connections.
        /// </summary>
        public void Start(bool waitForProxy)
        {
            if (IsRunning)
            {
                return;
            }

            ProcessStartInfo startInfo = new ProcessStartInfo(HttpProxyConstants.ExecutablePath(), _port + " 127.0.0.1");
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardInput = true;
            startInfo.RedirectStandardOutput = true;
            startInfo.CreateNoWindow = true;
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                startInfo.Arguments = "\"" + startInfo.FileName + "\" " + startInfo.Arguments;
                startInfo.FileName = "mono";
            }
            _proxy = System.Diagnostics.Process.Start(startInfo);
            _proxy.BeginOutputReadLine();
            TraceInfo.Uncategorized.WriteLine("HTTP proxy started on port {0} (process {1}).", _port, _proxy.Id);

            if (waitForProxy)
            {
                DateTime end = DateTime.Now.AddMilliseconds(_manager.Settings.ClientReadyTimeout);
                while (!IsListening())
                {
                    if (_proxy.HasExited || DateTime.Now > end)
                    {
                        throw new TimeoutException(string.Format("The HTTP proxy did not start listening on port {0}.", _port));
                    }
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Stops the proxy program (it stops on a line of input).
        /// </summary>
        public void Stop()
        {
            System.Diagnostics.Process proxy = _proxy;
            _proxy = null;
            if (proxy == null)
            {
                return;
            }
            try
            {
                if (!proxy.HasExited)
                {
                    proxy.StandardInput.WriteLine();
                    if (!proxy.WaitForExit(5000))
                    {
                        proxy.Kill();
                    }
                }
            }
            catch (InvalidOperationException)
            {
                // it has exited meanwhile
            }
            proxy.Dispose();
        }

        public void AddBeforeRequestListener(RequestListenerInfo listener)
        {
            lock (_lock)
            {
                _requestListeners.Add(listener);
            }
        }

        public void RemoveBeforeRequestListener(RequestListenerInfo listener)
        {
            lock (_lock)
            {
                _requestListeners.Remove(listener);
            }
        }

        public void AddBeforeResponseListener(ResponseListenerInfo listener)
        {
            lock (_lock)
            {
                _responseListeners.Add(listener);
            }
        }

        public void RemoveBeforeResponseListener(ResponseListenerInfo listener)
        {
            lock (_lock)
            {
                _responseListeners.Remove(listener);
            }
        }

        /// <summary>
        /// Starts keeping the traffic events of a profiled run (those kept before are dropped).
        /// </summary>
        public void StartProfiling()
        {
            lock (_lock)
            {
                _profilingData.Clear();
            }
        }

        /// <summary>
        /// Stops profiling and gives the traffic events kept since StartProfiling.
        /// </summary>
        public Queue<HttpTrafficEvent> StopProfiling()
        {
            lock (_lock)
            {
                Queue<HttpTrafficEvent> data = new Queue<HttpTrafficEvent>(_profilingData);
                _profilingData.Clear();
                return data;
            }
        }

        private bool IsListening()
        {
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    client.Connect("127.0.0.1", _port);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
