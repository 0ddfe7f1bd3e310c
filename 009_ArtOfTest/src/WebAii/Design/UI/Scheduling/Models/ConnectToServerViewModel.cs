/*
 * Backs the dialog that connects a project to a scheduling server. It works on its own
 * UserSettings instance, filled from the active settings, rather than on the active settings
 * themselves. It wraps a ConnectClientToServerViewModel seeded with the saved or default server
 * URL and re-raises that inner model's property changes as its own. When IsConnected becomes true,
 * a background task builds an Autofac container, resolves a logging-status view model and a
 * communication layer, and hands the view model back through the UI dispatcher. IsValid combines
 * connection state, the local-or-TFS choice and the project folder or repository, and UseLocal
 * pushes that result to the Control's OK button.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.SourceControl;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using ArtOfTest.WebAii.Design.UI.Scheduling.ViewModels;
using ArtOfTest.WebAii.Design.UI.Scheduling.ViewModels.Commands;
using ArtOfTest.WebAii.Design.UI.Scheduling.ViewModels.Interfaces;

using Autofac;

using Telerik.TestingFramework;
using Telerik.TestingFramework.Wpf;
using Telerik.TestStudio.Interfaces.Communication;
using Telerik.TestStudio.Interfaces.Serialization;
using Telerik.TestStudio.Shared;

namespace ArtOfTest.WebAii.Design.UI.Scheduling.Models
{
    public class ConnectToServerViewModel : ViewModelBase<ConnectToServerViewModel>
    {
        /// <summary>
        /// ConnectedText fills {0} with the server address of the project's repository.
        /// </summary>
        private const string CONNECTED_TEXT = "Newest versions from {0} will be automatically pushed.";
        private readonly ConnectClientToServerViewModel _connectClientToServerViewModel = null;
        /// <summary>
        /// Besides the IsConnected setter, IsServerRemote, IsServerLocal and the default branch of
        /// the inner model's handler write this field directly, with no change notification and
        /// without loading or clearing LogStatusViewModel.
        /// </summary>
        private bool _isConnected = false;
        private bool _hasStorage = false;
        private bool _isServerRemote;
        private bool _isServerLocal;
        private bool _isModified;
        private IExecutionServerLoggingStatusViewModel _logStatusViewModel;

        public ConnectToServerViewModel()
        {

            // Make a copy of the user settings
            Settings = new UserSettings();
            Settings.CopyFrom(Orchestrator.Current.ActiveSettings);

            _connectClientToServerViewModel = new ConnectClientToServerViewModel();

            // The handler is attached before ServerUrl is assigned, so any change notification
            // from that assignment already reaches it, and a name not listed there falls into its
            // default branch.
            _connectClientToServerViewModel.PropertyChanged += _connectClientToServerViewModel_PropertyChanged;

            string uri = Orchestrator.Current.ActiveSettings.ScheduleServerUrl;

            // A null or empty saved URL falls back to Communicator.DefaultServiceUrl.
            if (! string.IsNullOrEmpty(uri))
            {
                _connectClientToServerViewModel.ServerUrl = uri;
            }
            else
            {
                _connectClientToServerViewModel.ServerUrl = Communicator.DefaultServiceUrl;
            }

            // The two flags start as opposites, and each setter also writes _isConnected. If
            // remote is true, _isConnected becomes false and the local setter sees no change. If
            // remote is false, the remote setter sees no change and the local setter sets
            // _isConnected to true without notifying.
            IsServerRemote = Orchestrator.Current.ActiveSettings.IsScheduleServerRemote;
            IsServerLocal = !IsServerRemote;
        }

        /// <summary>
        /// The setter always raises its notification, even when the value is unchanged. Each true
        /// assignment starts a new background load of the log view model, and false drops the
        /// current one.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return this._isConnected;
            }
            set
            {
                this._isConnected = value;
                this.OnPropertyChanged("IsConnected");
                if(this._isConnected)
                {
                    this.UpdateLogViewModel();
                }
                else {
                    LogStatusViewModel = null;
                }
            }
        }

        /// <summary>
        /// Runs off the UI thread. If the URL does not parse, it returns early and leaves
        /// LogStatusViewModel unchanged; otherwise it publishes the new view model through the
        /// dispatcher read before the task started.
        /// </summary>
        private void UpdateLogViewModel()
        {
            // Get the dispatcher context
            var capturedContext = Dispatcher;

            // Run our task that is going to get the data from server
            Task.Run(async () =>
            {
                // Get commlayer
                var builder = new ContainerBuilder();

                builder.RegisterModule<SharedModule>();
                builder.RegisterType<SerializerService>().As<ISerializerService>();
                builder.RegisterType<ExecutionServerLoggingStatusViewModel>().AsImplementedInterfaces();
                builder.RegisterType<DialogInvokerBase>().AsImplementedInterfaces();
                builder.RegisterType<ClearLogCommand>().AsImplementedInterfaces();
                builder.RegisterType<EnableLogCommand>().AsImplementedInterfaces();
                builder.RegisterType<ViewLogCommand>().AsImplementedInterfaces();

                Uri uri;
                // A relative or malformed ServerUrl ends the task silently, so no log view model
                // appears for it.
                if (!Uri.TryCreate(_connectClientToServerViewModel.ServerUrl, UriKind.Absolute, out uri))
                {
                    return;
                }
                

                // Any registered component that asks the container for a Uri receives this parsed
                // server address.
                builder.RegisterInstance<Uri>(uri);

                var container = builder.Build();

                var newViewModel = container.Resolve<IExecutionServerLoggingStatusViewModel>();
                var commLayer = container.Resolve<IBaseCommunicationLayer>();

                // The first LogEnabled value is awaited before the view model is published, so the
                // view already receives an initial value.
                newViewModel.LogEnabled = await commLayer.LogEnabled();
                // LogEnabled is queried from the server again each time the view model reports an
                // IsBusy change.
                newViewModel.PropertyChanged += async (sender, args) =>
                {
                    if (args.PropertyName == nameof(newViewModel.IsBusy))
                    {
                        newViewModel.LogEnabled = await commLayer.LogEnabled();
                    }
                };


                // BeginInvoke queues the assignment on the dispatcher captured earlier, so the
                // property and its change notification are raised on that dispatcher's thread
                // rather than on the pool thread.
                capturedContext.BeginInvoke(new Action(() =>
                {
                    this.LogStatusViewModel = newViewModel;
                }));
            });
        }

        public bool HasStorage
        {
            get
            {
                return this._hasStorage;
            }
            set
            {
                this._hasStorage = value;
                this.OnPropertyChanged("HasStorage");
            }
        }

        public ConnectClientToServerViewModel ConnectClientToServerViewModel
        {
            get
            {
                return _connectClientToServerViewModel;
            }
        }

        /// <summary>
        /// Computed on every read, so the view learns of repository changes only through Refresh.
        /// </summary>
        public bool ShowConnected
        {
            get
            {
                return Orchestrator.Current.Project.RootNode.Repository != null;
            }
        }

        internal IRepositoryInfo ProjectRepository
        {
            get
            {
                return Orchestrator.Current.Project.RootNode.Repository;
            }
        }

        /// <summary>
        /// Empty when the project has no repository; otherwise the repository's server address is
        /// placed into CONNECTED_TEXT.
        /// </summary>
        public string ConnectedText
        {
            get
            {
                if (Orchestrator.Current.Project.RootNode.Repository == null)
                {
                    return string.Empty;
                }

                return string.Format(CONNECTED_TEXT, Orchestrator.Current.Project.RootNode.Repository.ServerInfo.ServerAddress);
            }
        }

        /// <summary>
        /// Stored inverted in Settings.ScheduledUseTFSVersion. The setter calls into Control, so
        /// Control must be assigned before UseLocal is set.
        /// </summary>
        public bool UseLocal
        {
            get
            {
                return !Settings.ScheduledUseTFSVersion;
            }
            set
            {
                Settings.ScheduledUseTFSVersion = !value;

                this.OnPropertyChanged("UseLocal");
                Control.OnButtonStateChanged(System.Windows.Forms.DialogResult.OK, IsValid());
            }
        }

        public string SourceLocation
        {
            get
            {
                return Orchestrator.Current.Project.GetProjectFolder();
            }
        }

        // Provider Settings
        public UserSettings Settings
        {
            get;
            set;
        }

        public ConnectProjectToServerControl Control
        {
            get;
            set;
        }

        public bool IsServerRemote
        {
            get
            {
                return _isServerRemote;
            }

            set
            {
                if (_isServerRemote != value)
                {
                    _isServerRemote = value;
                    _isConnected = !value;
                    OnPropertyChanged("IsServerLocal");
                    OnPropertyChanged("IsServerRemote");
                }
            }
        }

        public bool IsServerLocal
        {
            get
            {
                return _isServerLocal;
            }
            set
            {
                if (_isServerLocal != value)
                {
                    _isServerLocal = value;
                    _isConnected = value;
                    OnPropertyChanged("IsServerLocal");
                    OnPropertyChanged("IsServerRemote");
                }
            }
        }

        /// <summary>
        /// ShowConnected and ConnectedText have no backing fields, so this is how their bound
        /// values get re-read.
        /// </summary>
        public void Refresh()
        {
            this.OnPropertyChanged("ShowConnected");
            this.OnPropertyChanged("ConnectedText");
        }

        /// <summary>
        /// Example: when connected, with UseLocal true and SourceLocation "C:\Proj", the result is
        /// true. With UseLocal false and no repository on the project, the result is false.
        /// </summary>
        public bool IsValid()
        {
            if (!IsConnected)
            {
                return false;
            }
            if (UseLocal && IsPathValid(SourceLocation))
            {
                return true;
            }
            else if (!UseLocal && ShowConnected)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts UNC paths such as "\\server\share" and drive-rooted paths such as "C:\x". It
        /// rejects "\x", relative paths, null and empty input, and any path whose DirectoryInfo
        /// construction throws.
        /// </summary>
        private bool IsPathValid(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            try
            {
                var dir = new DirectoryInfo(path);
                if (path.StartsWith("\\\\"))
                {
                    return true;
                }

                if (!path.StartsWith("\\") && Path.IsPathRooted(path))
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }


            return false;
        }

        /// <summary>
        /// Only the listed names are forwarded or mirrored. Any other name marks the connection as
        /// dropped without notification and sets IsModified.
        /// </summary>
        private void _connectClientToServerViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Connected":
                    IsConnected = _connectClientToServerViewModel.Connected;
                    break;
                case "IsConnecting":
                    this.OnPropertyChanged("IsBusy");
                    break;
                case "ConnectionMessage":
                    this.OnPropertyChanged("ConnectionMessage");
                    break;
                case "HasStorage":
                    HasStorage = _connectClientToServerViewModel.HasStorage;
                    break;
                default:
                    _isConnected = false;
                    IsModified = true;
                    break;
            }
        }

        public bool IsModified
        {
            get
            {
                return _isModified;
            }

            set
            {
                _isModified = value;
                OnPropertyChanged("IsModified");
            }
        }

        /// <summary>
        /// The change notification comes from the handler when the inner model reports
        /// IsConnecting.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _connectClientToServerViewModel.IsConnecting;
            }
        }

        public string ConnectionMessage
        {
            get
            {
                return _connectClientToServerViewModel.ConnectionMessage;
            }
        }

        /// <summary>
        /// Set on the dispatcher after a background load, or cleared when IsConnected is set to
        /// false.
        /// </summary>
        public IExecutionServerLoggingStatusViewModel LogStatusViewModel
        {
            get
            {
                return _logStatusViewModel;
            }

            set
            {
                _logStatusViewModel = value;
                this.OnPropertyChanged(nameof(LogStatusViewModel));
            }
        }
    }
}
