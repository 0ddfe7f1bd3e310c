/*
 * Lists network computers so the user can pick a scheduling server. The list is filled by a
 * background worker that starts when the control is initialized. Pressing a row's button builds an
 * HTTP URL from that row's host name and the port box, then pings the service there. A
 * confirmation follows, and saying yes stores the URL in UrlToUse and closes the hosting window
 * with a true result. A search box filters the loaded list by a case-insensitive substring.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;
using Telerik.TestStudio.Shared.Communication.Exceptions;
using Telerik.TestStudio.Shared.Communication;
using Telerik.TestStudio.Shared.Communication.Interfaces;
using ArtOfTest.Common.Design;
using Telerik.TestStudio.Services.Common.Exceptions;
using Telerik.TestStudio.Interfaces.Serialization;
using System.Net.Http;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    /// <summary>
    /// Interaction logic for NetworkBrowserControl.xaml
    /// </summary>
    public partial class NetworkBrowserControl : UserControl
    {
        #region Field

        private NetworkBrowser networkBrowser;
        private BackgroundWorker worker;
        private ObservableCollection<string> dataCollection;
        /// <summary>
        /// Holds the URL that was last pinged successfully, so the asynchronous confirmation
        /// callback can publish it.
        /// </summary>
        private Uri _potentialUri;

        #endregion

        #region Properties
        /// <summary>
        /// Remains null unless the user confirms a found service.
        /// </summary>
        public Uri UrlToUse
        {
            get;
            private set;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Ctor
        /// </summary>
        public NetworkBrowserControl()
        {
            dataCollection = new ObservableCollection<string>();
            // The wait cursor stays until the worker completes.
            this.Cursor = Cursors.Wait;
            worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            networkBrowser = new NetworkBrowser();
            InitializeComponent();
        }
        #endregion

        #region Events

        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs off the UI thread and replaces the empty collection. If the call throws, the
            // empty collection remains, and completion shows the warning.
            dataCollection = networkBrowser.getNetworkComputers();
        }

        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // BackgroundWorker raises this event on the UI thread, so updating the controls here
            // is allowed.
            dataPager.Source = dataCollection;
            bi.Visibility = Visibility.Collapsed;
            pcGrid.Visibility = Visibility.Visible;
            dataPager.Visibility = Visibility.Visible;
            this.Cursor = null;
            if (dataCollection.Count == 0)
            {
                MessageBoxes.ShowWarningDialog("Unable to locate network machines. If unexpected please check manually for any network issues.");
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Starts only after base initialization, so the grid and pager exist when completion
            // runs.
            worker.RunWorkerAsync();
        }
        #endregion

        #region event handlers

        private async void RadButton_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The host name is read from the second cell of the row that contains the clicked
            // button.
            var hostname = (((sender as RadButton).GetVisualParent<GridViewRowItem>().Cells[1] as ContentControl).Content as TextBlock).Text;

            try
            {
                var builder = new UriBuilder { Host = hostname, Scheme = Uri.UriSchemeHttp };

                int port;
                if (int.TryParse(portTB.Text, out port))
                {
                    builder.Port = port;
                }

                _potentialUri = builder.Uri;

                var _communicationLayer = new ExecutionManagerCommunicationLayer(_potentialUri, new SerializerService(), new HttpClient(), new StatusCodeToExceptionMapper(new ServiceExecutionException[] { new NoDronesRegisteredException(), new StorageNotReachableException(), new SourceControlNotReachableException() }));

                // Any failure, either while building the URI or in the ping, falls through to the
                // "Service not found" dialog.
                await _communicationLayer.Ping();

                // The confirmation doesn't block; its result arrives in the DialogResult callback.
                RadWindow.Confirm(new DialogParameters { Header = "Service found!",
                    Content = "Service found! Use this URL?",
                    Owner = this,
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Closed = DialogResult
                } );
                
            }
            catch(Exception ex)
            {
                MessageBoxes.ShowErrorDialog("Service not found!");
            }
        }

        private void DialogResult(object sender, WindowClosedEventArgs args)
        {
            if (args.DialogResult.HasValue)
            {
                // Only a yes answer closes the window. Answering no or dismissing the confirmation
                // keeps the browser open.
                if (args.DialogResult.Value)
                {
                    var dr = this.ParentOfType<Window>();
                    dr.DialogResult = true;
                    UrlToUse = _potentialUri;
                    dr.Close();
                }
            }
        }

        private void searchTB_TextChanged(object sender, TextChangedEventArgs e)
        {
            e.Handled = true;
            var txt = (sender as TextBox).Text;
            // The filter is skipped while the list is empty, which includes the time before
            // loading finishes.
            if (dataCollection != null && dataCollection.Count > 0)
            {
                // An empty search text matches every entry, because Contains("") is true.
                dataPager.Source = dataCollection.Where(x => x.ToLower().Contains(txt.ToLower()));
            }
        }
        #endregion
    }
}
