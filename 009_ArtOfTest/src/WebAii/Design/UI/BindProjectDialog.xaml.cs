/*
 * Hosts a modal dialog where the user connects to a TFS server and picks a server folder, either
 * to open a project or to bind one. connectButton_Click builds the server URL from the form and
 * connects on a background worker while a progress frame blocks. On success it fills the tree with
 * one root folder per repository and enables OK. Selecting a folder shows its local mapping,
 * OnPrePrompt checks the chosen folder before closing, and OnPostPrompt stores the chosen item
 * with its local path. _server is set by the connect step and is then used by the tree handlers
 * and OnPostPrompt.
 */
namespace ArtOfTest.WebAii.Design.UI
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.UI;
    using ArtOfTest.Common.SourceControl;
    using ArtOfTest.WebAii.Design.ProjectModel;
    using ArtOfTest.WebAii.Design.UI.SourceControl;
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using Telerik.Windows.Controls;
    using Telerik.TestStudio.Analytics.Metrics;

    internal partial class BindProjectDialog : System.Windows.Controls.UserControl, IModalUIContent
    {
        /// <summary>
        /// Shown as the dialog caption through Title; the project-explorer constructor replaces it
        /// according to the dialog type.
        /// </summary>
        private string _title = "Bind to Source Control";
        private ISourceControl _server;
        private ServerItem _selectedItem;
        private string _projectName;
        private IntPtr _ownerHandle;
        /// <summary>
        /// Settings of the last successful connection, built in connectButton_Click; it is the same
        /// type the first constructor reads back as bindInfo.
        /// </summary>
        private TFSBindInfo _connectedServer;

        /// <summary>
        /// Restores a previous connection from bindInfo, or starts with port 8080 when it is null;
        /// the host's main window handle later owns the progress frame.
        /// </summary>
        public BindProjectDialog(IHostInteraction uiHost, TFSBindInfo bindInfo)
        {
            InitializeComponent();

            // An empty group separator keeps a port such as 8080 from being shown as 8,080.
            portBox.NumberFormatInfo = new NumberFormatInfo() { NumberGroupSeparator = string.Empty };
            
            if (bindInfo == null)
            {
                portBox.Value = 8080;
            }
            else
            {
                portBox.Value = bindInfo.Port;
                this.serverStringBox.Text = bindInfo.ServerName;

                // HTTPS is only checked here when set; otherwise the radio buttons keep their
                // initial state.
                if (bindInfo.UseHttps)
                    this.rbHttps.IsChecked = true;

                // The 2010 settings group is enabled only for a 2010 server, matching what
                // rbServerVersion_Checked does.
                if (bindInfo.ServerIsTFS2010)
                {
                    rb2010.IsChecked = true;
                    tfsSettings.IsEnabled = true;
                }

                if (!string.IsNullOrEmpty(bindInfo.TeamProjectCollection))
                    this.tb2010Collection.Text = bindInfo.TeamProjectCollection;
            }

            _ownerHandle = uiHost.MainWindowHandle;
        }

        /// <summary>
        /// What the dialog is for: opening a project from a server folder, or binding the open project to one.
        /// </summary>
        internal enum DialogType
        {
            Open,
            Bind
        }

        private DialogType _dialogType;
        private SourceControlType _sourceControlType;
        private Guid _projectId;

        /// <summary>
        /// The project explorer's dialog: over the main window (its handle), for the kind of source control, to open a
        /// project or to bind the open project (by its id).
        /// </summary>
        public BindProjectDialog(IntPtr ownerHandle, SourceControlType sourceControlType, DialogType dialogType, Guid projectId = default(Guid))
        {
            InitializeComponent();

            portBox.NumberFormatInfo = new NumberFormatInfo() { NumberGroupSeparator = string.Empty };
            portBox.Value = 8080;

            _ownerHandle = ownerHandle;
            _sourceControlType = sourceControlType;
            _dialogType = dialogType;
            _projectId = projectId;
            _title = dialogType == DialogType.Open ? "Open from Source Control" : "Bind to Source Control";
        }

        /// <summary>
        /// The folder of the project being bound.
        /// </summary>
        internal string ProjectFullPath { get; set; }

        /// <summary>
        /// Null until OK closes the dialog; it is set in OnPostPrompt, with its LocalPath filled in
        /// when the server can map it.
        /// </summary>
        internal ServerItem SelectedItem
        {
            get { return _selectedItem; }
        }

        internal string ProjectName
        {
            get { return _projectName; }
            set { _projectName = value; }
        }

        public TFSBindInfo ConnectedServer
        {
            get { return _connectedServer; }
        }

        #region IModalUIContent Members
        /// <summary>
        /// Runs before the dialog closes on a button. For OK it returns true when no item or a
        /// non-folder is selected, or, when ProjectName is set, when the selected folder already
        /// holds an item of that name; every other case returns false.
        /// </summary>
        bool IModalUIContent.OnPrePrompt(DialogResult prompt)
        {
            if (prompt == System.Windows.Forms.DialogResult.OK)
            {
                if (this.sourceControlTreeView.SelectedItem == null)
                    return true;

                if (!(this.sourceControlTreeView.SelectedItem is ServerFolder))
                    return true;

                if (_projectName != null)
                {
                    var folderItem = (ServerFolder)this.sourceControlTreeView.SelectedItem;

                    // Populate loads the folder's children so Contents can be checked. Names match
                    // case-insensitively: with ProjectName "Tests", an existing "tests" counts as
                    // a clash.
                    folderItem.Populate();
                    if (folderItem.Contents.Any((item) => item.FriendlyName.Equals(_projectName, StringComparison.OrdinalIgnoreCase)))
                    {
                        MessageBoxes.ShowErrorDialog(string.Format("A folder named {0} already exists on the server", _projectName), MessageBoxButtons.OK);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// On a confirmed OK, records the feature use, keeps the selected tree item and asks the
        /// server for its mapped local folder; a failing lookup is shown as an error, and LocalPath
        /// is not assigned by this call.
        /// </summary>
        void IModalUIContent.OnPostPrompt(DialogResult prompt, bool closeCancelled)
        {
            if (!closeCancelled && prompt == DialogResult.OK)
            {
                    ActivityLog.TrackFeature("Integration.UsesTFS_SCC");

                    _selectedItem = this.sourceControlTreeView.SelectedItem as ServerItem;

                    try
                    {
                        _selectedItem.LocalPath = _server.QueryLocalPathForServerPath(
                            _selectedItem.Repository, _selectedItem.Path);
                    }
                    catch (Exception ex)
                    {
                        MessageBoxes.ShowErrorDialog(ex.Message);
                    }
                    
            }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        #endregion

        #region IModalUIContent Members

        #region CanResize
        public bool CanResize
        {
            get { return true; }
        }
        #endregion

        #region ButtonStateChanged
        public event ButtonStateChangedEventHandler ButtonStateChanged;

        /// <summary>
        /// Lets the modal frame enable or disable a button; nothing happens when no handler is
        /// attached.
        /// </summary>
        private void OnButtonStateChanged(DialogResult button, bool state)
        {
            if (ButtonStateChanged != null)
            {
                ButtonStateChanged(this, new ButtonStateChangedEventArgs(button, state));
            }
        }
        #endregion

        #region InitializeButtonStates
        /// <summary>
        /// OK starts disabled and is enabled only after a connection succeeds or a folder is
        /// selected.
        /// </summary>
        public void InitializeButtonStates()
        {
            OnButtonStateChanged(DialogResult.OK, false);
        }
        #endregion
        #endregion

        // Event Handlers for controls
        private ArtOfTest.Common.Design.UI.CommonDialogs.WinFormModalFrame _f;

        private void connectButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //
                // Get Server info
                //
                string serverInfoString = string.Empty;
                if(this.rbHttp.IsChecked ?? false)
                {
                    serverInfoString += "http://";
                }
                else
                {
                    serverInfoString += "https://";
                }

                serverInfoString += this.serverStringBox.Text;
                serverInfoString += ":" + this.portBox.Value;
                if (this.rb2010.IsChecked ?? false)
                {
                    //append virtual directory
                    if(!string.IsNullOrEmpty(this.tb2010VirtualDirectory.Text))
                    {
                        // A slash is added only when missing, so "/tfs" and "tfs" give the same
                        // URL.
                        if(this.tb2010VirtualDirectory.Text.Substring(0,1) != "/")
                        {
                            serverInfoString += "/";
                        }

                        serverInfoString += this.tb2010VirtualDirectory.Text;
                    }

                    //append project collection
                    if(!string.IsNullOrEmpty(this.tb2010Collection.Text))
                    {
                        serverInfoString += "/" + this.tb2010Collection.Text;
                    }
                }

                ArtOfTest.Common.SourceControl.ServerInfo info =
                    ArtOfTest.Common.SourceControl.SourceControlFactory.GetServerInfo(
                        ArtOfTest.Common.SourceControl.SourceControlType.TFS, serverInfoString);
              
                // Get SCC plugin
                _server =
                    ArtOfTest.Common.SourceControl.SourceControlFactory.GetServer(
                        ArtOfTest.Common.SourceControl.SourceControlType.TFS);
                // Without a plugin nothing can be browsed, so the whole modal window is closed;
                // the finally block still resets the cursor.
                if (_server == null)
                {
                    MessageBoxes.ShowErrorDialog("Unable to load source control plugin", MessageBoxButtons.OK);

                    // Close the window.
                    this.ParentOfType<ModalWindowFrame>().Close();
                    return;
                }
                var progressBox = new ArtOfTest.WebAii.Design.UI.SourceControl.ProgressBox();
                BackgroundWorker scWorker = new BackgroundWorker();
                scWorker.DoWork += new DoWorkEventHandler(scWorker_ConnectToServer);
                scWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(scWorker_ConnectToServerCompleted);

                // The progress frame is created hidden and without a control box, so the user
                // cannot close it; the worker's completion handler closes it.
                _f = ArtOfTest.Common.Design.UI.CommonDialogs.WinFormModalFrame.CreateNoShow(progressBox, _ownerHandle, "Communicating with source control...");
                _f.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                _f.ControlBox = false;
                _f.FitToContent();
                _f.Recenter();
                // Shared flag that the worker sets; it is read only after ShowDialog returns, when
                // the worker has finished.
                var success = new ArtOfTest.Common.MutableTuple<bool>(false);
                scWorker.RunWorkerAsync(new ArtOfTest.Common.MutableTuple<ISourceControl, ServerInfo, ArtOfTest.Common.MutableTuple<bool>>(_server, info, success));
                // ShowDialog blocks here while the worker connects; the completed handler closes
                // the frame, which ends this call.
                _f.ShowDialog(new ArtOfTest.Common.Win32.Win32Window(_ownerHandle));
                
                // On success the entered settings are cached, and each repository becomes a root
                // ServerFolder in a cleared tree; then OK is enabled.
                if (success.First)
                {
                    // Cache the Server Info
                    _connectedServer = new TFSBindInfo(this.serverStringBox.Text, (int)this.portBox.Value,
                        this.rbHttps.IsChecked ?? false, this.rb2010.IsChecked ?? false, this.tb2010Collection.Text);

                    // Load all repositories already.
                    var repos = _server.QueryRepositories();
                   
                    this.sourceControlTreeView.Items.Clear();
                    foreach (var repo in repos)
                    {
                        this.sourceControlTreeView.Items.Add(new ServerFolder(repo, repo.RemotePath));
                    }

                    OnButtonStateChanged(DialogResult.OK, true);
                }
                else
                {
                    // ErrorMessage is read from the plugin after the failed connect.
                    MessageBoxes.ShowErrorDialog("Error connecting to TFS server: " + _server.ErrorMessage, MessageBoxButtons.OK);
                    
                }
                return;
            }
            finally
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Runs on the worker thread and only reports success through the shared flag; the tree is
        /// filled afterwards on the UI thread.
        /// </summary>
        private void scWorker_ConnectToServer(object sender, DoWorkEventArgs e)
        {
            var data =
                (ArtOfTest.Common.MutableTuple<ISourceControl, ServerInfo, ArtOfTest.Common.MutableTuple<bool>>)e.Argument;

            var server = data.First;
            var info = data.Second;
            var result = data.Third;

            // Try to connect.
            if (_server.ConnectToServer(info))
            {
                result.First = true;
                return;
            }
            else
            {
                result.First = false;

                return;
            }
        }

        /// <summary>
        /// Closing the progress frame ends the modal ShowDialog in connectButton_Click.
        /// </summary>
        private void scWorker_ConnectToServerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _f.Close();
        }

        /// <summary>
        /// Hands each tree row, as it is prepared, to its ServerItem together with the connected
        /// server; the base ServerItem does nothing with it.
        /// </summary>
        private void sourceControlTreeView_ItemPrepared(object sender, RadTreeViewItemPreparedEventArgs e)
        {
            var item = ((FrameworkElement)e.PreparedItem).DataContext as ServerItem;
            item.ItemPrepared(_server, e.PreparedItem);
        }

        /// <summary>
        /// Keeps OK enabled only while a folder is selected. It shows that folder's local mapping
        /// in the status bar, or nothing when the server returns null.
        /// </summary>
        private void sourceControlTreeView_Selected(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            statusBar.Text = string.Empty;
            var originalSource = e.OriginalSource as RadTreeViewItem;

            if (originalSource == null) return;

            var element = originalSource.Item as ServerFolder;

            if (element == null)
            {
                OnButtonStateChanged(DialogResult.OK, false);
                return;
            }

            OnButtonStateChanged(DialogResult.OK, true);

            var local = _server.QueryLocalPathForServerPath(
                element.Repository, element.Path) ?? string.Empty;

            statusBar.Text = local;
        }

        #region IModalUIContent Members

        public DialogResult[] GetButtons()
        {
            // We use OK, Cancel buttons.
            return null;
        }

        public string OverrideButtonText(DialogResult button)
        {
            return string.Empty;
        }
        #endregion

        /// <summary>
        /// Enables the 2010-only settings while the 2010 button is checked; the null checks let it
        /// run before both controls are assigned.
        /// </summary>
        private void rbServerVersion_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.rb2010 != null && this.tfsSettings != null)
            {
                if (this.rb2010.IsChecked ?? false)
                {
                    this.tfsSettings.IsEnabled = true;
                }
                else
                {
                    this.tfsSettings.IsEnabled = false;
                }
            }
        }
    }
}
