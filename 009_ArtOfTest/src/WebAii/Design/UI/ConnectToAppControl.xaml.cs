/*
 * Offers ways to connect a FindElementView (ConnectToApp) to a live application, using three
 * visual-state groups for the connect panel, the live-version options and an error panel. Most
 * buttons hide the connect panel, put ConnectToApp into its connecting view and start an
 * asynchronous attempt on the model taken from DataContext, passing ConnectingCallBack. That
 * callback moves onto the UI thread and copies the model's IsConnected into ConnectToApp. On
 * success it enters the connected state, validates and runs the find; on failure it shows the
 * disconnected state and an error dialog. ConnectToApp and a ConnectToAppControlModel DataContext
 * must both be set before any handler runs.
 */
using System;
using ArtOfTest.WebAii.Design.UI.WPFToolkit;
using System.Windows.Controls;
using System.Windows;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using System.Windows.Markup;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.TestStudio.BaseUI.UI;
using System.Windows.Threading;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Design.Execution;

namespace ArtOfTest.WebAii.Design.UI
{
    [WPFToolkit.TemplateVisualState(Name = SHOW_CONNECT_PANEL_STATE, GroupName = "ConnectPanelStates")]
    [WPFToolkit.TemplateVisualState(Name = HIDE_CONNECT_PANEL_STATE, GroupName = "ConnectPanelStates")]
    [WPFToolkit.TemplateVisualState(Name = SHOW_LIVE_VERSION_OPTIONS_PANEL_STATE, GroupName = "LiveOptionsViewStates")]
    [WPFToolkit.TemplateVisualState(Name = HIDE_LIVE_VERSION_OPTIONS_PANEL_STATE, GroupName = "LiveOptionsViewStates")]
    [WPFToolkit.TemplateVisualState(Name = SHOW_ERROR_PANEL_STATE, GroupName = "ErrorPanelStates")]
    [WPFToolkit.TemplateVisualState(Name = HIDE_ERROR_PANEL_STATE, GroupName = "ErrorPanelStates")]
    public partial class ConnectToAppControl : UserControl
    {
        #region Fields
        /// <summary>
        /// The handlers pass these names to SetState, and each pair belongs to one of the three
        /// groups declared by the attributes above.
        /// </summary>
        internal const string SHOW_CONNECT_PANEL_STATE = "ShowConnectPanelState";
        internal const string HIDE_CONNECT_PANEL_STATE = "HideConnectPanelState";
        internal const string SHOW_LIVE_VERSION_OPTIONS_PANEL_STATE = "ShowLiveVersionOptionsPanelState";
        internal const string HIDE_LIVE_VERSION_OPTIONS_PANEL_STATE = "HideLiveVersionOptionsPanelState";
        internal const string SHOW_ERROR_PANEL_STATE = "ShowErrorPanelVisualState";
        internal const string HIDE_ERROR_PANEL_STATE = "HideErrorPanelVisualState";
        #endregion

        #region Constructors
        public ConnectToAppControl()
        {
            // The style URIs are passed before InitializeComponent, which follows on the same
            // line.
            StylesLoader.LoadStylesForNonStandalone(this,
                                                               "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PropertyGridStyles.xaml",
                                                               "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ControlStyles.xaml",
                                                               "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PathStyles.xaml",
                                                               "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/TextStyles.xaml",
                                                               "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/FindElementStyles.xaml"); InitializeComponent();
        }
        #endregion

        #region Properties
        public FindElementView ConnectToApp
        {
            get;
            set;
        }
        /// <summary>
        /// This is a direct cast of DataContext. It returns null when DataContext is null and
        /// throws InvalidCastException when DataContext holds any other type.
        /// </summary>
        public ConnectToAppControlModel Model
        {
            get
            {
                return (ConnectToAppControlModel)DataContext;
            }
        }
        #endregion

        #region Methods

        public void HideConnectPanel()
        {
            this.SetState(HIDE_CONNECT_PANEL_STATE, false);
        }

        public void ShowConnectPanel()
        {
            // The live-options group is reset to hidden first, so the connect panel reopens
            // without options left showing from an earlier visit.
            this.SetState(HIDE_LIVE_VERSION_OPTIONS_PANEL_STATE, false);
            this.SetState(SHOW_CONNECT_PANEL_STATE, false);
        }

        /// <summary>
        /// GoToState always receives false here, whatever useTransition holds, so every state
        /// change in this control happens without a transition.
        /// </summary>
        protected internal virtual void SetState(string state, bool useTransition)
        {
            WPFToolkit.VisualStateManager.GoToState(this, state, false);
        }
        #endregion

        #region Event Handlers

        private void _closeButton_Click(object sender, RoutedEventArgs e)
        {
            HideConnectPanel();
        }

        private void _backConnectPanelButton_Click(object sender, RoutedEventArgs e)
        {
            this.SetState(HIDE_LIVE_VERSION_OPTIONS_PANEL_STATE, false);
        }

