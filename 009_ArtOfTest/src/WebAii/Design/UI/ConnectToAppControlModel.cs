/*
 * Connects the element finder to an automation host in one of three ways: it can launch a new
 * browser or WPF application at the parent model's current path, attach to a host picked from the
 * visible hosts, or run a test up to a step. Every path reports into HostConnected. HostConnected
 * prepares the host, stores it on the parent model, sets IsConnected or ConnectionError, and then
 * invokes the caller's callback with a completed AsyncResult. Each attempt overwrites the single
 * callback field, so the callback invoked is whichever was stored last. ParentModel must be set
 * before HideWelcome, VisibleHosts, Host or AttemptConnectAsync are used.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    public class ConnectToAppControlModel: PropertyChangeNotification
    {
        /// <summary>
        /// Stored by each connect method and read by HostConnected when a host reports, which for
        /// the queued paths happens off the calling thread.
        /// </summary>
        private AsyncCallback connectCallBack;

        private bool isConnected;
        private string connectionError;
        private TechnologyType techType;
        private SelectHostModel selectedItem;
        private bool useCachedHost;

        public bool HideWelcome
        {
            get
            {
                return ParentModel.HideWelcomeScreen;
            }
            set
            {
                ParentModel.HideWelcomeScreen = value;
                OnPropertyChanged("HideWelcome");
            }
        }

        public bool UseCachedHost
        {
            get
            {
                return useCachedHost;
            }
            set
            {
                useCachedHost = value;
                OnPropertyChanged("UseCachedHost");
            }
        }

        /// <summary>
        /// Go is enabled only once a host is selected; the notification for this derived value is
        /// raised by SelectedItem's setter.
        /// </summary>
        public bool IsGoButtonEnabled
        {
            get
            {
                return SelectedItem != null;
            }
        }

        public SelectHostModel SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                OnPropertyChanged("SelectedItem");
                // IsGoButtonEnabled has no backing field, so bindings only reread it when this
                // notification is raised here.
                OnPropertyChanged("IsGoButtonEnabled");
             }
        }

        public FindElementModel ParentModel { get; set; }



        public ConnectToAppControlModel(TechnologyType techType)
        {
            this.techType = techType;
        }

        public bool IsConnected
        {
            get { return isConnected; }
            set
            {
                isConnected = value;
                OnPropertyChanged("IsConnected");
            }
        }

        public string ConnectionError
        {
            get { return connectionError; }
            set
            {
                connectionError = value;
                OnPropertyChanged("ConnectionError");
            }
        }

        /// <summary>
        /// Any non-WPF technology goes through the browser launch, which first asks
        /// BrowserSelectionUtils for the browser type. WPF launches the application itself. Unlike
        /// the other connect methods, this one starts on the calling thread.
        /// </summary>
        internal void AttemptConnectAsync(AsyncCallback callBack)
        {
           connectCallBack = callBack;
            string url = ParentModel.CurrentPath;
            if (techType != TechnologyType.Wpf)
            {
                RecordersController.LaunchBrowserAndConnect(url, HostConnected);
            }
            else if (techType == TechnologyType.Wpf)
            {
                // Launch exceptions on the WPF path are reported through HostConnected as a
                // connection error.
                try
                {
                    RecordersController.LaunchApplication(HostConnected, url);
                    return;
                }
                catch (ThreadAbortException)
                {
                }
                catch (Exception ex)
                {
                    // A launch failure is reported as a null host carrying the exception message,
                    // so IsConnected becomes false and the callback still fires.
                    HostConnected(null, ex.Message);
                }


            }
        }

        public ObservableCollection<SelectHostModel> VisibleHosts
        {
            get
            {
                return ParentModel.VisibleHosts;
            }
        }

        /// <summary>
        /// When nothing is selected this returns without storing the callback or reporting, so the
        /// caller's callback never fires. The handle is copied to a local first, so the work item
        /// uses the selection made at call time.
        /// </summary>
        public void AttemptConnectingToExistingHostAsync(AsyncCallback callBack)
        {
            if (selectedItem == null)
            {

                return;
            }
            connectCallBack = callBack;

            int selectedHostHandle = selectedItem.Handle;

            if (techType == TechnologyType.Wpf)
            {
                System.Threading.ThreadPool.QueueUserWorkItem((x) =>
                {
                    // For WPF the selected Handle is passed as a process id.
                    RecordersController.ConnectToExistingApplication(selectedHostHandle, HostConnected);
                });
            }
            else
            {
                System.Threading.ThreadPool.QueueUserWorkItem((x) =>
                {
                    // For other technologies the same Handle is cast to a window handle for the
                    // browser attach.
                    RecordersController.ConnectToExistingBrowser((IntPtr)selectedHostHandle, HostConnected);
                });
            }
        }

        /// <summary>
        /// Runs the test up to toStep on a pool thread in recording mode; a null step comes back
        /// through HostConnected as an error.
        /// </summary>
        public void RunToStepAsync(AsyncCallback callBack, AutomationStep toStep, BrowserType browserType)
        {
            connectCallBack = callBack;

            System.Threading.ThreadPool.QueueUserWorkItem((x) =>
            {
                RecordersController.RunToStep(toStep, HostConnected, browserType, RecorderMode.Recording);
            });
        }

        /// <summary>
        /// Host connected async way
        /// </summary>
        /// <param name="host"></param>
        /// <param name="error"></param>
        private void HostConnected(IAutomationHost host, string error)
        {
            // Host setup is best-effort: an exception here is traced and does not stop the host
            // from being stored or the callback from running.
            try
            {
                if(host != null)
                {
                    // The order is: refresh the host's state, show the recorder window for its
                    // technology, then pause the recorder registered under its UniqueId.
                    host.EnsureStateIsCurrent();
                    RecordersController.ShowRecorderWindow(host); 
                    RecordersController.PauseRecording(host);
                }
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
            }

            Host = host;
            // Any non-empty error means failure even with a non-null host. A null host with a null
            // error, as when browser selection is refused, counts as connected.
            if (string.IsNullOrEmpty(error))
            {
                IsConnected = true;

            }
            else
            {
                IsConnected = false;
                ConnectionError = error;
            }
            if (connectCallBack != null)
            {
                // The AsyncResult carries no state or wait handle; callers read the outcome from
                // IsConnected and ConnectionError.
                connectCallBack(new AsyncResult { IsCompleted = true });
            }

        }

        /// <summary>
        /// The host lives on the parent model, so other readers of ParentModel.CurrentHost see the
        /// connected host.
        /// </summary>
        public IAutomationHost Host
        {
            get
            {
                return ParentModel.CurrentHost;
            }
            set
            {
                ParentModel.CurrentHost = value;
            }
        }
    }

    /// <summary>
    /// Minimal IAsyncResult used here to signal completion: it has no wait handle, is never
    /// synchronous, and leaves AsyncState unset.
    /// </summary>
    public class AsyncResult : IAsyncResult
    {
        public bool IsCompleted { get; set; }

        public System.Threading.WaitHandle AsyncWaitHandle
        {
            get
            {
                return null;
            }
        }

        public object AsyncState { get; set; }

        public bool CompletedSynchronously
        {
            get
            {
                return false;
            }
        }
    }
}
