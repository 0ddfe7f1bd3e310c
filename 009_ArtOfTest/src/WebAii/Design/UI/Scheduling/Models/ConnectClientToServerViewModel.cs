/*
 * Checks whether a scheduling server at a given host and port answers and whether it has a storage
 * service configured, then exposes the results as bindable properties.
 * ValidateSchedulingServerAsync drives the check: it raises IsConnecting, builds a communication
 * layer from ServerUrl and pings it, queries storage when a layer was built, then picks a message
 * from Connected and HasStorage. Every setter raises a property-change notification, so bound UI
 * follows each step.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using Telerik.TestingFramework;
using Telerik.TestStudio.Shared.Communication;

namespace ArtOfTest.WebAii.Design.UI.Scheduling.Models
{
    public class ConnectClientToServerViewModel : ViewModelBase<ConnectClientToServerViewModel>
    {
        private string _nameText;
        private string _portText;
        private bool _connected;
        private bool _hasStorage;
        private bool _isConnecting;
        private string _connectionMessage;

        /// <summary>
        /// Both helpers catch every exception, so IsConnecting is always reset at the end.
        /// Connected alone decides failure, and HasStorage only refines the success text.
        /// </summary>
        public async Task ValidateSchedulingServerAsync()
        {
            IsConnecting = true;
            ExecutionManagerCommunicationLayer communicationLayer = await TestExecutionManagerCommunicationLayer();
            if (communicationLayer != null)
            {
                await TestStorageCommunication(communicationLayer);
            }
            // When no layer was built, HasStorage keeps its earlier value, but Connected is then
            // false, so the message ignores it.
            if (Connected)
            {
                ConnectionMessage = HasStorage ? "Connection Successful!" : "This scheduling service has no storage server configured. Please configure storage for this scheduling service.";
            }
            else
            {
                ConnectionMessage = "Can't connect to scheduling server.";
            }
            IsConnecting = false;
        }

        private async Task<ExecutionManagerCommunicationLayer> TestExecutionManagerCommunicationLayer()
        {
            // The layer is assigned before Ping, so a failed ping still returns it and the storage
            // query runs anyway. Null comes back only when construction throws, for example when a
            // non-numeric Port makes ServerUrl null and new Uri rejects it.
            ExecutionManagerCommunicationLayer communicationLayer = null;
            try
            {
                var serializerService = new SerializerService();
                communicationLayer = new ExecutionManagerCommunicationLayer(new Uri(ServerUrl), serializerService, new HttpClient(), null);
                await communicationLayer.Ping();
                Connected = true;
            }
            catch (Exception e)
            {
                TraceInfo.Execution.ReportException(e);
                Connected = false;
            }
            return communicationLayer;
        }

        private async Task TestStorageCommunication(ExecutionManagerCommunicationLayer communicationLayer)
        {
            try
            {
                // Storage counts as present whenever the returned URI is non-null.
                HasStorage = await communicationLayer.GetStorageServiceUriAsync() != null;
            }
            catch (Exception e)
            {
                TraceInfo.Execution.ReportException(e);
                HasStorage = false;
            }
        }

        public string ServerUrl
        {
            get
            {
                int portNumber;
                if (!int.TryParse(Port, out portNumber))
                {
                    return null;
                }
                return new UriBuilder("http", HostName, portNumber).ToString();
            }
            set
            {
                var uri = new Uri(value);
                HostName = uri.Host;
                Port = uri.Port.ToString();
            }
        }

        public bool IsConnecting
        {
            get { return _isConnecting; }
            set
            {
                _isConnecting = value;
                OnPropertyChanged("IsConnecting");
            }
        }

        public string HostName
        {
            get { return _nameText; }
            set
            {
                _nameText = value;
                OnPropertyChanged("HostName");
            }
        }

        public string Port
        {
            get { return _portText; }
            set
            {
                _portText = value;
                OnPropertyChanged("Port");
            }
        }

        /// <summary>
        /// Set only by the ping step, true exactly when Ping completed without throwing.
        /// </summary>
        public bool Connected
        {
            get
            {
                return _connected;
            }
            set
            {
                _connected = value;
                OnPropertyChanged("Connected");
            }
        }

        public bool HasStorage
        {
            get
            {
                return _hasStorage;
            }
            set
            {
                _hasStorage = value;
                OnPropertyChanged("HasStorage");
            }
        }

        public string ConnectionMessage
        {
            get
            {
                return _connectionMessage;
            }
            set
            {
                _connectionMessage = value;
                OnPropertyChanged("ConnectionMessage");
            }
        }
    }
}
