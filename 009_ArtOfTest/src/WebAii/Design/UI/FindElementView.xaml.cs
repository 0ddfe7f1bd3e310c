/*
 * Hosts a dialog in which the user connects to a running application, locates an element from its
 * stored find expression, and then checks, edits or replaces that expression. The constructor
 * loads theme styles, points the child controls back at this view, and binds a FindElementModel as
 * the DataContext that every step reads and writes. The Load overloads fill the model from a
 * project node or a find expression element. They then either defer connecting until the connect
 * control has loaded or search at once through FindElement. Search, validation and revert results
 * are shown by switching named visual states in separate groups, always through SetState. Changes
 * are written back by Save, called when the dialog closes with OK or when the user switches to
 * another element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Media;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;

using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for FindElementView.xaml
    /// </summary>
    [ArtOfTest.WebAii.Design.UI.WPFToolkit.TemplateVisualState(Name = CONNECTED_VISUAL_STATE, GroupName = "ConnectionStates")]
    [ArtOfTest.WebAii.Design.UI.WPFToolkit.TemplateVisualState(Name = DISCONNECTED_VISUAL_STATE, GroupName = "ConnectionStates")]

    [ArtOfTest.WebAii.Design.UI.WPFToolkit.TemplateVisualState(Name = ELEMENT_NOT_FOUND_VISUAL_STATE, GroupName = "ElementStatusStates")]
    [ArtOfTest.WebAii.Design.UI.WPFToolkit.TemplateVisualState(Name = ELEMENT_FOUND_VISUAL_STATE, GroupName = "ElementStatusStates")]
    [ArtOfTest.WebAii.Design.UI.WPFToolkit.TemplateVisualState(Name = INCORRECT_TECHNOLOGY_TYPE_VISUAL_STATE, GroupName = "ElementStatusStates")]
    [ArtOfTest.WebAii.Design.UI.WPFToolkit.TemplateVisualState(Name = ELEMENT_FOUND_BY_BACKUP_VISUAL_STATE, GroupName = "ElementStatusStates")]

    [ArtOfTest.WebAii.Design.UI.WPFToolkit.TemplateVisualState(Name = SHOW_SELECT_NEW_ELEMENT_VISUAL_STATE, GroupName = "SelectNewElementStates")]
    [ArtOfTest.WebAii.Design.UI.WPFToolkit.TemplateVisualState(Name = HIDE_SELECT_NEW_ELEMENT_VISUAL_STATE, GroupName = "SelectNewElementStates")]

    [ArtOfTest.WebAii.Design.UI.WPFToolkit.TemplateVisualState(Name = IS_BUSY_VISUAL_STATE, GroupName = "BusyIndicatorStates")]
    [ArtOfTest.WebAii.Design.UI.WPFToolkit.TemplateVisualState(Name = IS_NOT_BUSY_VISUAL_STATE, GroupName = "BusyIndicatorStates")]

    [ArtOfTest.WebAii.Design.UI.WPFToolkit.TemplateVisualState(Name = NO_SUGGESTIONS_STATE, GroupName = "NoSuggestionsPanelStates")]
    [ArtOfTest.WebAii.Design.UI.WPFToolkit.TemplateVisualState(Name = HAS_SUGGESTIONS_STATE, GroupName = "NoSuggestionsPanelStates")]
    public partial class FindElementView : ModalDialogContentBase
    {
        #region Constants

        // These names must match the TemplateVisualState attributes on the class. Each group
        // (connection, element status, select-new-element, busy, suggestions) holds one active
        // state at a time, so a call to SetState changes only its own group.
        internal const string CONNECTED_VISUAL_STATE = "ConnectedVisualState";
        internal const string DISCONNECTED_VISUAL_STATE = "DisconnectedVisualState";
        internal const string ELEMENT_NOT_FOUND_VISUAL_STATE = "ElementNotFoundVisualState";
        internal const string ELEMENT_FOUND_VISUAL_STATE = "ElementFoundVisualState";
        internal const string INCORRECT_TECHNOLOGY_TYPE_VISUAL_STATE = "IncorrectTechnologyTypeVisualState";
        internal const string SHOW_SELECT_NEW_ELEMENT_VISUAL_STATE = "ShowSelectNewElementVisualState";
        internal const string HIDE_SELECT_NEW_ELEMENT_VISUAL_STATE = "HideSelectNewElementVisualState";
        internal const string IS_BUSY_VISUAL_STATE = "IsBusyVisualState";
        internal const string IS_NOT_BUSY_VISUAL_STATE = "IsNotBusyVisualState";
        internal const string ELEMENT_FOUND_BY_BACKUP_VISUAL_STATE = "ElementFoundByBackupVisualState";
        internal const string NO_SUGGESTIONS_STATE = "NoSuggestionsState";
        internal const string HAS_SUGGESTIONS_STATE = "HasSuggestionsState";

        #endregion

        #region Properties

        // Created once in the constructor and also set as the DataContext, so the view's bindings
        // and this code share the same instance.
        public FindElementModel Model { get; private set; }

        #endregion

        #region Constructors

        public FindElementView()
        {
            // Runs before InitializeComponent, so these dictionaries are already present when the
            // XAML's elements are built.
            StylesLoader.LoadStylesForNonStandalone(this, new string[] {
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/Brushes.xaml", 
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PropertyGridStyles.xaml", 
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/CustomScrollViewerStyles.xaml", 
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ControlStyles.xaml", 
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/TextStyles.xaml", 
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PathStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ListBoxStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/DockingStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/FindElementStyles.xaml"
            });

            InitializeComponent();

            // The child controls only exist after InitializeComponent. Each one gets this view as
            // the target it calls back into.
            _connectAppUserControl.ConnectToApp = this;
            _troubleshootUserControl.Troubleshoot = this;
            _advancedFindControl.AdvancedFind = this;

            // Model callbacks are routed back to the view. Validation requests run Validate,
            // reported errors open an error dialog, and a failed host state switches to the
            // disconnected view.
            Model = new FindElementModel();
            Model.ValidationRequest = OnValidationRequest;
            Model.ErrorCallBack = OnReportedError;
            Model.CurrentHostStateFailed += OnCurrentHostStateFailed;
            DataContext = Model;
        }

        #endregion

        #region Methods

        // Clears the hint panel's find text first, so the select-new-element panel opens with an
        // empty search.
        public void ShowSelectNewElementView()
        {
            Model.HintPanelFindText = string.Empty;
            SetState(SHOW_SELECT_NEW_ELEMENT_VISUAL_STATE, false);
        }

        // IsConnected is the flag Validate checks, so it is set together with the visual state.
        public void ConnectedView()
        {
            Model.IsConnected = true;
            SetState(CONNECTED_VISUAL_STATE, true);
        }

        public void DisconnectedView()
        {
            Model.IsConnected = false;
            SetState(DISCONNECTED_VISUAL_STATE, true);
        }

        // Shows the busy indicator only. FindElement hides it again once a search has finished.
        public void ConnectingView()
        {
            SetState(IS_BUSY_VISUAL_STATE, false);
        }

        public void HideSelectNewElementView()
        {
            SetState(HIDE_SELECT_NEW_ELEMENT_VISUAL_STATE, true);
        }

        #endregion

        #region Methods (internal usage only)

        // Used for a node opened from the project. It loads the node, builds its sentences and
        // allows switching elements. When showElement is true, connecting is put off until the
        // connect control raises Loaded.
        internal void Load(ElementNode node, bool showElement)
        {
            // With the welcome screen turned off, the connect panel is hidden right away.
            if (Model.HideWelcomeScreen)
            {
                ArtOfTest.WebAii.Design.UI.WPFToolkit.VisualStateManager.GoToState(_connectAppUserControl, "HideConnectPanelState", true);
            }

            Model.LoadNode(node);
            Model.BuildSentencesFromCurrentExpression();
            Model.CanSwitchElement = true;

            if (showElement)
            {
                _connectAppUserControl.SetState("ShowLiveVersionOptionsPanelState", false);
                _connectAppUserControl.Loaded += delegate(object o, RoutedEventArgs e)
                {
                    // Refreshes the host list, picks a host, then opens a connection to it.
                    Model.LoadExistingHosts(true);
                    if (Model.OriginalTechType == Common.TechnologyType.Wpf)
                    {
                        // For WPF, this picks the last visible host that has the recorder attached
                        // and whose window path equals the ExecutablePath of the WpfAppNode two
                        // levels above the node. LastOrDefault leaves the selection null when no
                        // host matches.
                        _connectAppUserControl.Model.SelectedItem = Model.VisibleHosts.LastOrDefault(x => x.IsRecorderAttached && x.ApplicationWindow.FullPath == (((node.Parent.Parent.NodeData as ProjectModel.WpfAppNode).ExecutablePath)));
                    }
                    else
                    {
                        // Other technology types take the last visible host with the recorder
                        // attached, whatever its window.
                        _connectAppUserControl.Model.SelectedItem = Model.VisibleHosts.LastOrDefault(x => x.IsRecorderAttached);
                    }
                    _connectAppUserControl.OpenConnectionToCurrentPage();
                };
            }
        }

        // Used from the visual debugger with an existing host. Setting isVisDebuggerContext makes
        // Save do nothing for the rest of this view's life.
        internal void Load(ArtOfTest.Common.Design.ProjectModel.Elements.FindExpressionElement element , Common.IAutomationHost host)
        {
            isVisDebuggerContext = true;
            ArtOfTest.WebAii.Design.UI.WPFToolkit.VisualStateManager.GoToState(_connectAppUserControl, "HideConnectPanelState", false);
            SetState(CONNECTED_VISUAL_STATE, false);
            if (element.IsDataDriven)
            {
                // For a data-driven element, no search is run. The flag below limits the dialog to
                // a Cancel button through GetButtons, and the disabled-resolution container is
                // shown instead.
                _isDebuggingDataDrivenElement = true;
                _dataDrivenDisabledResolutionContainer.Visibility = Visibility.Visible;
            }
            else
            {
                Model.LoadExpressionElement(element, host);
                Model.BuildSentencesFromCurrentExpression();
                FindElement();
            }
        }

        // Like the node overload above, but it reuses the given host and searches at once instead
        // of waiting for the connect control.
        internal void Load(ArtOfTest.Common.Design.ProjectModel.ElementNode node, Common.IAutomationHost cachedHost)
        {
            ArtOfTest.WebAii.Design.UI.WPFToolkit.VisualStateManager.GoToState(_connectAppUserControl, "HideConnectPanelState", false);
            SetState(CONNECTED_VISUAL_STATE, false);
            Model.LoadNode(node,cachedHost);
            Model.BuildSentencesFromCurrentExpression();
            FindElement();
        }

        // Runs a search and maps the result to visual states. With no host it shows disconnected
        // and leaves the model as it is. A direct hit stamps ValidationTimeStamp, while a hit from
        // the backup search runs Model.Validate again. The suggestions state depends on whether
        // the found element has the correct technology type. Every path that has a host then
        // prepares the replace-element DOM and clears the busy indicator.
        internal void FindElement()
        {
            if (Model.CurrentHost == null)
            {
                SetState(DISCONNECTED_VISUAL_STATE, false);
                // Busy is cleared here as well, so an early return does not leave the indicator
                // spinning.
                if (busyInd.IsBusy)
                {
                    SetState(IS_NOT_BUSY_VISUAL_STATE, false);
                }
                return;
            }

            if (Model.LocateInAllHosts())
            {
                if (Model.IsFromBackupSearch)
                {
                    SetState(ELEMENT_FOUND_BY_BACKUP_VISUAL_STATE, false);
                    Model.Validate();
                }
                else
                {
                    SetState(ELEMENT_FOUND_VISUAL_STATE, false);
                    Model.ValidationTimeStamp = DateTime.Now;
                }

                // Suggestions are built for every located element. Only the state chosen below
                // decides whether they are shown.
                Model.BuildSuggestions(Model.CurrentElement);
                if (Model.IsCorrectTechnologyType)
                {
                    SetState(HAS_SUGGESTIONS_STATE, false);
                }
                else
                {
                    SetState(INCORRECT_TECHNOLOGY_TYPE_VISUAL_STATE, false);
                    SetState(NO_SUGGESTIONS_STATE, false);
                }
            }
            else
            {
                SetState(ELEMENT_NOT_FOUND_VISUAL_STATE, false);
                SetState(NO_SUGGESTIONS_STATE, false);
                Model.ValidationTimeStamp = DateTime.Now;
                // When nothing is located, the model still gets the host's root as RootNode.
                Model.RootNode = Model.CurrentHost.GetHostRoot();
            }

            Model.InitializeReplaceElementDom();
            if (busyInd.IsBusy)
            {
                SetState(IS_NOT_BUSY_VISUAL_STATE, false);
            }
        }

        // Set only by the find-expression-element Load. While it is true, Save writes nothing.
        private bool isVisDebuggerContext;
        // Set for data-driven elements under the debugger. GetButtons then returns only Cancel.
        private bool _isDebuggingDataDrivenElement;

        internal void SwitchBackFromAdvanceView()
        {
            // Rebuilds the sentences from the advanced text first, so validation checks what the
            // user typed there.
            Model.BuildSentancesFromAdvancedText();
            Validate();
        }

        // Writes the edited find expression back to the current node. The backup clause is
        // generated before GenerateFindExpression(true) is called, and the newElements output is
        // not used afterwards.
        internal void Save()
        {
            if (!isVisDebuggerContext)
            {
                Model.GenerateBackupClause();
                List<ElementDescriptor> newElements = null;
                Execution.DiagnosticsHelper.UpdateFindExpressionForElement(Model.CurrentNode, Model.GenerateFindExpression(true), Model.NewElementNodeType, out newElements, false, Model.DataDrivenFilter, null, null, null, true, null);
            }
        }

        // Re-checks the current expression against the connected host and updates only the status
        // and suggestion states. It never touches the busy state. When not connected it returns
        // without changing anything.
        public void Validate()
        {
            if (!Model.IsConnected)
            {
                return;
            }

            if (!Model.Validate())
            {
                // A failed validation that still found the element by backup shows the backup
                // state. Suggestions are rebuilt only when there is a current element and it is
                // data driven.
                if (Model.IsFromBackupSearch)
                {
                    SetState(ELEMENT_FOUND_BY_BACKUP_VISUAL_STATE, false);
                    if (Model.CurrentElement != null && Model.IsDataDriven)
                    {
                        Model.BuildSuggestions(Model.CurrentElement);
                        SetState(HAS_SUGGESTIONS_STATE, false);
                    }
                }
                else
                {
                    SetState(ELEMENT_NOT_FOUND_VISUAL_STATE, false);
                }
            }
            else
            {
                SetState(HAS_SUGGESTIONS_STATE, false);
                SetState(ELEMENT_FOUND_VISUAL_STATE, false);
            }
        }

        // Every state change in the view goes through this method, targeting this control. It is
        // virtual, so a derived view can change how states are applied.
        protected virtual void SetState(string state, bool useTransition)
        {
            ArtOfTest.WebAii.Design.UI.WPFToolkit.VisualStateManager.GoToState(this, state, useTransition);
        }

        #endregion
        #region Events Handlers

        // The status button, the side button and the change-connection button all open the same
        // connect panel.
        private void _connectStatusButton_Click(object sender, RoutedEventArgs e)
        {
            this._connectAppUserControl.ShowConnectPanel();
        }

        private void _connectSideButton_Click(object sender, RoutedEventArgs e)
        {
            this._connectAppUserControl.ShowConnectPanel();
        }

        private void _troubleshootButton_Click(object sender, RoutedEventArgs e)
        {
            this._troubleshootUserControl.ShowTroubleshootView();
        }

        private void _advancedButton_Click(object sender, RoutedEventArgs e)
        {
            // The advanced text is filled from the model before the advanced view opens, so it
            // shows the current expression.
            Model.SetAdvanceViewText();
            this._advancedFindControl.ShowAdvancedFindView();
        }

        private void _changeConnectionButton_Click(object sender, RoutedEventArgs e)
        {
            this._connectAppUserControl.ShowConnectPanel();
        }

        private void _domEditModeButton_Click(object sender, RoutedEventArgs e)
        {
            this.ShowSelectNewElementView();
        }

        private void _cancelNewElementButton_Click(object sender, RoutedEventArgs e)
        {
            HideSelectNewElementView();
        }

        private void _saveNewElement_Click(object sender, RoutedEventArgs e)
        {
            // Hides the panel, swaps in the element picked in the elements DOM, then searches
            // again so the states match the new element.
            HideSelectNewElementView();
            Model.ReplaceElementFromElementsDom();
            FindElement();
        }

        #region ConnectToApp
        // Assigned to Model.ValidationRequest in the constructor.
        protected virtual void OnValidationRequest(object sender, EventArgs e)
        {
            this.Validate();
        }

        // Subscribed to Model.CurrentHostStateFailed. It sets IsConnected to false, which makes
        // Validate a no-op until the view is connected again.
        private void OnCurrentHostStateFailed()
        {
            DisconnectedView();
        }
        #endregion ConnectToApp

        #region Troubleshoot
        private void _revertButton_Click(object sender, RoutedEventArgs e)
        {
            // Asks for confirmation first. The bool from ResetFilters then chooses between the
            // found and not-found states.
            if (MessageBoxes.ShowDialog("This will clear all of your changes and it cannot be undone. Continue?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                if (Model.ResetFilters())
                {
                    SetState(ELEMENT_FOUND_VISUAL_STATE, false);
                }
                else
                {
                    SetState(ELEMENT_NOT_FOUND_VISUAL_STATE, false);
                }
            }
        }

        private void validateButn_Click(object sender, RoutedEventArgs e)
        {
            Validate();
        }
        #endregion

        #region SelectNewElement

        private void domExplorer_ReplaceElement(object sender, EventArgs e)
        {
            // Same follow-up as saving a new element, but the replacement comes from the DOM
            // explorer.
            Model.ReplaceElementFromDom();
            FindElement();
        }

        private void elementDomExplorer_StarElementSelected(object sender, GenericEventArgs<ITargetElement> e)
        {
            try
            {
                // An exception here is reported through TraceInfo and not rethrown out of the
                // selection event handler.
                Model.BuildReplaceElementFindClauses(e.Value);
            }
            catch (Exception ex)
            {
                ArtOfTest.Common.TraceInfo.Error.ReportException(ex);
            }
        }
        #endregion SelectNewElement

        private void OnReportedError(GenericEventArgs<string> error)
        {
            MessageBoxes.ShowErrorDialog(error.Value);
        }

        // Switches the dialog to a different element. If the generated expression no longer
        // matches the node's stored FindExpressionInfo, the user is offered a save first. The
        // picker is seeded with the element selected in the elements explorer.
        private void changeElementLink_Click(object sender, RoutedEventArgs e)
        {
            var explorer = Orchestrator.Current.UIProject.ElementsExplorer;

            if (!Model.CurrentNode.GetElementDescriptor().FindExpressionInfo.Match(Model.GenerateFindExpression(true)))
            {
                if (MessageBoxes.ShowDialog("Save current element changes?", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.Yes)
                {
                    Save();
                }
            }

            var selectedElement = explorer.RadTreeListView.SelectedItem as ElementViewModel;

            var usercontrol = new SelectElementControl(Model.OriginalTechType, selectedElement);

            // The picker opens as a 500 by 500 modal window under this view's parent Window. Only
            // OK loads the chosen element.
            if (ModalWindow.Show(usercontrol, this.ParentOfType<Window>(), 500, 500, true) == System.Windows.Forms.DialogResult.OK)
            {
                Validate();              
                // The current descriptor is cleared before the new node is loaded.
                Model.CurrentDescriptor = null;
                ElementNode selectedNode = usercontrol.SelectedNode.ElementNode;

                // Each test path returned for the chosen node's light element is requested from
                // the project module with true. The node is then looked up again in the project's
                // elements by its descriptor branch, and that result is what gets loaded.
                selectedNode.GetLightElementFromNode().GetTestsPathsForLightNode().ForEach(path => Orchestrator.Current.Project.DataManager.ProjectModule.GetTest(path, true));
                selectedNode = Orchestrator.Current.Project.Elements.Find(selectedNode.AssociatedDescriptor.GetBranch());

                // The current host is reused, so no new connection is made for the switched
                // element.
                Model.LoadNode(selectedNode, Model.CurrentHost);
                Model.BuildSentencesFromCurrentExpression();
                FindElement();
            }
        }

        // Closing with OK saves first. Every other result closes without writing, and false is
        // returned for every prompt.
        public override bool OnPrePrompt(System.Windows.Forms.DialogResult prompt)
        {
            if (prompt == System.Windows.Forms.DialogResult.OK)
            {
                Save();
            }
            return false;
        }

        public override void OnPostPrompt(System.Windows.Forms.DialogResult prompt, bool closeCancelled)
        {
        }
        #endregion

        #region Overrides

        public override string Title
        {
            get { return "Find Element"; }
        }

        // Data-driven debugging offers Cancel only. Otherwise it returns null.
        public override System.Windows.Forms.DialogResult[] GetButtons()
        {
            if (_isDebuggingDataDrivenElement)
            {
                return new System.Windows.Forms.DialogResult[] { System.Windows.Forms.DialogResult.Cancel };
            }
            return null;
        }

        // Only the OK button is relabelled Save. Every other button is labelled Close.
        public override string OverrideButtonText(System.Windows.Forms.DialogResult button)
        {
            if (button == System.Windows.Forms.DialogResult.OK)
            {
                return "Save";
            }

            return "Close";
        }
        #endregion
    }
}