        private void _connectLiveButton_Click(object sender, RoutedEventArgs e)
        {
            this.SetState(SHOW_LIVE_VERSION_OPTIONS_PANEL_STATE, false);
        }

        private void _editWithoutConnectionButton_Click(object sender, RoutedEventArgs e)
        {
            HideConnectPanel();
            ConnectToApp.DisconnectedView();
        }

        private void _connectCachedButton_Click(object sender, RoutedEventArgs e)
        {
            HideConnectPanel();
            ConnectToApp.ConnectedView();
        }

        /// <summary>
        /// The order matters: the panel is hidden and the busy view shown before the asynchronous
        /// attempt starts, and its result arrives later in ConnectingCallBack.
        /// </summary>
        private void _browseAndNavigateButton_Click(object sender, RoutedEventArgs e)
        {
            HideConnectPanel();
            ConnectToApp.ConnectingView();
            Model.AttemptConnectAsync(ConnectingCallBack);
        }

        private void _testStepButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens a 562 by 440 modal step picker filled with the parent model's element
            // descriptors. If the dialog does not return OK, or the chosen descriptor has no
            // OwnerTest, nothing happens and the connect panel stays open.
            TestStepSelector innerControl = new TestStepSelector(true);
            innerControl.Init(Model.ParentModel.ElementDescriptors, false);
            System.Windows.Forms.DialogResult result = ModalWindow.Show(innerControl, 562, 440, null, null);
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                if (innerControl.SelectedDescriptor.OwnerTest != null)
                {
                    HideConnectPanel();
                    ConnectToApp.ConnectingView();
                    // The "as" cast yields null when OwnerStep is not an AutomationStep. The
                    // browser type passed is always InternetExplorer.
                    Model.RunToStepAsync(ConnectingCallBack, innerControl.SelectedDescriptor.OwnerStep as AutomationStep, BrowserType.InternetExplorer);
                }
            }
        }

        private void _currentPageButton_Click(object sender, RoutedEventArgs e)
        {
            OpenConnectionToCurrentPage();
        }

        /// <summary>
        /// Internal, so code outside this control can open a connection to the current page without
        /// a button click; it follows the same hide, busy view and async pattern as the other
        /// connect buttons.
        /// </summary>
        internal void OpenConnectionToCurrentPage()
        {
            HideConnectPanel();
            ConnectToApp.ConnectingView();
            Model.AttemptConnectingToExistingHostAsync(ConnectingCallBack);
        }

        // Connecting call back is called upon connect attempt, either successful or not successful
        private void ConnectingCallBack(IAsyncResult result)
        {
            // The asynchronous attempt can call back on a worker thread, so Invoke marshals the
            // work onto the control's UI thread. Invoke blocks the calling thread until the
            // delegate has finished.
            this.Dispatcher.Invoke(((Action)delegate()
            {
                // The view's model is brought in line with this control's model before either
                // branch changes visual state.
                ConnectToApp.Model.IsConnected = Model.IsConnected;

                // Check if connection attempt was successful
                if (Model.IsConnected)
                {

                    //When connected, run the find command.
                    WPFToolkit.VisualStateManager.GoToState(ConnectToApp, "ConnectedVisualState", false);
                    // Validate runs before FindElement, so the find uses the just-validated state
                    // of the view.
                    ConnectToApp.Validate();
                    ConnectToApp.FindElement();
                }
                else
                {
                    // The failure path sets two separate states, clearing the busy indicator and
                    // then marking the view as disconnected, before the error dialog appears.
                    WPFToolkit.VisualStateManager.GoToState(ConnectToApp, "IsNotBusyVisualState", false);
                    WPFToolkit.VisualStateManager.GoToState(ConnectToApp, "DisconnectedVisualState", false);
                    MessageBoxes.ShowErrorDialog("Error launching the recorder. Error: " + Model.ConnectionError);
                }
            }));

        }

        private void _selectPageComboBox_DropDownOpened(object sender, EventArgs e)
        {
            // Stays false unless the recorder, its manager and an active browser all exist. For
            // example, no active browser at all leaves it false.
            bool hasBrowser = false;
            IRecorderWindowManager manager = Orchestrator.Current.Recorder;
            if (manager != null && manager.Manager != null && manager.Manager.ActiveBrowser != null)
            {
                // Only an active browser of type InternetExplorer, FireFox or Chrome counts as an
                // attachable browser here.
                if (manager.Manager.ActiveBrowser.BrowserType == BrowserType.InternetExplorer ||
                    manager.Manager.ActiveBrowser.BrowserType == BrowserType.FireFox ||
                    manager.Manager.ActiveBrowser.BrowserType == BrowserType.Chrome  )
                {
                    hasBrowser = true;
                }
            }

            // The host list is reloaded every time the drop-down opens, so it reflects browsers
            // and applications present at that moment.
            Model.ParentModel.LoadExistingHosts(hasBrowser);
        }


        #endregion
    }
}
