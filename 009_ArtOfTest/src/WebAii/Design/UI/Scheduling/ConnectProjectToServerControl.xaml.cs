/*
 * Configures where the project's scheduling server is, either local or at a remote URL, inside a
 * modal dialog with OK and Cancel buttons. The host must call Initialize before the dialog closes,
 * because confirming with OK hands the view model to the host's scheduling manager. Before the
 * close, OnPrePrompt sets or checks the server URL. The OK button is re-enabled or disabled from
 * the view model's IsConnected flag every time any of the view model's properties changes.
 */
using System;
using System.Diagnostics;
using System.Windows;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI.Scheduling.Models;
using Telerik.TestingFramework;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    /// <summary>
    /// Interaction logic for ConnectProjectToServerControl.xaml
    /// </summary>
    public partial class ConnectProjectToServerControl : ModalDialogContentBase
    {
        #region Fields
        private System.ComponentModel.BackgroundWorker _worker;
        private StandaloneHost _host;
        private ProjectExplorerController _controller;
        #endregion

        #region Constructor
        public ConnectProjectToServerControl()
        {
            InitializeComponent();
            // Gives the view model a back reference to this dialog.
            _viewModel.Control = this;
        }
        #endregion

        #region Properties
        public override string Title
        {
            get { return "Scheduling Server Settings"; }
        }

        public override bool CanResize
        {
            get { return false; }
        }

        #endregion

        #region Methods
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // The embedded connection control edits the same nested view model whose ServerUrl
            // OnPrePrompt reads and overwrites.
            ccs.ViewModel = _viewModel.ConnectClientToServerViewModel;
            
            // The handler reacts to every property, not just IsConnected, so the OK button's state
            // is recomputed often but stays correct.
            _viewModel.PropertyChanged += _viewModel_PropertyChanged;
        }

        /// <summary>
        /// Must run before the user confirms with OK, since OnPostPrompt reads _host and has no
        /// null check.
        /// </summary>
        internal void Initialize(StandaloneHost parent, ProjectExplorerController controller)
        {
            _host = parent;
            _controller = controller;
        }

        /// <summary>
        /// Returns true only when a remote server is chosen with an empty URL, after showing a
        /// warning. Cancel and every other case return false.
        /// </summary>
        public override bool OnPrePrompt(System.Windows.Forms.DialogResult prompt)
        {
            if (prompt == System.Windows.Forms.DialogResult.OK)
            {
                if (_viewModel.IsServerLocal)
                {
                    // Choosing the local server replaces any URL typed earlier with the default
                    // service URL.
                    _viewModel.ConnectClientToServerViewModel.ServerUrl = Communicator.DefaultServiceUrl;
                }
                else
                {
                    if(_viewModel.IsServerRemote && string.IsNullOrEmpty(_viewModel.ConnectClientToServerViewModel.ServerUrl))
                    {
                        MessageBoxes.ShowWarningDialog("Please enter server URL.", System.Windows.Forms.MessageBoxButtons.OK);
                        return true;
                    }
                }
            }

            return false;
        }

        public override void OnPostPrompt(System.Windows.Forms.DialogResult prompt, bool closeCancelled)
        {
            if (prompt == System.Windows.Forms.DialogResult.OK)
            {
                // Settings are registered only on OK, so Cancel leaves the scheduling manager
                // untouched.
                _host.SchedulingManager.RegisterProjectSettings(_viewModel);
            }
        }

        public override System.Windows.Forms.DialogResult[] GetButtons()
        {
            return new System.Windows.Forms.DialogResult[] { System.Windows.Forms.DialogResult.OK, System.Windows.Forms.DialogResult.Cancel };
        }

        public override string OverrideButtonText(System.Windows.Forms.DialogResult button)
        {
            switch (button)
            {
                case System.Windows.Forms.DialogResult.OK: return "OK";
                case System.Windows.Forms.DialogResult.Cancel: return "Cancel";
            }
            // Unreachable for the buttons GetButtons offers, since it lists only OK and Cancel.
            return string.Empty;
        }

        public override void InitializeButtonStates()
        {
            // OK stays disabled until the view model reports a connection.
            OnButtonStateChanged(System.Windows.Forms.DialogResult.OK, _viewModel.IsConnected);
        }

        void _viewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            InitializeButtonStates();
        }

        private void _connectToSchedulingServerHyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("http://docs.example/features/scheduling-test-runs/connect-to-scheduling-server");
            }
            catch (Exception err)
            {
                // A failure to launch the help page is reported, not thrown, so the dialog stays
                // usable.
                TraceInfo.TestStudio.ReportException(err, null);
            }
        }
        #endregion
    }
}
