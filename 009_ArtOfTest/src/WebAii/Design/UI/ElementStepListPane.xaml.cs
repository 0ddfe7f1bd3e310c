/*
 * A WPF pane that lists the actions and verifications available for the element the orchestrator
 * reports, and lets the user add them to the active test by command, double-click or drag. The
 * constructor binds the two list boxes to observable collections, registers a drag query handler
 * and subscribes to the orchestrator's ListElementSteps event. Bind clears and refills both
 * collections and moves the pane between its two pairs of visual states. Whatever is selected in
 * both lists feeds the add-steps command and the drag payload. The hide button raises
 * HideStepBuilderStateRequested and stops the pane from reacting to further element notifications.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using System.Web;
using System.ServiceModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design;
using Telerik.Windows.Controls.DragDrop;
using System.Windows.Markup;


namespace ArtOfTest.WebAii.Design.UI
{
    [WPFToolkit.TemplateVisualState(Name = ElementStepListPane.SHOW_HOW_TO_PANEL_STATE, GroupName = "HowToPanelStates")]
	[WPFToolkit.TemplateVisualState(Name = ElementStepListPane.HIDE_HOW_TO_PANEL_STATE, GroupName = "HowToPanelStates")]
	[WPFToolkit.TemplateVisualState(Name = ElementStepListPane.EMPTY_STATE, GroupName = "EmptyStepListPanelStates")]
	[WPFToolkit.TemplateVisualState(Name = ElementStepListPane.NORMAL_STATE, GroupName = "EmptyStepListPanelStates")]
	public partial class ElementStepListPane : UserControl
    {
        #region Constants
        /// <summary>
        /// These names are passed to SetVisualState. Bind always sets one state from each group, so
        /// the how-to panel and the empty or normal state change together.
        /// </summary>
        internal const string SHOW_HOW_TO_PANEL_STATE = "ShowHowToPanelState";
        internal const string HIDE_HOW_TO_PANEL_STATE = "HideHowToPanelState";

        internal const string EMPTY_STATE = "EmptyState";
        internal const string NORMAL_STATE = "NormalState";
        #endregion

        #region Member variables
        /// <summary>
        /// Gates Orchestrator_ListElementSteps. It starts false, so notifications are ignored until
        /// IsActive is set true, and the hide button sets it false again.
        /// </summary>
        private bool _isActive = false;
        #endregion

        #region events

        /// <summary>
        /// Raised through OnHideStepBuilderStateRequested, both from the hide button and from
        /// ProjectCreated.
        /// </summary>
        public event EventHandler<EventArgs> HideStepBuilderStateRequested;
        #endregion

        #region Constructors

        internal ElementStepListPane(Orchestrator orchestrator)
        {
            // Telerik suggestion to get perform better drag and drop in WCF.
            RadDragAndDropManager.EnableNativeDrag = true;

            this.InitializeComponent();

            // Field initializers run before the constructor body, so both collections already
            // exist here and stay the same instances for the control's lifetime.
            ActionsListBox.DataContext = this._actionItems;
            VerificationsListBox.DataContext = this._verificationItems;

            this.RegisterDragDrop();

            // Default to How To Use panel
            SetVisualState(ElementStepListPane.SHOW_HOW_TO_PANEL_STATE);

            // Element-step notifications arrive here but are only bound while _isActive is true.
            orchestrator.ListElementSteps += new EventHandler<ArtOfTest.Common.GenericEventArgs<object>>(Orchestrator_ListElementSteps);

            // The hide button shows only in the Standalone SKU. In other SKUs the hide request can
            // come only from ProjectCreated.
            if (orchestrator.SKU != ArtOfTest.Common.Design.DesignSKU.Standalone)
            {
                _hideStepSuggestionsButton.Visibility = Visibility.Collapsed;
            }
        }
        #endregion


        #region Properties

        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        /// <summary>
        /// Builds a new list on every read, with action selections first and then verification
        /// selections. CanExecute calls it each time the command is requeried.
        /// </summary>
        public List<ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor> SelectedDescriptors
        {
            get
            {
                List<AutomationDescriptor> descriptorList = new List<AutomationDescriptor>();
                foreach (object listItem in this.ActionsListBox.SelectedItems)
                {
                    descriptorList.Add((listItem as ElementDescriptorTaskItem).Descriptor);
                }

                foreach (object listItem in this.VerificationsListBox.SelectedItems)
                {
                    descriptorList.Add((listItem as ElementDescriptorTaskItem).Descriptor);
                }

                return descriptorList;
            }
        }

        #endregion

        #region Methods

        private void Orchestrator_ListElementSteps(object sender, ArtOfTest.Common.GenericEventArgs<object> e)
        {
            if (_isActive)
            {
                Bind(e.Value);
            }
        }

        internal void ProjectCreated()
        {
            OnHideStepBuilderStateRequested();
        }

        /// <summary>
        /// Accepts null or an ElementDescriptorTypes. Null shows the how-to and empty states. Any
        /// other type fails at the cast.
        /// </summary>
        public void Bind(object obj)
        {
            // Clearing first keeps the previous element's steps from lingering, including when obj
            // is null.
            Clear();

            if (obj != null)
            {
                ElementDescriptorTypes typesPerElement = (ElementDescriptorTypes)obj;
                _selectedElementName.Text = typesPerElement.ElementDescriptor.FindExpressionInfo.FriendlyName;

                Dictionary<ArtOfTest.Common.Design.Extensibility.TranslatorSupportTypes, Type[]> translatorTypesDictionary = typesPerElement.DescriptorTypes;

                // A missing key leaves that list empty, since Clear already ran. The pane still
                // switches to the normal state even if both lists end up empty.
                if (translatorTypesDictionary.ContainsKey(ArtOfTest.Common.Design.Extensibility.TranslatorSupportTypes.Action))
                {
                    BuildActions(translatorTypesDictionary[ArtOfTest.Common.Design.Extensibility.TranslatorSupportTypes.Action],
                        typesPerElement.ElementDescriptor);
                }

                if (translatorTypesDictionary.ContainsKey(ArtOfTest.Common.Design.Extensibility.TranslatorSupportTypes.Verification))
                {
                    BuildVerifications(translatorTypesDictionary[ArtOfTest.Common.Design.Extensibility.TranslatorSupportTypes.Verification],
                        typesPerElement.ElementDescriptor);
                }

                SetVisualState(ElementStepListPane.HIDE_HOW_TO_PANEL_STATE);
                SetVisualState(ElementStepListPane.NORMAL_STATE);

            }
            else
            {
                SetVisualState(ElementStepListPane.SHOW_HOW_TO_PANEL_STATE);
                SetVisualState(ElementStepListPane.EMPTY_STATE);
            }
        }

        /// <summary>
        /// The verification type itself is not added as an item; only its quick tasks are. A
        /// verification without quick tasks therefore contributes nothing. A failing quick task is
        /// logged and skipped, and the loop continues with the next one.
        /// </summary>
        private void BuildVerifications(Type[] verificationTypes, ElementDescriptor elementDescriptor)
        {
            // build checks
            foreach (Type Verification in verificationTypes)
            {
                ElementDescriptorTaskItem verificationItem = new ElementDescriptorTaskItem(ArtOfTest.Common.Design.Extensibility.TranslatorSupportTypes.Verification, Verification, elementDescriptor);

                // If there are any quick tasks to associate with this check
                if (verificationItem.Descriptor.HasQuickTasks == true)
                {
                    foreach (IQuickTask task in verificationItem.Descriptor.QuickTasks.GetQuickTasks())
                    {
                        try
                        {
                            // Add Quick tasks here!!
                            ElementDescriptorTaskItem taskItem = new ElementDescriptorTaskItem(ArtOfTest.Common.Design.Extensibility.TranslatorSupportTypes.Verification, task.GetTask(), elementDescriptor);
                            // Description is read inside the try before Add. If it throws, the
                            // item is logged and left out of the list.
                            string s = taskItem.Description;
                            _verificationItems.Add(taskItem);
                        }
                        catch (Exception ex)
                        {
                            // The second argument is passed as false. The logged text includes
                            // both the message and the stack trace.
                            Orchestrator.Current.UIProject.LogMessage("Error building verification per element: " + ex.Message + "\r\n" +
                                ex.StackTrace, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each action type becomes exactly one item, with no quick-task expansion. There is no
        /// try/catch here, so an exception from the item constructor propagates out of Bind.
        /// </summary>
        private void BuildActions(Type[] actionTypes, ElementDescriptor elementDescriptor)
        {
            foreach (Type action in actionTypes)
            {
                ElementDescriptorTaskItem actionItem = new ElementDescriptorTaskItem(ArtOfTest.Common.Design.Extensibility.TranslatorSupportTypes.Action, action, elementDescriptor);
                _actionItems.Add(actionItem);
            }
        }

        #region Buttons and commanding logic

        /// <summary>
        /// Enabled only for AddEmptyDescriptorStep when Orchestrator.Current exists, it has an
        /// active test, and at least one descriptor is selected. Every other path falls through to
        /// false.
        /// </summary>
        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Command is RoutedUICommand)
            {
                RoutedUICommand cmd = e.Command as RoutedUICommand;

                if (cmd == TestExplorerCommands.AddEmptyDescriptorStep)
                {
                    if (Orchestrator.Current != null)
                    {
                        e.CanExecute = (Orchestrator.Current.ActiveTest != null && SelectedDescriptors.Count > 0);
                        return;
                    }
                }
            }

            e.CanExecute = false;
        }

        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Command is RoutedUICommand)
            {
                RoutedUICommand cmd = e.Command as RoutedUICommand;

                if (cmd == TestExplorerCommands.AddEmptyDescriptorStep)
                {
                    // The selection is read before ClearSelection runs. Reversing the order would
                    // send an empty list.
                    this.ExecuteAddStepsCommand(this.SelectedDescriptors);
                    this.ClearSelection();
                }
            }
        }
        #endregion

        private void RegisterDragDrop()
        {
            RadDragAndDropManager.AddDragQueryHandler(this, OnDragQuery);
        }

        /// <summary>
        /// At DragQuery status, the cue and the payload share the same descriptor list, and the cue
        /// shows each item's FriendlyDescription. QueryResult is set true for every drag status.
        /// </summary>
        protected virtual void OnDragQuery(object sender, DragDropQueryEventArgs e)
        {
            // initialize drag options
            if (e.Options.Status == DragStatus.DragQuery)
            {
                List<AutomationDescriptor> descriptorList = this.SelectedDescriptors;

                TreeListViewDragCue dragCue = new TreeListViewDragCue();
                dragCue.ItemsSource = descriptorList;
                dragCue.DisplayMemberPath = "FriendlyDescription";
                dragCue.Tag = true;

                e.Options.DragCue = dragCue;
                e.Options.Payload = descriptorList;
            }

            // specify valid targets - all controls
            e.QueryResult = true;
        }

        /// <summary>
        /// Forwards to the active test's controller with the list, an Inside drop position and
        /// null. It needs Orchestrator.Current and its ActiveTest to be non-null; CanExecute checks
        /// this for the command route.
        /// </summary>
        private void ExecuteAddStepsCommand(List<AutomationDescriptor> descriptorList)
        {
            Orchestrator.Current.ActiveTest.TestView.Controller.ExecuteCommand(TestExplorerCommands.AddEmptyDescriptorStep,
                new object[] { descriptorList, TreeListViewDropPosition.Inside, null });
        }

        /// <summary>
        /// Adds only the clicked item, whatever else is selected. Clicks whose source is not a
        /// MultiDragListBoxItem with a task item as its DataContext do nothing.
        /// </summary>
        private void StepsListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            MultiDragListBoxItem item = e.Source as MultiDragListBoxItem;
            if (item != null)
            {
                ElementDescriptorTaskItem element = item.DataContext as ElementDescriptorTaskItem;
                if (element != null)
                {
                    List<AutomationDescriptor> items = new List<AutomationDescriptor>();
                    items.Add(element.Descriptor);

                    this.ExecuteAddStepsCommand(items);
                    this.ClearSelection();
                }
            }
        }

        private void _hideStepSuggestionsButton_Click(object sender, RoutedEventArgs e)
        {
            // The event is raised before _isActive is cleared, so handlers still see the pane as
            // active.
            OnHideStepBuilderStateRequested();
            _isActive = false;
        }

        private void OnHideStepBuilderStateRequested()
        {
            if (this.HideStepBuilderStateRequested != null)
            {
                this.HideStepBuilderStateRequested(this, new EventArgs());
            }
        }

        /// <summary>
        /// Clear selected items
        /// </summary>
        public void ClearSelection()
        {
            this.ActionsListBox.SelectedItems.Clear();
            this.VerificationsListBox.SelectedItems.Clear();
        }

        /// <summary>
        /// Empties the bound collections, which also drops any selection of their items. The
        /// selection itself is handled separately by ClearSelection.
        /// </summary>
        private void Clear()
        {
            this._verificationItems.Clear();
            this._actionItems.Clear();
        }

        #endregion

        #region VisualState

        /// <summary>
        /// Wrapper around the VisualStateManager.GoToState
        /// </summary>
        private void SetVisualState(string stateName)
        {
            // Transitions are enabled, so state changes animate if the template defines any.
            WPFToolkit.VisualStateManager.GoToState(this, stateName, true);
        }
        #endregion

        #region Data Members
        /// <summary>
        /// Bound as DataContext of ActionsListBox in the constructor; BuildActions fills it.
        /// </summary>
        private ObservableCollection<ElementDescriptorTaskItem> _actionItems = new ObservableCollection<ElementDescriptorTaskItem>();
        private ObservableCollection<ElementDescriptorTaskItem> _verificationItems = new ObservableCollection<ElementDescriptorTaskItem>();
        #endregion
    }
}
