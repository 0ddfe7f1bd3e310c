/*
 * Wraps one tool strip of browser controls (back, forward, URL combo box, navigate, refresh, stop,
 * record, highlight, settings, new window and a dialogs menu) and turns each click into an
 * IBrowserNavigation event, leaving the browser work to subscribers. Each click handler calls a
 * private On method, which raises its event with the button's checked state or the URL text where
 * needed. The URL combo box is the shared state: CurrentUrl, AddProjectUrls and ClearUrls fill or
 * reset it, and navigate requests read from it. DoToggleRecording and DoToggleHighlighting let
 * callers set a toggle button and raise its event together, as a click would.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;

#endregion

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    internal class NavigationToolStrip : UserControl, IBrowserNavigation
    {
        #region Designer Fields

        private IContainer components;
        private ToolStripButton btnRecord;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton toolStripButton1;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton btnCancelNav;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton btnRefresh;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripDropDownButton toolStripSplitButton1;
        private ToolStripMenuItem alertDialog;
        private ToolStripMenuItem fileUploadDialog;
        private ToolStripMenuItem logonDialog;
        private ToolStripMenuItem downloadDialog;
        private ToolStripMenuItem anyToolStripMenuItem;
        private ToolStripButton btnHighlightElements;
        private ToolStripButton btnBack;
        private ToolStripButton btnGoFoward;
        private ToolStripLabel lblUrl;
        private ToolStripComboBox ddUrls;
        private ToolStripButton btnNavigate;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator2;
        private VsToolStrip navToolStrip;
        private ToolStripButton launchNewIE;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem allPopupWindowsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator10;

        #endregion

        #region Control Events and Actions

        /// <summary>
        /// Carries the combo box text or the selected item's string as the target, passed as it
        /// stands with no parsing.
        /// </summary>
        public event EventHandler<NavigateToEventArgs> NavigateTo;

        public event EventHandler<EventArgs> GoBack;

        public event EventHandler<EventArgs> GoFoward;

        public event EventHandler<EventArgs> RefreshBrowser;

        public event EventHandler<HighlightEventArgs> ToggleHighlightElement;

        public event EventHandler<EventArgs> ShowUserSettingsConfig;

        public event EventHandler<EventArgs> NavigateStop;

        public event EventHandler<GenericEventArgs<DialogType>> RecordDialogHandler;

        public event EventHandler<GenericEventArgs<bool>> ToggleRecording;

        public event EventHandler<NewHtmlPopEventArgs> NewBrowserInstance;

        public event EventHandler<GenericEventArgs<bool>> ToggleConnectToAllPopups;

        /// <summary>
        /// IBrowserNavigation's request to reconfigure the recorder; this tool strip has no control that asks it.
        /// </summary>
        public event EventHandler<EventArgs> ReconfigureRecorderRequested;

        /// <summary>
        /// Each On method below checks its event for null first, so with no subscriber a click does
        /// nothing and throws nothing.
        /// </summary>
        private void OnToggleRecording(bool turnOn)
        {
            if (ToggleRecording != null)
            {
                ToggleRecording(this, new GenericEventArgs<bool>(turnOn));
            }
        }

        private void OnRecordDialogHandler(DialogType type)
        {
            if (RecordDialogHandler != null)
            {
                RecordDialogHandler(this, new GenericEventArgs<DialogType>(type));
            }
        }

        private void OnNavigateStop()
        {
            if (NavigateStop != null)
            {
                NavigateStop(this, new EventArgs());
            }
        }

        private void OnNavigateTo(string url)
        {
            if (NavigateTo != null)
            {
                NavigateTo(this, new NavigateToEventArgs(url));
            }
        }

        private void OnGoBack()
        {
            if (GoBack != null)
            {
                GoBack(this, EventArgs.Empty);
            }
        }

        private void OnGoFoward()
        {
            if (GoFoward != null)
            {
                GoFoward(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Used both by the highlight button's click and by DoToggleHighlighting, so subscribers
        /// cannot tell the two apart.
        /// </summary>
        private void OnToggleHighlightElement(bool isChecked)
        {
            if (ToggleHighlightElement != null)
            {
                ToggleHighlightElement(this, new HighlightEventArgs(isChecked));
            }
        }

        private void OnShowUserSettingsConfig()
        {
            if (ShowUserSettingsConfig != null)
            {
                ShowUserSettingsConfig(this, EventArgs.Empty);
            }
        }

        private void OnRefreshBrowser()
        {
            if (RefreshBrowser != null)
            {
                RefreshBrowser(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Public, unlike the other raisers, so outside code can ask for a new browser instance for
        /// any URL; the launch button passes CurrentUrl, which may be empty.
        /// </summary>
        public void OnNewBrowserInstance(string url)
        {
            if (NewBrowserInstance != null)
            {
                NewBrowserInstance(this, new NewHtmlPopEventArgs(url));
            }
        }

        private void OnToggleConnectToAllPopups(bool isChecked)
        {
            if (ToggleConnectToAllPopups != null)
            {
                ToggleConnectToAllPopups(this, new GenericEventArgs<bool>(isChecked));
            }
        }

        #endregion

        #region Control Handlers

        private void showUserSettings_Click(object sender, EventArgs e)
        {
            OnShowUserSettingsConfig();
        }

        private void btnCancelNav_Click(object sender, EventArgs e)
        {
            OnNavigateStop();
        }

        private void alertDialog_Click(object sender, EventArgs e)
        {
            OnRecordDialogHandler(DialogType.Alert);
        }

        private void fileUploadDialog_Click(object sender, EventArgs e)
        {
            OnRecordDialogHandler(DialogType.FileUpload);
        }

        private void logonDialog_Click(object sender, EventArgs e)
        {
            OnRecordDialogHandler(DialogType.Logon);
        }

        private void downloadDialog_Click(object sender, EventArgs e)
        {
            OnRecordDialogHandler(DialogType.Download);
        }

        private void anyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnRecordDialogHandler(DialogType.Generic);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            OnRefreshBrowser();
        }

        private void btnNavigate_Click(object sender, EventArgs e)
        {
            // Sends the combo box's current Text, whether typed or picked from the list.
            OnNavigateTo(ddUrls.Text);
        }

        private void btnHighlightElements_Click(object sender, EventArgs e)
        {
            OnToggleHighlightElement(btnHighlightElements.Checked);
        }

        private void btnGoFoward_Click(object sender, EventArgs e)
        {
            OnGoFoward();
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            OnGoBack();
        }

        private void ddUrls_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking any list entry enables the highlight button; nothing in this class disables
            // it again.
            if (ddUrls.SelectedItem != null)
            {
                btnHighlightElements.Enabled = true;
            }
        }

        private void ddUrls_SelectURL(object sender, EventArgs e)
        {
            // Runs when the drop-down closes, and navigates only if an item is selected and no
            // mouse button is held at that moment.
            if (Control.MouseButtons == MouseButtons.None && ddUrls.SelectedItem != null)
            {
                OnNavigateTo(ddUrls.SelectedItem.ToString());
            }
        }

        private void ddUrls_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Enter navigates to the typed text only when no list item is selected; with an
                // item selected, Enter does not navigate and only enables highlighting.
                if (ddUrls.SelectedItem == null)
                {
                    // Navigate
                    OnNavigateTo(ddUrls.Text);
                }
                // Enable highlighitng
                btnHighlightElements.Enabled = true;
                e.Handled = true; // So that Ding wont be heard.
            }
        }

        private void btnRecord_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already flipped Checked before Click fires, so this passes the new
            // state; DoToggleRecording sets the same value again and raises ToggleRecording.
            DoToggleRecording(btnRecord.Checked);
        }

        private void launchNewIE_Click(object sender, EventArgs e)
        {
            OnNewBrowserInstance(CurrentUrl);
        }

        /// <summary>
        /// Matches InvokeButtonChecked so Control.Invoke can run it on the UI thread with the
        /// button and state as its arguments.
        /// </summary>
        private delegate void InvokeButtonState(ToolStripButton button, bool turnOn);

        private void InvokeButtonChecked(ToolStripButton button, bool turnOn)
        {
            button.Checked = turnOn;
        }

        private void allPopupWindowsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This item uses CheckOnClick, so Checked already holds the state after this click.
            OnToggleConnectToAllPopups(allPopupWindowsToolStripMenuItem.Checked);
        }
        #endregion

        #region Public Members
        /// <summary>
        /// Allows to programatically toggle recording as if the button is pressed.
        /// </summary>
        public void DoToggleRecording(bool record)
        {
            // Setting the button first keeps its look in step with the value subscribers receive.
            btnRecord.Checked = record;
            OnToggleRecording(record);
        }

        /// <summary>
        /// Allows to programatically toggle highlighting which would have the same effect as
        /// simply clicking the button.
        /// </summary>
        public void DoToggleHighlighting(bool turnOn)
        {
            // From another thread the button is set through Invoke, which waits until the UI
            // thread has applied it; the event at the end is raised on the calling thread in both
            // branches.
            if (this.InvokeRequired)
            {
                InvokeButtonState del = new InvokeButtonState(InvokeButtonChecked);
                this.Invoke(del, new object[] { btnHighlightElements, turnOn });
            }
            else
            {
                btnHighlightElements.Checked = turnOn;
            }
            OnToggleHighlightElement(turnOn);
        }

        /// <summary>
        /// Gets or sets the current URL of the navigation strip.
        /// </summary>
        public string CurrentUrl
        {
            set
            {
                if (ddUrls != null)
                {
                    // A URL is added to the list only once; a repeat just becomes the text again.
                    if (!ddUrls.Items.Contains(value))
                    {
                        ddUrls.Items.Add(value);
                    }
                    // Clearing Text first makes the inserted SelectedText the whole text, so
                    // setting "x" over "y" leaves exactly "x".
                    ddUrls.Text = String.Empty;
                    ddUrls.SelectedText = value;
                }
            }
            get
            {
                // Returns the combo box text, typed or selected, which need not be in the list;
                // empty only when the combo box does not exist.
                if (ddUrls == null)
                {
                    return String.Empty;
                }
                else
                {
                    return ddUrls.Text;
                }
            }
        }

        /// <summary>
        /// Adds the given list of URIs, and shows them in UI window.
        /// </summary>
        /// <param name="urls">List of URIs to add.</param>
        public void AddProjectUrls(List<Uri> urls)
        {
            // Replaces the whole list and leaves Text as it was; unlike CurrentUrl, duplicate URIs
            // are added once per occurrence, each as its AbsoluteUri string.
            ddUrls.Items.Clear();
            foreach (Uri url in urls)
            {
                ddUrls.Items.Add(url.AbsoluteUri);
            }
        }

        /// <summary>
        /// Removes all the URLs in the UI and clears the selected URL back to string.empty
        /// </summary>
        public void ClearUrls()
        {
            // Resets the record and highlight buttons without raising ToggleRecording or
            // ToggleHighlightElement, so subscribers are not told of this change.
            ddUrls.Items.Clear();
            ddUrls.Text = String.Empty;
            btnRecord.Checked = false;
            btnHighlightElements.Checked = false;
        }

        #endregion

        #region Constructors
        public NavigationToolStrip()
        {
            InitializeComponent();
            // Docking is set after the designer layout so the strip spans the top of its host.
            this.Dock = DockStyle.Top;
        }
        #endregion 

        protected override void Dispose(bool disposing)
        {
            // components is disposed only when set; InitializeComponent here never assigns it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds every item, wires each Click or combo box event to its handler above and adds the
        /// items to navToolStrip; the AddRange order is the left-to-right order on screen.
        /// SuspendLayout and ResumeLayout bracket the setup so layout runs once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NavigationToolStrip));
            this.navToolStrip = new VsToolStrip();
            this.btnHighlightElements = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.launchNewIE = new ToolStripButton();
            this.toolStripSeparator9 = new ToolStripSeparator();
            this.btnBack = new ToolStripButton();
            this.btnGoFoward = new ToolStripButton();
            this.lblUrl = new ToolStripLabel();
            this.ddUrls = new ToolStripComboBox();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.btnNavigate = new ToolStripButton();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.btnRefresh = new ToolStripButton();
            this.toolStripSeparator8 = new ToolStripSeparator();
            this.btnCancelNav = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.btnRecord = new ToolStripButton();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.toolStripButton1 = new ToolStripButton();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.toolStripSplitButton1 = new ToolStripDropDownButton();
            this.alertDialog = new ToolStripMenuItem();
            this.fileUploadDialog = new ToolStripMenuItem();
            this.logonDialog = new ToolStripMenuItem();
            this.downloadDialog = new ToolStripMenuItem();
            this.anyToolStripMenuItem = new ToolStripMenuItem();
            this.allPopupWindowsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator7 = new ToolStripSeparator();
            this.toolStripSeparator10 = new ToolStripSeparator();
            this.navToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // navToolStrip
            // 
            this.navToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.navToolStrip.Items.AddRange(new ToolStripItem[] {
                this.btnHighlightElements,
                this.toolStripSeparator1,
                this.launchNewIE,
                this.toolStripSeparator9,
                this.btnBack,
                this.btnGoFoward,
                this.lblUrl,
                this.ddUrls,
                this.toolStripSeparator2,
                this.btnNavigate,
                this.toolStripSeparator5,
                this.btnRefresh,
                this.toolStripSeparator8,
                this.btnCancelNav,
                this.toolStripSeparator3,
                this.btnRecord,
                this.toolStripSeparator4,
                this.toolStripButton1,
                this.toolStripSeparator6,
                this.toolStripSplitButton1,
                this.toolStripSeparator7});
            this.navToolStrip.Location = new Point(0, 0);
            this.navToolStrip.Name = "navToolStrip";
            this.navToolStrip.Size = new Size(1051, 25);
            this.navToolStrip.TabIndex = 0;
            this.navToolStrip.Text = "toolStrip1";
            // 
            // btnHighlightElements
            // 
            this.btnHighlightElements.CheckOnClick = true;
            this.btnHighlightElements.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnHighlightElements.Image = Properties.Resources.OverlaySurface;
            this.btnHighlightElements.ImageTransparentColor = Color.Magenta;
            this.btnHighlightElements.Name = "btnHighlightElements";
            this.btnHighlightElements.Size = new Size(23, 22);
            this.btnHighlightElements.Text = "toolStripButton1";
            this.btnHighlightElements.ToolTipText = "Enable or disable hover over highlighting";
            this.btnHighlightElements.Click += new EventHandler(this.btnHighlightElements_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);
            // 
            // launchNewIE
            // 
            this.launchNewIE.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.launchNewIE.Image = Properties.Resources.NewIEInstance;
            this.launchNewIE.ImageTransparentColor = Color.Magenta;
            this.launchNewIE.Name = "launchNewIE";
            this.launchNewIE.Size = new Size(23, 22);
            this.launchNewIE.Text = "Launch page in Internet Explorer for recording.";
            this.launchNewIE.ToolTipText = "Launch page in Internet Explorer for recording.";
            this.launchNewIE.Click += new EventHandler(this.launchNewIE_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new Size(6, 25);
            // 
            // btnBack
            // 
            this.btnBack.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnBack.Image = ((Image)(resources.GetObject("btnBack.Image")));
            this.btnBack.ImageScaling = ToolStripItemImageScaling.None;
            this.btnBack.ImageTransparentColor = Color.Magenta;
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(23, 22);
            this.btnBack.Text = "toolStripButton4";
            this.btnBack.ToolTipText = "Navigate Back";
            this.btnBack.Click += new EventHandler(this.btnBack_Click);
            // 
            // btnGoFoward
            // 
            this.btnGoFoward.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnGoFoward.Image = ((Image)(resources.GetObject("btnGoFoward.Image")));
            this.btnGoFoward.ImageScaling = ToolStripItemImageScaling.None;
            this.btnGoFoward.ImageTransparentColor = Color.Magenta;
            this.btnGoFoward.Name = "btnGoFoward";
            this.btnGoFoward.Size = new Size(23, 22);
            this.btnGoFoward.Text = "toolStripButton3";
            this.btnGoFoward.ToolTipText = "Navigate Foward";
            this.btnGoFoward.Click += new EventHandler(this.btnGoFoward_Click);
            // 
            // lblUrl
            // 
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Size = new Size(53, 22);
            this.lblUrl.Text = "Test Url: ";
            // 
            // ddUrls
            // 
            this.ddUrls.Name = "ddUrls";
            this.ddUrls.Size = new Size(500, 25);
            this.ddUrls.SelectedIndexChanged += new EventHandler(this.ddUrls_SelectedIndexChanged);
            this.ddUrls.DropDownClosed += new EventHandler(this.ddUrls_SelectURL);
            this.ddUrls.KeyPress += new KeyPressEventHandler(this.ddUrls_KeyPress);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 25);
            // 
            // btnNavigate
            // 
            this.btnNavigate.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnNavigate.Image = ((Image)(resources.GetObject("btnNavigate.Image")));
            this.btnNavigate.ImageTransparentColor = Color.Magenta;
            this.btnNavigate.Name = "btnNavigate";
            this.btnNavigate.Size = new Size(23, 22);
            this.btnNavigate.Text = "toolStripButton4";
            this.btnNavigate.ToolTipText = "Navigate to URL";
            this.btnNavigate.Click += new EventHandler(this.btnNavigate_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(6, 25);
            // 
            // btnRefresh
            // 
            this.btnRefresh.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnRefresh.Image = ((Image)(resources.GetObject("btnRefresh.Image")));
            this.btnRefresh.ImageTransparentColor = Color.Magenta;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(23, 22);
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new Size(6, 25);
            // 
            // btnCancelNav
            // 
            this.btnCancelNav.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnCancelNav.Image = ((Image)(resources.GetObject("btnCancelNav.Image")));
            this.btnCancelNav.ImageTransparentColor = Color.Magenta;
            this.btnCancelNav.Name = "btnCancelNav";
            this.btnCancelNav.Size = new Size(23, 22);
            this.btnCancelNav.Text = "toolStripButton2";
            this.btnCancelNav.ToolTipText = "Stop the current navigation.";
            this.btnCancelNav.Click += new EventHandler(this.btnCancelNav_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 25);
            // 
            // btnRecord
            // 
            this.btnRecord.CheckOnClick = true;
            this.btnRecord.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnRecord.Image = Properties.Resources.Record;
            this.btnRecord.ImageScaling = ToolStripItemImageScaling.None;
            this.btnRecord.ImageTransparentColor = Color.Magenta;
            this.btnRecord.Name = "btnRecord";
            this.btnRecord.Size = new Size(23, 22);
            this.btnRecord.Text = "toolStripButton1";
            this.btnRecord.ToolTipText = "Start / Stop Recording";
            this.btnRecord.Click += new EventHandler(this.btnRecord_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(6, 25);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new Size(23, 22);
            this.toolStripButton1.Text = "Design Canvas Settings";
            this.toolStripButton1.Click += new EventHandler(this.showUserSettings_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new Size(6, 25);
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripSplitButton1.DropDownItems.AddRange(new ToolStripItem[] {
                this.alertDialog,
                this.fileUploadDialog,
                this.logonDialog,
                this.downloadDialog,
                this.anyToolStripMenuItem,
                this.toolStripSeparator10,
                this.allPopupWindowsToolStripMenuItem});
            this.toolStripSplitButton1.Image = Properties.Resources.formicon;
            this.toolStripSplitButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new Size(68, 22);
            this.toolStripSplitButton1.Text = "Dialogs...";
            // 
            // alertDialog
            // 
            this.alertDialog.Name = "alertDialog";
            this.alertDialog.Size = new Size(178, 22);
            this.alertDialog.Text = "Alert";
            this.alertDialog.Click += new EventHandler(this.alertDialog_Click);
            // 
            // fileUploadDialog
            // 
            this.fileUploadDialog.Name = "fileUploadDialog";
            this.fileUploadDialog.Size = new Size(178, 22);
            this.fileUploadDialog.Text = "File Upload";
            this.fileUploadDialog.Click += new EventHandler(this.fileUploadDialog_Click);
            // 
            // logonDialog
            // 
            this.logonDialog.Name = "logonDialog";
            this.logonDialog.Size = new Size(178, 22);
            this.logonDialog.Text = "Logon";
            this.logonDialog.Click += new EventHandler(this.logonDialog_Click);
            // 
            // downloadDialog
            // 
            this.downloadDialog.Name = "downloadDialog";
            this.downloadDialog.Size = new Size(178, 22);
            this.downloadDialog.Text = "Download";
            this.downloadDialog.Click += new EventHandler(this.downloadDialog_Click);
            // 
            // anyToolStripMenuItem
            // 
            this.anyToolStripMenuItem.Name = "anyToolStripMenuItem";
            this.anyToolStripMenuItem.Size = new Size(178, 22);
            this.anyToolStripMenuItem.Text = "(Generic)";
            this.anyToolStripMenuItem.Click += new EventHandler(this.anyToolStripMenuItem_Click);
            // 
            // allPopupWindowsToolStripMenuItem
            // 
            this.allPopupWindowsToolStripMenuItem.CheckOnClick = true;
            this.allPopupWindowsToolStripMenuItem.Name = "allPopupWindowsToolStripMenuItem";
            this.allPopupWindowsToolStripMenuItem.Size = new Size(182, 22);
            this.allPopupWindowsToolStripMenuItem.Text = "Track All HTML Popups";
            this.allPopupWindowsToolStripMenuItem.Click += new EventHandler(this.allPopupWindowsToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new Size(6, 25);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new Size(175, 6);
            // 
            // NavigationToolStrip
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.navToolStrip);
            this.Name = "NavigationToolStrip";
            this.Size = new Size(1051, 25);
            this.navToolStrip.ResumeLayout(false);
            this.navToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Explicit member that forwards to Control.Enabled, so disabling through
        /// IBrowserNavigation disables the whole control and every item on it.
        /// </summary>
        bool IBrowserNavigation.Enabled
        {
            get { return this.Enabled; }
            set { this.Enabled = value; }
        }

    }
}
