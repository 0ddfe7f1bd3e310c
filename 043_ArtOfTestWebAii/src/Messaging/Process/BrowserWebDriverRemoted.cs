/*
 * Browser connection that forwards every browser command to an IWebDriverCommandProcessor, and
 * takes its connection state from that processor and its instance id from the client id it was
 * given. Ending the session sends an EndCommunication command marked as a window close, but only
 * while the processor reports a connection. After that, End removes the browser from the Manager
 * under that client id.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;

namespace ArtOfTest.WebAii.Messaging.Process
{
    internal class BrowserWebDriverRemoted : IBrowserRemoted
    {
        public BrowserWebDriverRemoted(Manager manager, string clientId, IWebDriverCommandProcessor commandProcessor)
        {
            this.manager = manager;
            this.clientId = clientId;
            this.commandProcessor = commandProcessor;
        }

        public BrowserCommand ProcessBrowserRequest(BrowserCommand command, string requestId)
        {
            return commandProcessor.ProcessCommand(command);
        }

        public ClientConnectParams HandshakeAndConnect()
        {
            throw new NotImplementedException();
        }

        public bool IsConnected {
            get
            {
                return commandProcessor.IsConnected;
            }
        }

        public string InstanceId {
            get
            {
                return clientId;
            }
        }

        public Manager Manager {
            get
            {
                return manager;
            }
        }

        public void Start()
        {
            throw new NotImplementedException();
        }

        public void End(int timeout)
        {
            if(IsConnected) //just in case
            {
                BrowserCommand command = new BrowserCommand(BrowserCommandType.EndCommunication, BrowserInformationType.None, BrowserActionType.WndClosed, string.Empty, null);
                command.ClientId = InstanceId;

                commandProcessor.ProcessCommand(command);
            }

            // Removal runs whether or not the end command could be sent, so the Manager drops the
            // entry even when the processor is already disconnected.
            manager.RemoveBrowser(clientId);
        }
        
        private readonly string clientId;
        private readonly Manager manager;
        private readonly IWebDriverCommandProcessor commandProcessor;
    }
}
