/*
 * Provides the "Add Machine" dialog content, whose OK button reads "Connect" and registers a
 * machine with the server URL held in the bound view model. The view model must be assigned
 * through ViewModel before any button is used, since every handler reads it. The locate button
 * lets the user pick a server in a separate window that writes the chosen URL and port back into
 * the view model. When the host dialog is about to close on OK, OnPrePrompt runs AttemptConnect,
 * which raises MachineRegistered only after a successful remote registration.
 */
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using ArtOfTest.WebAii.Design.UI.Scheduling.Models;
using System;
using System.Windows;
using System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    using Telerik.TestStudio.BaseUI.UI;
    using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
    using Telerik.TestStudio.Scheduling.WindowsService.Services;

    public partial class ConnectClientToServer : ModalDialogContentBase
    {
        #region Variables

        private ConnectClientToServerViewModel _viewModel;

        #endregion Variables

        #region Constructors

        public ConnectClientToServer()
        {
            this.InitializeComponent();
        }

        #endregion Constructors

        #region Custom Events

        public event EventHandler MachineRegistered;

        #endregion Custom Events

        #region Properties

        public ConnectClientToServerViewModel ViewModel
        {
            get { return _viewModel; }
            set
            {
                // Assigning DataContext here lets the XAML bindings see the new view model without
                // further wiring.
                _viewModel = value;
                this.DataContext = _viewModel;
            }
        }

        #endregion Properties

        #region Methods

        protected void OnMachineRegistered(EventArgs args)
        {
            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot leave a null to invoke.
            EventHandler handler = MachineRegistered;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Returns true when either the temporary connection or the remote registration fails,
        /// after showing the error text; returns false only on success.
        /// </summary>
        private bool AttemptConnect()
        {
            string errorString;
            ISchedulingService schedulingService;
            if (Communicator.InitializeTemp(this._viewModel.ServerUrl, out errorString, out schedulingService) == false)
            {
                MessageBoxes.ShowErrorDialog("Connecting to Machine failed! " + errorString);
                return true;
            }

            // The remote service is given this side's ScheduleServerUrl from the active settings,
            // not the URL typed into the dialog.
            if (schedulingService.RemoteRegisterMachine(Orchestrator.Current.ActiveSettings.ScheduleServerUrl, out errorString))
            {
                MessageBoxes.ShowDialog("Machine added successfully!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.OnMachineRegistered(new EventArgs());
                return false;
            }

            MessageBoxes.ShowDialog("Machine adding failed! " + errorString, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return true;
        }

        private void locateServer_Click(object sender, RoutedEventArgs e)
        {
            // The current window is hidden while the locate window runs modally and is shown again
            // once ShowDialog returns, whatever the result.
            var parentWindow = new Window();
            var control1 = new NetworkBrowserControl();
            control1.portTB.Text = portTB.Text;
            parentWindow.Content = control1;
            var currentWindow = Telerik.Windows.Controls.ElementExtensions.ParentOfType<Window>(this);
            parentWindow.Title = "Locate server";
            parentWindow.Height = 595d;
            parentWindow.Width = 418d;
            parentWindow.ResizeMode = ResizeMode.NoResize;
            parentWindow.Owner = currentWindow;
            parentWindow.Top = currentWindow.Top;
            parentWindow.Left = currentWindow.Left;
            currentWindow.Visibility = Visibility.Hidden;
            parentWindow.ShowDialog();
            currentWindow.Visibility = Visibility.Visible;

            // URL and port are copied back only when the locate window closed with a true
            // DialogResult; a null or false result leaves the view model unchanged.
            if (parentWindow.DialogResult.HasValue && parentWindow.DialogResult.Value)
            {
                this._viewModel.ServerUrl = control1.UrlToUse.ToString();
                this._viewModel.Port = control1.portTB.Text;
            }
        }

        private async void connectToServerButton_Click(object sender, RoutedEventArgs e)
        {
            // The button stays disabled and the wait cursor shown until validation completes, so a
            // second click cannot start a parallel check.
            connectToServerButton.IsEnabled = false;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            await _viewModel.ValidateSchedulingServerAsync();

            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
            connectToServerButton.IsEnabled = true;
        }

        #endregion Methods

        /// <summary>
        /// Cancel yields false and OK yields AttemptConnect's result, so a successful connect
        /// returns the same value as Cancel. Any other button yields true without connecting.
        /// </summary>
        public override bool OnPrePrompt(DialogResult prompt)
        {
            if (prompt == DialogResult.Cancel)
            {
                return false;
            }

            return prompt != DialogResult.OK || AttemptConnect();
        }

        #region Properties

        public override string Title
        {
            get { return "Add Machine"; }
        }

        public override bool CanResize
        {
            get { return false; }
        }

        #endregion

        #region Overrides

        public override DialogResult[] GetButtons()
        {
            return new[]
                       {
                           DialogResult.OK, DialogResult.Cancel
                       };
        }

        public override string OverrideButtonText(DialogResult button)
        {
            // Every button other than OK is labelled "Cancel"; GetButtons only offers OK and
            // Cancel.
            return button == DialogResult.OK ? "Connect" : "Cancel";
        }

        #endregion
    }
}
