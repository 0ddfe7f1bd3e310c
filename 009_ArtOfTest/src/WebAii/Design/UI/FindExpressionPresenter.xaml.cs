/*
 * Lets the user edit the find expression of a recorded element and check it against a live
 * application. Bind clones the element and loads its last find expression into the editor. When a
 * host is present, it also fills a DOM explorer and validates at once. Otherwise it shows a notice
 * with the page URL, which can drive the recorder to that page; a background thread then relocates
 * the host and rebinds through the dispatcher. Validate records pass or fail in _inError and the
 * UI, using the backup search clause to explain failures. On OK, OnPrePrompt revalidates, warns on
 * error, and writes the edited clone back to the project node unless bound remotely.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Silverlight;
using System.Threading;
using ArtOfTest.WebAii.Design.Execution;
using System.Windows.Forms;
using ArtOfTest.WebAii.Design.IntrinsicTranslators;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for FindExpressionPresenter.xaml
    /// </summary>
    internal partial class FindExpressionPresenter : System.Windows.Controls.UserControl, IModalUIContent
    {
        /// <summary>
        /// Notice text shown when not live; UpdateNotice sets it as the notice's text and then
        /// inserts the URL link after its first inline.
        /// </summary>
        private const string DOM_NOT_LIVE = "Validation disabled. Element is not targeting the page it was recorded against. If you wish to validate against the live page, please load the page in the 'Recorder' before attempting to edit this element or click the following link: ";
        private WpfDomExplorer _dom;
        /// <summary>
        /// True when bound with a host; it gates validation, DOM population and which notice or
        /// error panels are visible.
        /// </summary>
        private bool _isLive;
        /// <summary>
        /// Set by Validate and read by OnPrePrompt to decide whether to warn before closing with
        /// OK.
        /// </summary>
        private bool _inError;
        /// <summary>
        /// Project node being edited; null after a remote bind, and used for the page URL, the
        /// write-back and host relocation.
        /// </summary>
        private ElementNode _node;
        private string _url;
        private FindExpressionEditor _expressionEditor;
        private ArtOfTest.Common.IFindExpression _expression;
        private ArtOfTest.Common.ITargetElement _lastFoundTarget;
        /// <summary>
        /// Working clone that the user edits and that OnPrePrompt writes back.
        /// </summary>
        private FindExpressionElement _elementInstance;
        /// <summary>
        /// Element as last bound; reset rebinds from a fresh clone of it, discarding edits.
        /// </summary>
        private FindExpressionElement _original;
        private ArtOfTest.Common.IAutomationHost _host;
        /// <summary>
        /// Set only by the remote Bind overload and never cleared; it skips the write-back, the
        /// explorer refresh and the reconnect thread.
        /// </summary>
        private bool _isRemote;
    
        /// <summary>
        /// Default constructor
        /// </summary>
        public FindExpressionPresenter()
        {
            // The editor is created in code and hosted in ExpressionContent; validate and reset
            // are plain mouse-down handlers on their elements.
            InitializeComponent();
            _expressionEditor = new FindExpressionEditor();
            ExpressionContent.Content = _expressionEditor;
            xValidate.MouseDown += new MouseButtonEventHandler(xValidate_MouseDown);
            xReset.MouseDown += new MouseButtonEventHandler(xReset_MouseDown);
        }

        /// <summary>
        /// Gets the current element instance for edition
        /// </summary>
        public FindExpressionElement ElementInEdit
        {
            get
            {
                return _elementInstance;
            }
        }

        /// <summary>
        /// Handles resetting of the expression
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xReset_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Rebinds a fresh clone of the original with the current liveness, so the editor, DOM
            // explorer and validation all restart from the unedited state.
            Bind((FindExpressionElement)_original.Clone(), _isLive, true);
        }

        /// <summary>
        /// Handles validation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void xValidate_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Validate();
        }

        /// <summary>
        /// Initializes editor against an element on the dom.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="host"></param>
        /// <param name="isCallBack"></param>
        public void Bind(ElementNode node, IAutomationHost host, bool isCallBack)
        {

            // Live bind against a project node; liveness is forced true because a host was
            // supplied.
            _node = node;
            _host = host;
            Bind(node.NodeData as FindExpressionElement, true, isCallBack);
        }
        /// <summary>
        /// Initialize editor against an element on the dom.
        /// </summary>
        /// <param name="node"></param>
        public void Bind(ElementNode node)
        {
            // Offline bind: no host is stored and liveness is false, so UpdateNotice shows the
            // navigate link and validation is skipped.
            _node = node;
            Bind(node.NodeData as FindExpressionElement, false, false);
        }
        /// <summary>
        /// Bind UX with remote element
        /// </summary>
        /// <param name="element"></param>
        /// <param name="host"></param>
        /// <param name="isCallback"></param>
        public void Bind(FindExpressionElement element, IAutomationHost host, bool isCallback)
        {
            // Remote elements have no project node, so _node is cleared and later steps that need
            // it are skipped via _isRemote.
            _host = host;
            _node = null;
            _isRemote = true;
            Bind(element, true, isCallback);
        }

        /// <summary>
        /// Shared bind path: every public Bind and reset ends here, rebuilding the DOM explorer,
        /// editor content, notice and validation state.
        /// </summary>
        private void Bind(FindExpressionElement element, bool pageIsLive, bool isCallBack)
        {
            _isLive = pageIsLive;
            // A new explorer replaces the previous one on each bind, so highlights from an earlier
            // binding do not carry over.
            _dom = new WpfDomExplorer();
            _dom.Bind();
            DOMExplorerContainer.Content = _dom;
            if (_isLive)
            {
                _dom.PopulateTree(_host);
            }

            _elementInstance = element;
            // _original keeps the caller's element and _elementInstance becomes a clone of it, so
            // edits do not touch the original until written back.
            _original = element;
            _elementInstance = (FindExpressionElement)_original.Clone();
            // Only the value of the last FindExpressions entry is edited; Enumerable.Last throws
            // if the collection is empty.
            _expression = _elementInstance.FindExpressions.Last().Value;
            _expressionEditor.Initialize(_expression);
            // The notice is updated before validating so the error panel and validate button match
            // liveness when results are shown.
            UpdateNotice();
            Validate();

        }

        /// <summary>
        /// Validates the current expression against the live application.
        /// </summary>
        private void Validate()
        {
            // Offline, validation is skipped and the error flag cleared, so closing with OK is
            // never blocked by a warning.
            if (_isLive)
            {
                _expressionEditor.ClearDiagnosis();
                string errorMessage = string.Empty;
                ArtOfTest.Common.ITargetElement backupElement = null;

                if (_host != null)
                {
                    // The editor returns the found element, or null with an error message
                    // describing the failure.
                    _lastFoundTarget = _expressionEditor.Validate(_host, out errorMessage);
                }

                if (_lastFoundTarget == null)
                {
                    // The backup search diagnosis is appended to whatever message the editor
                    // produced.
                    errorMessage += DiagnoseSearchFailure(out backupElement);
                }

                if (_lastFoundTarget != null)
                {
                    UpdateUIDebugInfo(string.Empty, true, _lastFoundTarget);
                    _inError = false;
                }
                else
                {
                    UpdateUIDebugInfo(errorMessage, false, _lastFoundTarget);
                    _inError = true;
                }

                if (_lastFoundTarget != null)
                {
                    // The found element is highlighted in preference to the backup element;
                    // neither is highlighted if both are null.
                    _dom.Controller.DisplayTarget(_lastFoundTarget, false);
                }
                else if (backupElement != null)
                {
                    _dom.Controller.DisplayTarget(backupElement, false);
                }
            }
            else
            {
                _inError = false;
            }
        }

        /// <summary>
        /// Builds a multi-line report where "+" lines state outcomes and "-" lines describe where a
        /// failed backup search stopped.
        /// </summary>
        private string DiagnoseSearchFailure(out ITargetElement backupElement)
        {
            StringBuilder diagMessage = new StringBuilder();
            backupElement = null;
            if (!string.IsNullOrEmpty(_elementInstance.BackupSearchClause))
            {
                diagMessage.AppendLine(string.Format("+ Found backup search method: '{0}'. Attempting to locate element using it.", _elementInstance.BackupSearchClause));
                ITargetElement failLocation = null;
                // The backup clause is searched from the host root; on failure, failLocation holds
                // the element where the search stopped, if any.
                backupElement = ElementsGenerator.FindUsingBackupXPath(_elementInstance.BackupSearchClause, _host.GetHostRoot(), out failLocation);
                if (backupElement == null)
                {
                    
                    diagMessage.AppendLine("+ Unable to find element using backup search method. Element not found.");
                    if (failLocation != null)
                    {
                        diagMessage.AppendLine(string.Format("- Search stopped at element ({0})", failLocation.ParsedElement.ToString()));
                        diagMessage.AppendLine("- Stop location is being highlighted in the DOM Explorer");
                        // The stop location is highlighted here; Validate only replaces that
                        // highlight when a backup element was found.
                        _dom.Controller.DisplayTarget(failLocation, false);
                    }
                }
                else
                {
                    diagMessage.AppendLine(string.Format("+ Found an element ({0}) using backup search method.", backupElement.ParsedElement.ToString()));
                    diagMessage.AppendLine("+ UI shows per clause analysis performed against element.");
                    // Runs the editor's per-clause analysis against the backup element so the user
                    // can see which clauses do not match it.
                    _expressionEditor.DiagnoseElement(backupElement);
                }
            }
            else
            {
                diagMessage.AppendLine("+ No backup search method set. Element not found.");
            }

            return diagMessage.ToString();
        }

        /// <summary>
        /// Updates messages if we are not live
        /// </summary>
        private void UpdateNotice()
        {
            if (_isLive)
            {
                xNotice.Visibility = Visibility.Collapsed;
                xErrorInfo.Visibility = Visibility.Visible;
                xValidate.Visibility = Visibility.Visible;
            }
            else
            {
                // The URL comes from the enclosing PageUri node and is empty when there is none,
                // in which case clicking the link does nothing.
                _url = GetLivePageUrl();
                xNotice.Visibility = Visibility.Visible;
                xNoticeText.Inlines.Clear();
                xNoticeText.Text = DOM_NOT_LIVE;
                xNoticeLink.Inlines.Clear();
                xNoticeLink.Inlines.Add(new Run(_url));
                // The link is placed after the first inline, which is the notice text set just
                // above.
                xNoticeText.Inlines.InsertAfter(xNoticeText.Inlines.FirstInline, xNoticeLink);

                xErrorInfo.Visibility = Visibility.Collapsed;
                xValidate.Visibility = Visibility.Collapsed;
                xFoundElement.Content = "(None)";
            }
        }

        /// <summary>
        /// Updates the UI with information about the validation results.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="valid"></param>
        /// <param name="e"></param>
        private void UpdateUIDebugInfo(string message, bool valid, ArtOfTest.Common.ITargetElement e)
        {
            // The valid branch calls ToString on the element, so callers pass a found element
            // whenever valid is true.
            if (valid)
            {
                xErrorIndicatorPass.Visibility = Visibility.Visible;
                xErrorTile.Content = "Validation succeeded!";
                xErrorInfo.IsEnabled = false;
                xErrorIndicatorFail.Visibility = Visibility.Collapsed;
                xFoundElement.Content = e.ToString();
                xErrorInfo.IsExpanded = false;
            }
            else
            {
                // On failure, the details panel is enabled and expanded so the message is visible
                // without extra clicks.
                xErrorDetails.Text = message;
                xErrorTile.Content = "Validation Failed!";
                xErrorInfo.IsEnabled = true;
                xErrorIndicatorPass.Visibility = Visibility.Collapsed;
                xErrorIndicatorFail.Visibility = Visibility.Visible;
                xErrorInfo.IsExpanded = true;
                xFoundElement.Content = "(Not Found)";
            }
        }
        #region IModalUIContent

        /// <summary>
        /// Called before prompting.
        /// </summary>
        /// <param name="prompt"></param>
        /// <returns>If true, the prompting will be cancelled</returns>
        public bool OnPrePrompt(DialogResult prompt)
        {
            // Returning true cancels closing; only OK triggers revalidation and the write-back.
            if (prompt == System.Windows.Forms.DialogResult.OK)
            {
                if (_isLive)
                {
                    Validate();
                    // Check if the current search is in error, if so warn the user and allow them to close anyway.
                    if (_inError)
                    {
                        // Any answer other than Yes, including No or Cancel, keeps the dialog
                        // open.
                        if (MessageBoxes.ShowWarningDialog(
                            @"The current search is in error. This indicates that your search will not find any elements on the page and will cause your scenario to fail. Do you want to continue?",
                            System.Windows.Forms.MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
                        {
                            return true;
                        }
                    }
                }

                if (!_isRemote)
                {
                    System.Collections.Generic.List<ArtOfTest.Common.Design.Extensibility.Descriptors.ElementDescriptor> updated;
                    // Pushes the edited working clone into the project node through
                    // DiagnosticsHelper; remote binds skip this.
                    DiagnosticsHelper.UpdateFindExpressionForElement(_node, _elementInstance, null, out updated, false, null, null, null, null, true, null);
                }
            }

            return false;
        }

        /// <summary>
        /// Called after the prompt has been closed.
        /// </summary>
        /// <param name="prompt"></param>
        public void OnPostPrompt(System.Windows.Forms.DialogResult prompt, bool closeCancelled)
        {
            try
            {
                // After OK on a non-remote bind, the elements explorer is refreshed; any exception
                // is logged rather than rethrown.
                if (prompt == System.Windows.Forms.DialogResult.OK && !_isRemote)
                {
                    Orchestrator.Current.ElementsExplorer.RefreshElements();
                }
            }
            catch (Exception ex)
            {
                Utils.LogError(ComponentType.FindParamEditor, "OnPostPrompt", ex.ToString());
            }
        }

        private void Hyper_OnClick(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_url))
            {
                // Navigates the recorder to the recorded page and calls NavigateAndValidate when
                // the navigation completes.
                Orchestrator.Current.Recorder.NavigateAsync(_url, false, new Action(NavigateAndValidate));
            }
        }

        private void NavigateAndValidate()
        {
            // Remote recordings are always connected to a host, call back not needed
            if (!_isRemote)
            {
                // Setup a thread to reconnect to the host and later change the UX to be able to having to 
                // close and launch the ux again. This ensures that the user is looking at the results of their effort.
                Thread connectBackToHost =
                new Thread(delegate()
                {
                    // Stays empty on success; NavigateCompleted checks _host rather than this
                    // value.
                    string error = string.Empty;

                    try
                    {
                        if (Orchestrator.Current.Recorder.IsActive)
                        {
                            IAutomationHost browser = Orchestrator.Current.Recorder.GetActiveBrowserOrNull();
                            // Looks up the host that matches the node's recorded find expression
                            // info; if none is found, the active browser is used.
                            ExecutionUtils.Locate(browser, _node.GetElementDescriptor().FindExpressionInfo, out _host);
                            _host = _host ?? browser;
                        }
                        else
                        {
                            // An inactive recorder is reported as a browser launch timeout.
                            error = "Timed-out launching the browser.";
                        }
                    }
                    catch { }

                    // Bind touches WPF controls, so completion is marshalled back to the
                    // dispatcher thread.
                    this.Dispatcher.BeginInvoke(new Action(
                        delegate()
                        {
                            NavigateCompleted(error);
                        }));
                });
                connectBackToHost.Start();
            }
        }

        private void NavigateCompleted(string error)
        {
            // With a host, the recorder is minimized and the node is rebound as a live callback,
            // which also revalidates.
            if (_host != null)
            {
                Orchestrator.Current.Recorder.EnsureMinimized();
                Bind(_node, _host, true);
            }
            else
            {
                // Without a host, the failure panel shows the message with no element.
                UpdateUIDebugInfo("Unable to locate host.", false, null);
            }
        }
        /// <summary>
        /// Helper method to get the tracking uri
        /// </summary>
        /// <returns></returns>
        private string GetLivePageUrl()
        {
            // Only reached when not live, which excludes remote binds where _node is null.
            PageUri u = _node.GetParentOfKind<PageUri>((int)NodeKind.PageUri);
            if (u != null)
            {
                return u.EntireUrl;
            }
            return string.Empty;
        }
        #endregion

        /// <summary>
        /// Gets the title for the UX
        /// </summary>
        public string Title
        {
            get { return "Find Expression Builder"; }
        }

        public bool CanResize
        {
            get { return true; }
        }

        #region IModalUIContent

        public event ButtonStateChangedEventHandler ButtonStateChanged;

        /// <summary>
        /// Gets called to get the default buttons to show
        /// </summary>
        /// <returns></returns>
        public DialogResult[] GetButtons()
        {
            return null;
        }

        public string OverrideButtonText(DialogResult button)
        {
            return string.Empty;
        }

        public void InitializeButtonStates()
        {
        }
        #endregion

        /// <summary>
        /// Plain name and value pair with public fields.
        /// </summary>
        public struct SimpleNameValue
        {
            public string name;
            public string value;

            public SimpleNameValue(string name, string value)
            {
                this.name = name;
                this.value = value;
            }
        }
    }
}
