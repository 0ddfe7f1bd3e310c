using System;
using System.IO.Pipes;
using System.Threading;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.EventsArgs;
using ArtOfTest.WebAii.Javascript;

namespace ArtOfTest.WebAii.Messaging.Process
{
    /// <summary>
    /// The client end of a command pipe, run inside the automated process (an in-process agent
    /// such as the WPF one): it connects to the pipe the framework provisioned, says who it is
    /// (a ClientConnectParams message), then answers each BrowserCommand the framework sends, one
    /// at a time, in the order they come.
    /// </summary>
    public class BrowserRemoteClient
    {
        /// <summary>
        /// How long DoProvision waits for the framework's pipe.
        /// </summary>
        private const int ProvisionTimeout = 10000;

        private NamedPipeClientStream _pipe;
        private Thread _reader;
        private volatile bool _connected;

        public BrowserRemoteClient()
            : this(null)
        {
        }

        public BrowserRemoteClient(string clientId)
        {
            ClientId = string.IsNullOrEmpty(clientId) ? Guid.NewGuid().ToString() : clientId;
        }

        public string ClientId { get; private set; }

        public bool IsConnected
        {
            get { return _connected && _pipe != null && _pipe.IsConnected; }
        }

        /// <summary>
        /// Raised on the reader thread for each command the framework sends.
        /// </summary>
        public event EventHandler<BrowserCommandEventArgs> BrowserRequest;

        /// <summary>
        /// Connects to the framework's pipe on this machine; false when it is not there in time.
        /// </summary>
        public bool DoProvision(string pipeName)
        {
            try
            {
                var pipe = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut, PipeOptions.None);
                pipe.Connect(ProvisionTimeout);
                pipe.ReadMode = PipeTransmissionMode.Message;
                _pipe = pipe;
                return true;
            }
            catch (Exception e)
            {
                TraceInfo.Error.ReportException(e, "Unable to reach the framework pipe " + pipeName);
                return false;
            }
        }

        /// <summary>
        /// Introduces this client to the framework and starts answering its commands.
        /// </summary>
        public void Connect(BrowserType browserType, string version, IntPtr hwnd, bool isUILess, bool isDialog, int processId)
        {
            var connectParams = new ClientConnectParams(ClientId, (BrowserTypeTransport)browserType, version, hwnd, isUILess, isDialog, false);
            connectParams.BrowserProcessId = processId;
            PipeCommunication.WriteCommandToPipe(new PipeCommand<ClientConnectParams>(connectParams), _pipe, true);
            _connected = true;

            _reader = new Thread(ReadCommands);
            _reader.IsBackground = true;
            _reader.Name = "BrowserRemoteClient reader " + ClientId;
            _reader.Start();
        }

        /// <summary>
        /// What the framework asks of the client (Silverlight support, script logging); the defaults (all off) until
        /// it says otherwise.
        /// </summary>
        public BrowserRemotedSettings Settings { get; private set; } = new BrowserRemotedSettings();

        /// <summary>
        /// Sends a log line to the framework's log (the IE add-on passes on what a page logs).
        /// </summary>
        public void LogMessage(LogType logType, string message)
        {
            if (IsConnected)
            {
                PipeCommunication.WriteCommandToPipe(new LogMessageCommand(logType, message), _pipe, true);
            }
        }

        /// <summary>
        /// Tells the framework that a DOM event it attached a handler to has fired.
        /// </summary>
        public void DispatchJavascriptEvent(JavascriptEventMessage eventMessage)
        {
            if (IsConnected)
            {
                PipeCommunication.WriteCommandToPipe(new JavaScriptEventCommand(eventMessage), _pipe, true);
            }
        }

        /// <summary>
        /// Tells the framework that the application opened a new window (its handle and tag), so that it connects
        /// that window too. The framework reads it with the answer to one of its commands.
        /// </summary>
        public void ReportNewWindow(IntPtr hwnd, string tag, int pid)
        {
            if (IsConnected)
            {
                PipeCommunication.WriteCommandToPipe(new ReportNewWindowCommand(hwnd, tag, pid), _pipe, true);
            }
        }

        /// <summary>
        /// Sends the answered command back to the framework.
        /// </summary>
        public void ProcessResponse(BrowserCommandEventArgs e)
        {
            if (IsConnected)
            {
                PipeCommunication.WriteCommandToPipe(e.Command, _pipe, true);
            }
        }

        public void Disconnect()
        {
            _connected = false;
            NamedPipeClientStream pipe = _pipe;
            if (pipe != null)
            {
                pipe.Dispose();
            }
        }

        private void ReadCommands()
        {
            while (IsConnected)
            {
                BrowserCommand command = PipeCommunication.ReadCommandFromPipe<BrowserCommand>(_pipe);
                if (command == null)
                {
                    // The framework closed its end.
                    break;
                }

                EventHandler<BrowserCommandEventArgs> handler = BrowserRequest;
                if (handler != null)
                {
                    handler(this, new BrowserCommandEventArgs(command));
                }
            }
            _connected = false;
        }
    }
}
