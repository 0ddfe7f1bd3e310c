/*
 * Hosts the find-expression builder dialog for a recorded element, which lets the user edit how
 * that element is located. It keeps its state in a FindExpressionViewModel held in the XAML
 * resources. One of the Bind overloads loads an element node or a find expression into the model,
 * builds the narrative and expert views, and may connect to a live browser or WPF application
 * through RecordersController. Button and combo handlers call into the model, while model property
 * and collection changes flow back to update control enablement and the window title. As modal
 * content it writes the edited expression back to the element when the dialog is accepted.
 */
namespace ArtOfTest.WebAii.Design.UI
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Shapes;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.UI;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.Common.Design.ProjectModel.Elements;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design.ProjectModel;
    using System.Windows.Threading;
    using Telerik.Windows.Controls;
    using ArtOfTest.Common.Design.Extensibility;

    internal partial class FindExpressionUI : UserControl, IModalUIContent
    {
        /// <summary>
        /// Title shown while the model reports no live connection; Model_PropertyChanged swaps it
        /// with ONLINE_TITLE on the hosting ModalWindowFrame whenever IsConnected changes.
        /// </summary>
        static string OFFLINE_TITLE = "Find Expression Builder - Offline View";
        static string ONLINE_TITLE = "Find Expression Builder - Online View";

        /// <summary>
        /// DOM explorer shown by btnViewPageSource_Click; each Bind overload replaces it with a
        /// fresh, bound instance, so any tree population must happen after Bind.
        /// </summary>
        WpfDomExplorer _dom;
        /// <summary>
        /// Set only by the Bind overload that takes a FindExpressionElement; when true, OnPrePrompt
        /// and OnPostPrompt leave the element and the Elements Explorer untouched.
        /// </summary>
        bool isRemote = false;

        #region Event Raising
        /// <summary>
        /// Raised by OnClose with empty event arguments, and only if a handler is attached.
        /// </summary>
        internal event EventHandler Close;
        #endregion

        #region Properties
        public FindExpressionViewModel Model
        {
            get
            {
                // Reads the view model back out of the "dataContext" resource, so it returns the
                // instance the constructor assigned there.
                return (this.Resources["dataContext"] as FindExpressionDataBindObject).ViewModel;
            }
        }
        #endregion

        #region Constructor
        public FindExpressionUI()
        {
            // Must run first so the "dataContext" resource and the named controls exist before the
            // view model is attached.
            InitializeComponent();

            // Setup the Datacontext
            (this.Resources["dataContext"] as FindExpressionDataBindObject).ViewModel = new FindExpressionViewModel();

            // Hands the control's dispatcher to the model so the model can reach this control's UI
            // thread.
            this.Model.CurrentDisp = this.Dispatcher;

            // Lets the control retitle its frame when the model's connection state changes.
            this.Model.PropertyChanged += new PropertyChangedEventHandler(Model_PropertyChanged);
            // Keeps the tab control and the And/Then buttons enabled only while search tabs exist.
            this.Model.SearchTabs.CollectionChanged += new NotifyCollectionChangedEventHandler(SearchTabs_CollectionChanged);
        }
        #endregion

        /// <summary>
        /// Prepares the views without loading any element; used by the FindExpressionElement
        /// overload after it has loaded the model itself.
        /// </summary>
        public void Bind()
        {
            _dom = new WpfDomExplorer();
            _dom.Bind();

            Model.BuildNarratives();
            Model.BuildExpertView();
            // Starts from the disconnected state; a later connection callback or UpdateUI call can
            // move it online.
            Model.SetDisconnectedState();

            Model.UpdateLabels();
        }

        /// <summary>
        /// Loads an element node, builds both views offline, then tries to attach to an already
        /// running WPF application when the node is WPF.
        /// </summary>
        public void Bind(ElementNode node)
        {
            // Load the current data
            Model.Load(node);

            // Setup the DOM Explorer and associate it with the Dom button
            // This will be the default if its shown to the user.
            _dom = new WpfDomExplorer();
            // Binding happens after Model.Load so the explorer is ready when a connection callback
            // later populates it.
            _dom.Bind();

            Model.BuildNarratives();
            Model.BuildExpertView();
            Model.SetDisconnectedState();

            Model.UpdateLabels();

            // Called here because Model.Load may have changed the number of search tabs.
            UpdateEnableStates();

            // If this is a Wpf application, attempt to attach to it
            if (Model.CurrentNodeType == TechnologyType.Wpf 
                && Orchestrator.Current.Recorders.ContainsKey(TestType.Wpf)
                && Orchestrator.Current.Recorders[TestType.Wpf].Manager.ActiveApplication != null)
            {
                //note that we should really be calling EnsureActiveRecorder here,
                //but that brings up a new instance of the WPF App if the user has closed
                //the app (while the ExpressionBuilder is open).  Since we are attached.
                RecordersController.ConnectToExistingApplication
                              (Orchestrator.Current.Recorders[TestType.Wpf].Manager.ActiveApplication.Pid,
                                new Action<IAutomationHost, string>(Model.ApplicationConnected));
            }
        }

        /// <summary>
        /// Sets the host before delegating to Bind(node) so the model already has it while loading
        /// and building views; the tree is populated afterwards because Bind(node) replaces _dom.
        /// </summary>
        public void Bind(ElementNode node, IAutomationHost host)
        {
            Model.Host = host;
            
            Bind(node);

            if (Model.Host != null)
            {
                // Fills the freshly created explorer from the live host so the page source view
                // reflects it.
                _dom.PopulateTree(Model.Host);
            }

            // If we are connected, refresh the UI so values are shown
            Model.UpdateUI(string.Empty, true);
            // Labels are refreshed again after UpdateUI, since UpdateUI may change the values they
            // describe.
            Model.UpdateLabels();

            UpdateEnableStates();
        }

        /// <summary>
        /// Enables editing only when there is at least one search tab: with zero tabs the tab
        /// control and both the And and Then buttons are disabled.
        /// </summary>
        private void UpdateEnableStates()
        {
            bool visible = (Model.SearchTabs.Count > 0);

            SeachExpressions.IsEnabled = visible;
            btnAnd.IsEnabled = visible;
            btnThen.IsEnabled = visible;
        }

        /// <summary>
        /// Loads an existing find expression rather than an element node, then marks the dialog
        /// remote so accepting it does not rewrite the element; suppressNotification is passed to
        /// UpdateUI, while isCallback is not read here.
        /// </summary>
        public void Bind(FindExpressionElement element, IAutomationHost host, bool isCallback, bool suppressNotification)
        {
            Model.Host = host;
            
            Model.Load(element);

            // Runs after Model.Load so narratives and the expert view are built from the loaded
            // expression.
            Bind();

            if (Model.Host != null)
            {
                _dom.PopulateTree(Model.Host);
            }

            // Set on both the control and the model so the prompt handlers and the model agree on
            // remote mode.
            isRemote = true;
            Model.IsRemote = true;

            // If we are connected, refresh the UI so values are shown
            Model.UpdateUI(string.Empty, suppressNotification);
            Model.UpdateLabels();

            UpdateEnableStates();
        }

        private void SearchTabs_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateEnableStates();
        }

        private void btnAnd_Click(object sender, RoutedEventArgs e)
        {
            // Adds a clause to the current narrative group.
            AddSentenceToActiveContainer();
        }

        private void btnThen_Click(object sender, RoutedEventArgs e)
        {
            // The separator and the new group are created before the sentence is added, so the
            // sentence lands in the new group rather than the previous one.
            Model.Narratives.AddNarrativeSeparator();
            Model.CreateNarrativeGroup();

            AddSentenceToActiveContainer();
        }

        private void cmboExistingBrowsers_DropDownOpened(object sender, EventArgs e)
        {
            // Refreshes the list each time the drop-down opens: browsers for Web and Html nodes,
            // running applications for WPF nodes; other node types leave the list as it is.
            if (Model.CurrentNodeType == TechnologyType.Web
                || Model.CurrentNodeType == TechnologyType.Html)
            {
                Model.LoadExistingBrowsers();
            }
            else if (Model.CurrentNodeType == TechnologyType.Wpf)
            {
                Model.LoadExistingApps();
            }
        }

        private void btnElementStepsLook_Click(object sender, RoutedEventArgs e)
        {
            // Shows the test steps that reference this element in view-only mode; the dialog
            // result is not used.
            TestStepSelector selector = new TestStepSelector();
            selector.Init(Model.CurrentNode.Shadows.Keys.ToList(), false);
            selector.SetViewMode();
            ModalWindow.Show(selector, 435, 345);
        }

        protected void OnClose()
        {
            if (Close != null)
            {
                // Passes this control as the sender.
                Close(this, new EventArgs());
            }
        }

        #region Private
        /// <summary>
        /// Guards the model call: the selected tab must have a find clause chosen, otherwise the
        /// user is told to pick one and nothing is added.
        /// </summary>
        private void AddSentenceToActiveContainer()
        {
            // Assumes the selected item of SeachExpressions is a SearchExpressionTabControl.
            if (((ArtOfTest.WebAii.Design.UI.SearchExpressionTabControl)SeachExpressions.SelectedItem).SelectedFindClause == null)
            {
                MessageBox.Show("Please select a narrative option.");
                return;
            }

            Model.AddSentenceToActiveContainer();
        }


        /// <summary>
        /// Maps a compare type to the phrase used in narrative text; values not listed give an
        /// empty string.
        /// </summary>
        private string GetCompareTypeText(FindCompareType compareType)
        {
            switch (compareType)
            {
                case FindCompareType.Exact:
                    return "is exactly";
                case FindCompareType.Contains:
                    return "contains";
                case FindCompareType.NotContain:
                    return "does not contain";
                case FindCompareType.StartsWith:
                    return "starts with";
                case FindCompareType.EndsWith:
                    return "ends with";
                case FindCompareType.RegEx:
                    return "matches this regular expression";

                case FindCompareType.Missing:
                    return "is missing";
                case FindCompareType.Exists:
                    return "exists";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Inverse of GetCompareTypeText for the listed phrases, so "starts with" returns
        /// StartsWith; any other text, including an empty string, falls back to Exact.
        /// </summary>
        private FindCompareType GetCompareTypeFromText(string compareTypeText)
        {
            switch (compareTypeText)
            {
                case "is exactly":
                    return FindCompareType.Exact;
                case "contains":
                    return FindCompareType.Contains;
                case "does not contain":
                    return FindCompareType.NotContain;
                case "starts with":
                    return FindCompareType.StartsWith;
                case "ends with":
                    return FindCompareType.EndsWith;
                case "matches this regular expression":
                    return FindCompareType.RegEx;

                case "is missing":
                    return FindCompareType.Missing;
                case "exists":
                    return FindCompareType.Exists;

                default:
                    return FindCompareType.Exact;
            }
        }

        /// <summary>
        /// Display label for an HTML search type; values not listed give an empty string.
        /// </summary>
        public static string GetHtmlSearchTypeText(HtmlSearchType htmlSearchType)
        {
            switch (htmlSearchType)
            {
                case HtmlSearchType.Attribute:
                    return "Attribute";
                case HtmlSearchType.ContentText:
                    return "Text Content";
                case HtmlSearchType.InnerText:
                    return "Inner Text";
                case HtmlSearchType.InnerMarkup:
                    return "Inner Markup";
                case HtmlSearchType.OuterMarkup:
                    return "Outer Markup";
                case HtmlSearchType.StartTagContent:
                    return "Start Tag Content";
                case HtmlSearchType.IndexPath:
                    return "Node Index Path";
                case HtmlSearchType.TagName:
                    return "Tag Name";
                case HtmlSearchType.TagIndex:
                    return "Tag Index";
                case HtmlSearchType.XPath:
                    return "X Path";
                case HtmlSearchType.HtmlPath:
                    return "Html Path";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Display label for a XAML search type; values not listed give an empty string.
        /// </summary>
        public static string GetXamlSearchTypeText(XamlSearchType xamlSearchType)
        {
            switch (xamlSearchType)
            {
                case XamlSearchType.AutomationId:
                    return "Automation Id";
                case XamlSearchType.Name:
                    return "Name";
                case XamlSearchType.TagIndex:
                    return "Tag Index";
                case XamlSearchType.TextContent:
                    return "Text Content";
                case XamlSearchType.Uid:
                    return "Uid";
                case XamlSearchType.UnKnown:
                    return "UnKnown";
                case XamlSearchType.VirtualizedIndex:
                    return "Virtual Index";
                case XamlSearchType.XamlPath:
                    return "Xaml Path";
                case XamlSearchType.XamlTag:
                    return "Xaml Tag";
                case XamlSearchType.XamlTagBase:
                    return "Xaml Tag Base";
                default:
                    return string.Empty;
            }
        }
        #endregion

        private void btnLaunchBrowser_Click(object sender, RoutedEventArgs e)
        {
            LaunchBrowser();
        }

        /// <summary>
        /// Launches or attaches to the application for the element's technology and reports the
        /// connection back through the model's connected callbacks.
        /// </summary>
        private void LaunchBrowser()
        {
            // IsBusy brackets the launch; Dispatcher.Invoke runs the delegate synchronously, so
            // the flag is cleared only after the launch call has returned.
            Model.IsBusy = true;

            if (Model.CurrentNodeType == TechnologyType.Web
                || Model.CurrentNodeType == TechnologyType.Html)
            {
                this.Dispatcher.Invoke(new Action(delegate()
                { 
                    // Opens the element's live page URL and connects; Model.BrowserConnected
                    // receives the resulting host.
                    RecordersController.LaunchBrowserAndConnect(Model.GetLivePageUrl(),
                                                              new Action<IAutomationHost, string>(Model.BrowserConnected), true);
                }));
            }
            else if (Model.CurrentNodeType == TechnologyType.Wpf)
            {
                this.Dispatcher.Invoke(new Action(delegate()
                { 
                    //note that we should really be calling EnsureActiveRecorder with the PageUrl,
                    //because this will start up a new WpfApplication if the existing one had been
                    //closed when the ExpressionBuilder is already up
                   try
                   {
                       // Starts or reuses the WPF application at Model.PageUrl and reports it
                       // through Model.ApplicationConnected.
                       Orchestrator.Current.Recorders[TestType.Wpf].EnsureActiveRecorder(
                           new Action<IAutomationHost, string>(Model.ApplicationConnected), 
                           Model.PageUrl);
                   }
                   catch (System.ComponentModel.Win32Exception win32Ex)
                   {
                       // A Win32Exception here is shown with the application path, pointing the
                       // user to the WpfApplication element to correct it.
                       MessageBoxes.ShowErrorDialog(win32Ex.Message + " at '" + Model.PageUrl + "'\r\n Please edit your WpfApplication element inside the Element Explorer!\r\n");
                   }
                   catch (Exception ex)
                   {
                       MessageBoxes.ShowErrorDialog(ex.Message);
                       // Other failures are both shown and reported to tracing.
                       TraceInfo.TestStudio.ReportException(ex, ex.Message);
                   }
                }));
            }

            Model.IsBusy = false;
        }

        /// <summary>
        /// Lets the user pick a test step that uses this element, then runs the test up to that
        /// step in recording mode so the element is live.
        /// </summary>
        private void btnSelectTestStep_Click(object sender, RoutedEventArgs e)
        {
            TestStepSelector selector = new TestStepSelector();
            selector.Init(Model.CurrentNode.Shadows.Keys.ToList(), false);

            // Anything other than OK cancels without changing state.
            if (ModalWindow.Show(selector, 435, 345) != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // A descriptor without an owning test also cancels.
            Test test = selector.SelectedDescriptor.OwnerTest;

            if (test == null)
            {
                return;
            }

            Model.IsBusy = true;

            if (Model.CurrentNodeType == TechnologyType.Web
                || Model.CurrentNodeType == TechnologyType.Html)
            {
                this.Dispatcher.Invoke(new Action(delegate()
                { 
                    // Web and Html nodes run in Internet Explorer and connect through
                    // BrowserConnected.
                    RecordersController.RunToStep(
                        selector.SelectedDescriptor.OwnerStep as AutomationStep,
                       new Action<IAutomationHost, string>(Model.BrowserConnected), BrowserType.InternetExplorer, RecorderMode.Recording);
                }));

                // Returns so the WPF branch is not evaluated for web nodes.
                return;
            }

            if (Model.CurrentNodeType == TechnologyType.Wpf)
            {
                this.Dispatcher.Invoke(new Action(delegate()
                {
                    // WPF nodes run as a native application and connect through
                    // ApplicationConnected.
                    RecordersController.RunToStep(
                        selector.SelectedDescriptor.OwnerStep as AutomationStep,
                       new Action<IAutomationHost, string>(Model.ApplicationConnected), BrowserType.NativeApp, RecorderMode.Recording);
                }));
            }
        }

        #region IModalUIContent Members

        /// <summary>
        /// On OK in non-remote mode, writes the edited find expression back onto the current node
        /// and element instance before the dialog closes; always returns false.
        /// </summary>
        public bool OnPrePrompt(System.Windows.Forms.DialogResult prompt)
        {
            // Update compiled expression for the element instance
            if (prompt == System.Windows.Forms.DialogResult.OK && isRemote == false)
            {
                System.Collections.Generic.List<ArtOfTest.Common.Design.Extensibility.Descriptors.ElementDescriptor> updated;
                DiagnosticsHelper.UpdateFindExpressionForElement(Model.CurrentNode, Model.ElementInstance, null, out updated, false, null, null, null, null, true, null);
            }

            return false;
        }

        public void OnPostPrompt(System.Windows.Forms.DialogResult prompt, bool closeCancelled)
        {
            try
            {
                // Refreshes the Elements Explorer after an accepted local edit so it shows the
                // updated expression.
                if (prompt == System.Windows.Forms.DialogResult.OK && isRemote == false)
                {
                    Orchestrator.Current.ElementsExplorer.RefreshElements();
                }
            }
            catch (Exception ex)
            {
                // Failures during the refresh are logged under FindParamEditor and not rethrown.
                Design.Utils.LogError(ComponentType.FindParamEditor, "OnPostPrompt", ex.ToString());
            }
        }

        public string Title
        {
            // Always the offline title; the live title is set directly on the frame by
            // Model_PropertyChanged.
            get { return OFFLINE_TITLE; }
        }

        public bool CanResize
        {
            get { return true; }
        }

        public System.Windows.Forms.DialogResult[] GetButtons()
        {
            // Returns null rather than an array of buttons.
            return null;
        }

        public string OverrideButtonText(System.Windows.Forms.DialogResult button)
        {
            // Returns an empty string for every button.
            return string.Empty;
        }

        public event ButtonStateChangedEventHandler ButtonStateChanged;

        #endregion

        public void InitializeButtonStates()
        {
            ;
        }

        #region Event Handlers
        /// <summary>
        /// Switches to the expert view: clears the previous validation message and rebuilds the
        /// expert text from the current model.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            expertValidationError.Text = string.Empty;
            GPNarrativeView.Visibility = Visibility.Collapsed;
            GPExpertView.Visibility = Visibility.Visible;
            Model.BuildExpertView();
        }

        /// <summary>
        /// Switches back to the narrative view, rebuilding narratives from the model and
        /// revalidating.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            GPExpertView.Visibility = Visibility.Collapsed;
            GPNarrativeView.Visibility = Visibility.Visible;
            Model.BuildNarratives();
            Model.Validate();
        }
        /// <summary>
        /// Parses the expert text into the model first, then runs general validation over the
        /// result.
        /// </summary>
        private void btnValidateExpertString_Click(object sender, RoutedEventArgs e)
        {
            Model.ValidateExpertText();
            Model.Validate();
        }
        /// <summary>
        /// Refreshes the DOM tree from the live host if one exists, then shows the explorer focused
        /// on the element the current expression resolves to.
        /// </summary>
        private void btnViewPageSource_Click(object sender, RoutedEventArgs e)
        {
            if (Model.Host != null)
            {
                _dom.PopulateTree(Model.Host);
            }

            ITargetElement el = Model.GetElement();

            // If the expression finds no element, nothing is shown.
            if (el == null)
            {
                return;
            }

            // Selects the target in the tree before the modal window opens.
            _dom.Controller.DisplayTarget(el, false);
            ModalWindow.Show(_dom, 500, 500);
        }

        private void cmboExistingBrowsers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OpenSelectedItem();
        }

        /// <summary>
        /// Connects to whatever the user picked in the browsers combo; a null selection does
        /// nothing.
        /// </summary>
        private void OpenSelectedItem()
        {
            RadComboBoxItem item = Model.BrowsersComboSelectedItem;

            if (item == null)
            {
                return;
            }

            Model.IsBusy = true;

            // For Web and Html nodes the item Tag is a window handle, except for the bold item,
            // which stands for the active web recorder.
            if (Model.CurrentNodeType == TechnologyType.Web
                || Model.CurrentNodeType == TechnologyType.Html)
            {
                // Check for the special item first
                if (item.FontWeight == FontWeights.Bold)
                {
                    IAutomationHost host = Orchestrator.Current.Recorders[TestType.Web].GetActiveRecorderOrNull();
                    // Reuses the active recorder's host, which may be null, and reports it as a
                    // browser connection with an empty string argument.
                    this.Dispatcher.Invoke(new Action(delegate() { Model.BrowserConnected(host, string.Empty); }));
                }
                else
                {
                    this.Dispatcher.Invoke(new Action(delegate()
                    {
                        // Attaches to the browser window whose handle is stored in the item's Tag.
                        RecordersController.ConnectToExistingBrowser((System.IntPtr)item.Tag, new Action<IAutomationHost, string>(Model.BrowserConnected));
                    }));
                }

                return;
            }

            // For WPF nodes the item Tag holds an int process id, the same kind of value
            // Bind(node) passes from ActiveApplication.Pid.
            if (Model.CurrentNodeType == TechnologyType.Wpf)
            {
                RecordersController.ConnectToExistingApplication(
                    (int)(item.Tag),
                    new Action<IAutomationHost,string>(Model.ApplicationConnected)
                );
                return;
            } 
        }

        /// <summary>
        /// Reacts only to IsConnected, compared without regard to case, and updates the hosting
        /// frame's title.
        /// </summary>
        void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.ToLower() == "isconnected")
            {
                // Dispatcher.Invoke runs the update on this control's dispatcher thread, whichever
                // thread raised the change.
                this.Dispatcher.Invoke(new Action(delegate()
                {
                    // Returns early when the control is not inside a ModalWindowFrame, so there is
                    // no title to change.
                    ModalWindowFrame mframe = this.ParentOfType<ModalWindowFrame>();

                    if (mframe == null)
                    {
                        return;
                    }

                    if (Model.IsConnected)
                    {
                        mframe.Title = ONLINE_TITLE;
                    }
                    else
                    {
                        mframe.Title = OFFLINE_TITLE;
                    }
                }));
            }
        }
        #endregion
    }
}
