/*
 * Relays commands between a BrowserRemoteClient and a caller that polls for work. Each incoming
 * request is parked as the single pending command, and the event thread blocks until SetResponse
 * returns an answer or the configured timeout passes. SetResponse stamps the answer with this
 * proxy's client id, forwards it to the client, clears the pending command and releases the
 * waiting thread. The request handler is attached in the constructor and detached in Disconnect.
 */
namespace ArtOfTest.WebAii.BrowserSpecialized.Firefox
{
    using System;
    using System.Text;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Messaging;
    using ArtOfTest.WebAii.Messaging.Process;
    using ArtOfTest.WebAii.Javascript;
    using ArtOfTest.WebAii.EventsArgs;
    using System.IO;
    using System.Runtime.Serialization.Json;
    using System.Threading;
    using ArtOfTest.Common;

    public class FireFoxClientProxy
    {
        private BrowserRemoteClient _browserClient;
        private string _clientID = string.Empty;
        /// <summary>
        /// Holds the one pending command, or null when nothing awaits an answer; it is written by
        /// the request handler, SetResponse and the timeout path while the getters read it, hence
        /// volatile.
        /// </summary>
        private volatile BrowserCommand _commandCurrentlyExecuting;
        /// <summary>
        /// Starts unsignaled; each Set releases one waiting ProcessCommand and then resets itself.
        /// </summary>
        private AutoResetEvent _signal;
        private bool _isProvisioned;

        public FireFoxClientProxy()
        {
            _browserClient = new BrowserRemoteClient();
            _clientID = _browserClient.ClientId;
            _signal = new AutoResetEvent(false);
            _browserClient.BrowserRequest += new EventHandler<BrowserCommandEventArgs>(_browserClient_BrowserRequest);
        }

        public bool DoProvision(string remoteUrl)
        {
            // The result is kept because Disconnect only disconnects the client after a successful
            // provision.
            _isProvisioned = _browserClient.DoProvision(remoteUrl);
            if (!_isProvisioned)
            {
                //Delete the RegistryKey if the Provision is not successful
                RegistryConstants.DeleteBrowserProvisionerUrl();
            }
            return _isProvisioned;
        }

        public void Disconnect()
        {
            if (_isProvisioned)
            {
                _browserClient.Disconnect();
            }
            // Removing a new delegate for the same method and target detaches the handler added in
            // the constructor.
            _browserClient.BrowserRequest -= new EventHandler<BrowserCommandEventArgs>(_browserClient_BrowserRequest);
        }
        public void LogMesssage(int type, string message)
        {
            // The cast is unchecked, so an int outside LogType's named values still passes through
            // as that number.
            LogType logType = (LogType)type;
            this._browserClient.LogMessage(logType, message);
        }

        public void Connect(string version, System.IntPtr hwnd)
        {
            _browserClient.Connect(BrowserType.FireFox, version, hwnd, false, false, 0);
        }

        public bool SupportsJsLogging()
        {
            return _browserClient.Settings.Web.EnableScriptLogging;
        }

        public void SetResponse(BrowserCommand command)
        {
            if (command != null)
            {
                command.ClientId = this._clientID;
                _browserClient.ProcessResponse(new BrowserCommandEventArgs(command, string.Empty));
                // The command is cleared before Set, so once the waiting thread resumes, polls no
                // longer see the answered command.
                this._commandCurrentlyExecuting = null;
                _signal.Set();
            }
        }

        public BrowserCommand GetRequest { get { return _commandCurrentlyExecuting; } }

        public string GetRequestId
        {
            // Only signals whether a command is pending: "1" when one is, an empty string
            // otherwise.
            get { return _commandCurrentlyExecuting == null ? string.Empty : "1"; }
        }

        public string ClientId { get { return this._clientID; } }

        public void DispatchJavascriptEvent(string eventMessage)
        {
            var serializer = new DataContractJsonSerializer(typeof(JavascriptEventMessage));
            MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(eventMessage));
            JavascriptEventMessage parsedEventMessage = serializer.ReadObject(ms) as JavascriptEventMessage;
            // A null deserialization result is rejected with an ArgumentException that names the
            // eventMessage parameter.
            if (parsedEventMessage == null)
            {
                throw new ArgumentException("JavascriptEventMessage could not be properly deserialized", "eventMessage");
            }
            _browserClient.DispatchJavascriptEvent(parsedEventMessage);
        }

        /// <summary>
        /// Handler when a browser request comes in for the server to process
        /// </summary>
        /// <param name="sender">Object sending it</param>
        /// <param name="e">Event args</param>
        private void _browserClient_BrowserRequest(object sender, BrowserCommandEventArgs e)
        {
            // Process it now
            ProcessCommand(e);
        }

        private void ProcessCommand(BrowserCommandEventArgs e)
        {
            // When the client is not connected, the request is dropped: it is neither offered to
            // polls nor waited on.
            if (_browserClient.IsConnected)
            {
                // Drop any signal left by an answer that arrived after an earlier wait timed out.
                this._signal.Reset();
                this._commandCurrentlyExecuting = e.Command;
                // Blocks the thread raising the event until SetResponse signals or
                // ExecuteCommandTimeout passes.
                if (!this._signal.WaitOne(_browserClient.Settings.ExecuteCommandTimeout))
                {
                    // Timed out: stop offering this command to polls so it is no longer pending.
                    this._commandCurrentlyExecuting = null;
                }
            }
        }
    }
}
