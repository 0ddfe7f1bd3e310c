/*
 * Code-behind for a WPF user control that shows a test's steps in a RadTreeListView and turns
 * mouse, keyboard and menu input into commands on a TestExplorerController, which the constructor
 * creates over this view. Most handlers forward to ExecuteCommand, and keyboard shortcuts and
 * command bindings first ask CanExecute. The tree's PreviewKeyDown handler covers delete, commit
 * and cancel of edits, Ctrl shortcuts and its own Up/Down selection moves, and sets the
 * controller's InProgress flag while a delete runs. When the context menu opens, its items are
 * rebuilt from a cached list and the current selection is handed to them as a FlatListViewModel,
 * which TriState_Click then toggles. Text committed in the empty step's cell becomes a new manual
 * step, while text committed on any other step becomes that step's description.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;

using ArtOfTest.Common.Win32;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.DragDrop;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;
using TemplateVisualStateAttribute = ArtOfTest.WebAii.Design.UI.WPFToolkit.TemplateVisualStateAttribute;
using VisualStateManager = ArtOfTest.WebAii.Design.UI.WPFToolkit.VisualStateManager;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for TestExplorer2.xaml
    /// </summary>
    [TemplateVisualState(Name = TestExplorer2.SHOW_HOWTO_PANEL_STATE, GroupName = "HowToStateGroup")]
    [TemplateVisualState(Name = TestExplorer2.HIDE_HOWTO_PANEL_STATE, GroupName = "HowToStateGroup")]
    public partial class TestExplorer2 : UserControl, ITestExplorerView
    {
        /// <summary>
        /// Names of the two visual states in "HowToStateGroup", declared on the class; GoToState
        /// switches between them to show or hide the how-to panel.
        /// </summary>
        internal const string SHOW_HOWTO_PANEL_STATE = "ShowHowToState";
        internal const string HIDE_HOWTO_PANEL_STATE = "HideHowToState";

        /// <summary>
        /// Copy of the context menu's items, taken the first time the menu opens and used to
        /// restore the menu after the no-selection case has cut it down to its last item.
        /// </summary>
        List<RadMenuItem> menuItems = new List<RadMenuItem>();

        /// <summary>
        /// Built in the constructor after InitializeComponent; CommandBinding_CanExecute checks it
        /// for null because a binding can be queried before it is assigned.
        /// </summary>
        private TestExplorerController _controller;
        /// <summary>
        /// Stays IntPtr.Zero until WindowHandle finds the HwndSource hosting the tree, then keeps
        /// that handle.
        /// </summary>
        private IntPtr _windowHandle = IntPtr.Zero;
        /// <summary>
        /// Initializes a new instance of the <see cref="TestExplorer2"/> class.
        /// </summary>
        public TestExplorer2()
        {
            // Static drag-and-drop manager setting, assigned before the XAML content is built.
            RadDragAndDropManager.EnableNativeDrag = true;

            InitializeComponent();

            // The controller receives this view; every handler below that calls _controller
            // depends on this assignment.
            _controller = new TestExplorerController(this);

            // Each resize queues AdjustLastColumnWidth rather than running it inside the size
            // change.
            RadTreeListView.SizeChanged += new SizeChangedEventHandler(OnRadTreeListViewSizeChanged);
            // Turns off the grid's own dragging of rows.
            RadTreeListView.DragElementAction = Telerik.Windows.Controls.GridView.Selection.DragAction.None;

            //// refresh the element explorer to get the elements
            Orchestrator.Current.ElementsExplorer.RefreshElements(false);
        }
        /// <summary>
        /// Exposes the controller only through its interface; the view keeps the concrete type for
        /// InProgress, CurrentTest and similar members.
        /// </summary>
        public ITestExplorerController Controller
        {
            get
            {
                return _controller;
            }
        }
        public RadTreeListView RadTreeListView
        {
            get
            {
                return testExplorerTreeListView;
            }
        }
        public Border ResultsPanel
        {
            get { return testExplorerResultsPanel;}
        }
        /// <summary>
        /// Lazy lookup: while the cached handle is zero it asks PresentationSource for the tree's
        /// HwndSource; before the control is in a window this yields zero and the lookup is tried
        /// again on the next read.
        /// </summary>
        IntPtr WindowHandle
        {
            get
            {
                if (_windowHandle == IntPtr.Zero)
                {
                    HwndSource src = PresentationSource.FromVisual(RadTreeListView) as HwndSource;
                    if (src != null)
                    {
                        _windowHandle = src.Handle;
                    }
                }
                return _windowHandle;
            }
        }
        /// <summary>
        /// Controls whether we have the results column visable in the tree list view.
        /// </summary>
        public bool ResultsVisible
        {
            set
            {
                // The setter may be called from any thread; off the column's dispatcher thread it
                // re-runs itself synchronously through Dispatcher.Invoke and returns, so the
                // changes below run only on the UI thread.
                if (ResultsColumn.Dispatcher.Thread != Thread.CurrentThread)
                {
                    ResultsColumn.Dispatcher.Invoke((Action)delegate { ResultsVisible = value; });
                    return;
                }
                // The column and the results panel are shown or hidden together, and the hierarchy
                // index is recomputed because the count of visible optional columns changed.
                ResultsColumn.IsVisible = value;
                ResultsPanel.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                UpdateHierarchyColumnIndex();
            }
        }
        
        /// <summary>
        /// Derives the tree's hierarchy column index from the two optional columns: both visible
        /// gives 6, exactly one gives 5, neither gives 4, so each visible one adds one to the base
        /// of 4.
        /// </summary>
        public void UpdateHierarchyColumnIndex()
        {
            if (ResultsColumn.IsVisible && AssociateVerificationColumn.IsVisible)
            {
                RadTreeListView.HierarchyColumnIndex = 6;
            }
            else if ((ResultsColumn.IsVisible && !AssociateVerificationColumn.IsVisible) || (!ResultsColumn.IsVisible && AssociateVerificationColumn.IsVisible))
            {
                RadTreeListView.HierarchyColumnIndex = 5;
            }
            else
            {
                RadTreeListView.HierarchyColumnIndex = 4;
            }
        }

        /// <summary>
        /// Called every time the Radtreelistview gets resized
        /// ( we will adjust the width of the last column )
        /// </summary>
        private void OnRadTreeListViewSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Queued at Loaded priority so the width change runs after layout has produced the new
            // sizes.
            this.Dispatcher.BeginInvoke(new Action(AdjustLastColumnWidth), DispatcherPriority.Loaded);
        }

        /// <summary>
        /// Removes the horisontal scroll bar by decreasing the width of the last column by 1px
        /// Telerik's solution from support: http://www.telerik.com/community/forums/wpf/treelistview/remove-horizontal-scrollbar.aspx
        /// </summary>
        private void AdjustLastColumnWidth()
        {
            if (RadTreeListView == null)
                return;

            // Takes the last GridViewColumn in Columns whatever its visibility; no columns means
            // nothing to adjust.
            GridViewColumn column = RadTreeListView
                                        .Columns
                                        .OfType<GridViewColumn>()
                                        .LastOrDefault();

            if (column == null)
                return;

            // Sets the width to ActualWidth minus one pixel and then back to the saved
            // GridViewLength; for example a column at Auto that is 200px wide becomes 199px and
            // then Auto again, which makes the grid measure it afresh.
            GridViewLength lengthOld = column.Width;
            column.Width = column.ActualWidth - 1;
            column.Width = lengthOld;
        }

        /// <summary>
        /// The image of a step's element, shown over the steps while the mouse is on the step.
        /// </summary>
        public Image ElementImagePreview
        {
            get { return _elementImagePreview; }
        }

        /// <summary>
        /// Clearing Source as well as collapsing means the preview keeps no image once hidden.
        /// </summary>
        public void HideImagePreview()
        {
            _elementImagePreview.Visibility = Visibility.Collapsed;
            _elementImagePreview.Source = null;
        }

        /// <summary>
        /// A running guided tour moves on once the test explorer shows the steps its step asked for.
        /// </summary>
        public void UpdadateGuidanceCurrentFlow()
        {
            // Only moves the guidance on while a flow is active; with no flow the call does
            // nothing.
            if (Telerik.TestStudio.BaseUI.UI.GuidanceHelper.Current.HasActiveFlow)
            {
                Telerik.TestStudio.BaseUI.UI.GuidanceHelper.Current.NextStep();
            }
        }

        public void ShowHowToPanel()
        {
            // Calls GoToState with no thread check, unlike HideHowToPanel, so callers must already
            // be on the control's thread.
            VisualStateManager.GoToState(this, SHOW_HOWTO_PANEL_STATE, true);
        }

        public void HideHowToPanel()
        {
            // On the control's thread the state changes at once; from any other thread
            // Dispatcher.Invoke runs the same change synchronously.
            if (this.CheckAccess())
            {
                VisualStateManager.GoToState(this, HIDE_HOWTO_PANEL_STATE, true);
            }
            else
            {
                this.Dispatcher.Invoke(() =>
                {
                    VisualStateManager.GoToState(this, HIDE_HOWTO_PANEL_STATE, true);
                });
            }
        }

        /// <summary>
        /// Does nothing when called.
        /// </summary>
        public void UpdateVisual()
        {
        }

        /// <summary>
        /// Acts only when the clicked element's DataContext is a StepViewModel whose automation
        /// step holds a VerificationDescriptor; any other data is ignored.
        /// </summary>
        private void ChangeVerification(object sender, MouseButtonEventArgs e)
        {
            StepViewModel stepViewModel;
            if ((sender as FrameworkElement).DataContext is StepViewModel && (stepViewModel = (sender as FrameworkElement).DataContext as StepViewModel).AutomationStep != null && stepViewModel.AutomationStep.AutoStep is VerificationDescriptor)
            {
                _controller.ExecuteCommand(TestExplorerCommands.AssociateVerificationWithLogicalDescriptor, stepViewModel);
            }
        }


        /// <summary>
        /// Sets IsExpanded to false on every top-level item except the one bound to the given
        /// toggle, so at most one custom editor stays open.
        /// </summary>
        private void CollapseOtherCustomEditors(RadToggleButton toggle)
        {
            foreach (StepViewModel item in RadTreeListView.Items)
            {
                if (toggle.DataContext != item)
                    item.IsExpanded = false;
            }
        }

        /// <summary>
        /// A context menu item with no DataContext, or an item with no generated row, ends the
        /// method before anything is edited.
        /// </summary>
        private void EditDescription(object sender, RadRoutedEventArgs e)
        {
            RadMenuItem context = sender as RadMenuItem;
            if (context.DataContext == null)
            {
                return;
            }
            GridViewRow row = RadTreeListView.ItemContainerGenerator.ContainerFromItem(context.DataContext) as GridViewRow;
            if (row == null)
                return;

            StepViewModel stepVM = context.DataContext as StepViewModel;
            // For a step with no custom description yet, except a manual action step, the current
            // description is copied in as the custom one so editing starts from the shown text.
            if (stepVM != null && stepVM.CustomDescription == null && !(stepVM.AutomationStep.AutoStep is ManualStepActionDescriptor))
            {
                stepVM.SetCustomDescription(stepVM.Description, false);
            }
            // Focus goes to the row's last cell before BeginEdit, so that cell is the one that
            // takes the edit.
            row.Cells.Last().Focus();
            row.BeginEdit();

        }
        /// <summary>
        /// Clears the custom description by setting it to null, with the same false flag that
        /// EditDescription passes.
        /// </summary>
        private void RemoveDescription(object sender, RadRoutedEventArgs e)
        {
            RadMenuItem context = sender as RadMenuItem;
            StepViewModel stepViewModel = context.DataContext as StepViewModel;
            if (stepViewModel != null)
            {
                stepViewModel.SetCustomDescription(null, false);
			}
        }

        /// <summary>
        /// Returns false if the flatListViewModel contains an empty step, otherwise
        /// true when at least one step does not contain a manual action.
        /// </summary>
        private bool ShouldEnableMenuItem(FlatListViewModel flatListViewModel)
        {
            // Any empty step ends the loop with false; otherwise the result is true when one step
            // is not a manual action. For example [manual, coded] gives true, [manual, manual]
            // gives false, and an empty list gives false.
            bool result = false;
            foreach (StepViewModel step in flatListViewModel)
            {
                if (step.IsEmptyStep)
                {
                    return false;
                }
                if (!(step.AutomationStep.AutoStep is ManualStepActionDescriptor))
                {
                    result = true;
                }
            }

            return result;
        }
        /// <summary>
        /// Until _controller exists, e.CanExecute keeps its default of false.
        /// </summary>
        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (_controller != null)
            {
                e.CanExecute = _controller.CanExecute(e.Command, e.Parameter);
            }
        }

        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // No null check here, so this relies on _controller having been set in the
            // constructor.
            _controller.ExecuteCommand(e.Command, e.Parameter);
        }

        private void dataDropDown_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Every selection change in the data drop-down is passed on with a null parameter.
            _controller.ExecuteCommand(TestExplorerCommands.DataDropDownIndexChanged, null);
        }

        private void testExplorerTreeListView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete sets InProgress to true and clears it on each way out of this branch,
            // including the end of the handler.
            if (e.Key == Key.Delete)
            {
                _controller.InProgress = true;
                // While a row is in edit mode Delete is left to the editor, so it removes text
                // instead of steps.
                if (RadTreeListView.SelectedItems == null || RadTreeListView.RowInEditMode is GridViewRow)
                {
                    _controller.InProgress = false;
                    return;
                }

                Type focusedElementType = e.KeyboardDevice.FocusedElement.GetType();

                // delete acts also on text
                if (!RadTreeListView.IsFocused && focusedElementType != typeof(GridViewCell))
                {
                    // With focus outside the tree and its cells, Delete is swallowed except in a
                    // TextBox, where it still deletes characters.
                    if (focusedElementType != typeof(TextBox))
                    {
                        e.Handled = true;
                    }
                    _controller.InProgress = false;
                    return;
                }

                // All selected rows are removed as one FlatListViewModel, only if the controller
                // allows it.
                FlatListViewModel selectedSteps = new FlatListViewModel(RadTreeListView.SelectedItems);

                if (_controller.CanExecute(TestExplorerCommands.RemoveSteps, selectedSteps))
                {
                    _controller.ExecuteCommand(TestExplorerCommands.RemoveSteps, selectedSteps);

                    // scroll to the first item selected
                    if (RadTreeListView.SelectedItem != null)
                    {
                        // Brings the item that is selected after the removal into view.
                        RadTreeListView.ScrollIntoView(RadTreeListView.SelectedItem);
                    }
                }
                // Focus returns to the tree so later keys still reach this handler.
                testExplorerTreeListView.Focus();
                e.Handled = true;
            }
            else if (e.Key == Key.Return && RadTreeListView.CurrentCell != null && RadTreeListView.CurrentCell.IsInEditMode)
            {
                // Marking Enter handled keeps the grid from acting on the key itself; the cell's
                // edit is committed instead.
                e.Handled = true;
                RadTreeListView.CurrentCell.CommitEdit();
            }
            else if (e.Key == Key.Escape && RadTreeListView.CurrentCell != null && RadTreeListView.CurrentCell.IsInEditMode)
            {
                // Escape during an edit cancels it; the next branch handles Escape only outside
                // edit mode.
                RadTreeListView.CancelEdit();
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                // Escape outside an edit clears the logical context and, when the active test view
                // has a controller, the items held by a cut.
                _controller.ExecuteCommand(TestExplorerCommands.SetLogicalContext, null);
				var testViewController = Orchestrator.Current.ActiveTest.TestView.Controller;
				if (testViewController != null)
				{
					testViewController.ClearCutItems();
				}
            }
            else if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                // a row in edit mode handles its own shortcuts
                if (RadTreeListView.RowInEditMode is GridViewRow)
                    return;

                // Ctrl shortcuts (only Ctrl, so Ctrl+Shift does not reach here) run only when the
                // tree itself or one of its cells has focus; otherwise the key passes through
                // unhandled.
                Type focusedElementType = e.KeyboardDevice.FocusedElement.GetType();
                if (!RadTreeListView.IsFocused && focusedElementType != typeof(GridViewCell))
                    return;

                if (e.Key == Key.C && _controller.CanExecute(TestExplorerCommands.Copy, null))
                {
                    // Each shortcut is handled only when CanExecute allows it, so an unavailable
                    // command leaves the key unhandled for others.
                    _controller.ExecuteCommand(TestExplorerCommands.Copy, null);
                    e.Handled = true;
                }
                else if (e.Key == Key.X && _controller.CanExecute(TestExplorerCommands.Cut, null))
                {
                    _controller.ExecuteCommand(TestExplorerCommands.Cut, null);
                    e.Handled = true;
                }
                else if (e.Key == Key.V && _controller.CanExecute(TestExplorerCommands.Paste, null))
                {
                    _controller.ExecuteCommand(TestExplorerCommands.Paste, null);
                    e.Handled = true;
                }
                else if (e.Key == Key.Z && _controller.CanExecute(TestExplorerCommands.Undo, null))
                {
                    //Do it in case InProgress was not set to false
                    _controller.InProgress = false;
                    _controller.ExecuteCommand(TestExplorerCommands.Undo, null);
                    e.Handled = true;
                }
                else if (e.Key == Key.Y && _controller.CanExecute(TestExplorerCommands.Redo, null))
                {
                    _controller.ExecuteCommand(TestExplorerCommands.Redo, null);
                    e.Handled = true;
                }
                else if (e.Key == Key.E && _controller.CanExecute(TestExplorerCommands.EditCustomDescription, null))
                {
                    _controller.ExecuteCommand(TestExplorerCommands.EditCustomDescription, null);
                    e.Handled = true;
                }
                else if (e.Key == Key.R && _controller.CanExecute(TestExplorerCommands.RemoveCustomDescription, null))
                {
                    _controller.ExecuteCommand(TestExplorerCommands.RemoveCustomDescription, null);
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Down)
            {
                // Down is always marked handled, even with nothing selected, so the grid's own row
                // movement never runs.
                e.Handled = true;
                if (RadTreeListView.SelectedItems.Count == 0)
                {
                    return;
                }
                // Sorted by Order so the first and last entries are the top and bottom of the
                // selection.
                List<StepViewModel> selectedSteps = RadTreeListView.SelectedItems.Cast<StepViewModel>().OrderBy(s => s.Order).ToList();

                // Checking whether there's an item selected somewhere in the middle of the selection
                // e.g. in a list of 5 rows if we have rows #2,#3 and #5 selected than we're looking for #5
                // If we are, set the bottom item to that middle item so user may continue to navigate from there
                if (selectedSteps.Count > 1 && (RadTreeListView.Items.IndexOf(selectedSteps[selectedSteps.Count - 1]) - RadTreeListView.Items.IndexOf(selectedSteps[0]) > selectedSteps.Count - 1))
                {
                    // The gap test compares the index span with the count: rows at indices 1, 2
                    // and 4 span 3, which is more than 2, so there is a gap. Setting SelectedItem
                    // then leaves just that one item selected.
                    RadTreeListView.SelectedItem = RadTreeListView.SelectedItems.Last();
                }

                // The last entry of SelectedItems is the anchor the move starts from.
                StepViewModel stepVMToSelect = RadTreeListView.SelectedItems.Last() as StepViewModel;
                int nextIndex = RadTreeListView.Items.IndexOf(stepVMToSelect) + 1;
                // On the bottom row nothing moves, but the key stays handled.
                if (nextIndex == RadTreeListView.Items.Count)
                {
                    // no moving lower
                    return;
                }
                if (Keyboard.Modifiers == ModifierKeys.Shift)
                {
                    // Shift+Down shrinks a selection made upward and grows one made downward: with
                    // rows 5 then 4 selected, the anchor is 4 and row 5 is already selected, so 4
                    // is dropped and 5 alone remains.
                    if (RadTreeListView.SelectedItems.Contains(RadTreeListView.Items[nextIndex]))
                        RadTreeListView.SelectedItems.Remove(stepVMToSelect);
                    else
                        RadTreeListView.SelectedItems.Add(RadTreeListView.Items[nextIndex]);
                }
                else
                    RadTreeListView.SelectedItem = RadTreeListView.Items[nextIndex];
                // Scrolls to the newest selection entry, which is where the move ended.
                RadTreeListView.ScrollIntoView(RadTreeListView.SelectedItems.Last());
            }
            else if (e.Key == Key.Up)
            {
                // Up is always handled like Down, so the grid's own row movement never runs.
                e.Handled = true;
                if (RadTreeListView.SelectedItems.Count == 0)
                {
                    return;
                }
                // Same ordering and gap check as the Down branch.
                List<StepViewModel> selectedSteps = RadTreeListView.SelectedItems.Cast<StepViewModel>().OrderBy(s => s.Order).ToList();

                // Checking whether there's an item selected somewhere in the middle of the selection
                // e.g. in a list of 5 rows if we have rows #2,#3 and #5 selected than we're looking for #5
                // If we are, set the bottom item to that middle item so user may continue to navigate from there
                if (selectedSteps.Count > 1 && (RadTreeListView.Items.IndexOf(selectedSteps[selectedSteps.Count - 1]) - RadTreeListView.Items.IndexOf(selectedSteps[0]) > selectedSteps.Count - 1))
                {
                    RadTreeListView.SelectedItem = RadTreeListView.SelectedItems.Last();
                }

                StepViewModel stepVMToSelect = RadTreeListView.SelectedItems.Last()  as StepViewModel;
                // Here nextIndex is the anchor's own index, and the row above is nextIndex - 1.
                int nextIndex = RadTreeListView.Items.IndexOf(stepVMToSelect);
                // On the top row nothing moves, but the key stays handled.
                if (nextIndex == 0)
                {
                    // no moving higher
                    return;
                }
                if (Keyboard.Modifiers == ModifierKeys.Shift)
                {
                    // If the first selected item is not the first one, remove the last selected item if currently selected 
                    if (RadTreeListView.SelectedItems.Count > 1 && stepVMToSelect.Order > ((StepViewModel)RadTreeListView.SelectedItems[RadTreeListView.SelectedItems.Count - 2]).Order)
                    {
                        // Reached when the anchor's Order is above the previous entry's, meaning
                        // the selection grew downward; Items[nextIndex] is the anchor itself, so
                        // with rows 4 then 5 selected, 5 is dropped and 4 remains.
                        if(RadTreeListView.SelectedItems.Contains(RadTreeListView.Items[nextIndex]))
                            RadTreeListView.SelectedItems.Remove(RadTreeListView.Items[nextIndex]);
                        
                    }
                    // If the item above is selected, remove it from selection
                    else if(RadTreeListView.SelectedItems.Contains(RadTreeListView.Items[nextIndex - 1]))
                        RadTreeListView.SelectedItems.Remove(RadTreeListView.Items[nextIndex - 1]);
                    // If the item above is not selected, add it to selection
                    else
                        RadTreeListView.SelectedItems.Add(RadTreeListView.Items[nextIndex - 1]);
                }
                else
                    RadTreeListView.SelectedItem = RadTreeListView.Items[nextIndex - 1];

                // Scrolls to the newest selection entry after the move.
                RadTreeListView.ScrollIntoView(RadTreeListView.SelectedItems.Last());
            }
            // Only the Delete branch sets InProgress; this line also resets it after every other
            // branch that runs to the end.
            _controller.InProgress = false;
        }
        private void RadContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            RadContextMenu context = sender as RadContextMenu;

            // If the user right clicked on a grid row cell we want to show the TextBox context menu instead
            // Sadly the RadGridview absorbs the event and doesn't let it happen so we need to take care of it here
            System.Windows.Media.HitTestResult htr = VisualTreeHelper.HitTest(this, Mouse.GetPosition(this));
            // A right click whose hit lies inside a TextBox that has its own context menu opens
            // that menu and closes this one.
            if (htr != null && htr.VisualHit != null)
            {
                // If the user right clicked inside a textbox that has a context menu we want to open that menu
                TextBox tb = htr.VisualHit.GetVisualParent<TextBox>();
                if (tb != null && tb.ContextMenu != null)
                {
                    context.IsOpen = false;
                    tb.ContextMenu.IsOpen = true;
                    return;
                }
            }

            // The first opening caches the full item list before anything is removed.
            if (menuItems.Count == 0)
                foreach (RadMenuItem mi in context.Items)
                    menuItems.Add(mi);

            // Fewer than two items means the no-selection case trimmed the menu last time; for
            // example a menu of 10 items is cut to its last item, and the next opening restores
            // all 10 from the cache.
            if (context.Items.Count < 2)
            {
                context.Items.Clear();
                foreach (RadMenuItem mi in menuItems)
                    context.Items.Add(mi);
            }

            // Looks up the row that was right-clicked, if any.
            GridViewRow clickedRow = context.GetClickedElement<GridViewRow>();

            if (clickedRow != null && clickedRow.Item != null)
            {
                StepViewModel stepViewModel = clickedRow.Item as StepViewModel;
                // No menu is shown for the empty step.
                if (stepViewModel.IsEmptyStep)
                {
                    context.IsOpen = false;
                    return;
                }
                // Right-clicking an unselected row replaces the selection with that row; setting
                // null first clears the old selection. Right-clicking inside the selection keeps
                // it.
                if (!RadTreeListView.SelectedItems.Contains(stepViewModel))
                {
                    RadTreeListView.SelectedItem = null;
                    RadTreeListView.SelectedItem = stepViewModel;
                }
                
                // We need to make sure we're not removing empty steps from the selection
                for (int i = RadTreeListView.SelectedItems.Count - 1; i >= 0; i--)
                {
                    // The loop runs backwards so RemoveAt does not shift entries not yet visited;
                    // entries with no automation step are dropped.
                    if ((RadTreeListView.SelectedItems[i] as StepViewModel).AutomationStep == null)
                        RadTreeListView.SelectedItems.RemoveAt(i);
                }

                // Menu items bind to this FlatListViewModel of the selection, which TriState_Click
                // reads back from their DataContext.
                context.DataContext = new FlatListViewModel(RadTreeListView.SelectedItems);
            }
            else
            {
                if (RadTreeListView.SelectedItems.Count < 1)
                {
                    // A click outside any row with nothing selected removes every item except the
                    // last one, counting down from the second last.
                    for (int i = context.Items.Count - 2; i >= 0; i--)
                        context.Items.RemoveAt(i);
                }
                else
                {
                    context.DataContext = new FlatListViewModel(RadTreeListView.SelectedItems);
                }
            }
            // Break and Continue are enabled only when ShouldEnableMenuItem allows it, and Insert
            // is visible only for a manual test.
            if (_controller.CurrentTest != null && _controller.CurrentTest.IsManual)
            {
                bool result = ShouldEnableMenuItem(new FlatListViewModel(RadTreeListView.SelectedItems));
                BreakMenuItem.IsEnabled = result;
                ContinueMenuItem.IsEnabled = result;
                InsertMenuItem.Visibility = Visibility.Visible;
            }
            else
            {
                InsertMenuItem.Visibility = Visibility.Collapsed;
            }
        }

        private void TriState_Click(object sender, RadRoutedEventArgs e)
        {
            RadMenuItem menuItem = sender as RadMenuItem;
            FlatListViewModel flatListViewModel = menuItem.DataContext as FlatListViewModel;            

            if (flatListViewModel == null) 
                return;

            // The clicked item is chosen by its Name, so renaming the menu items in XAML breaks
            // this dispatch.
            if (menuItem.Name.Equals("EnabledMenuItem"))             
            {                
                // Toggle formula: (|x| + 1) % 2 turns 0 into 1, 1 into 0 and -1 into 0.
                flatListViewModel.Enabled = (Math.Abs(flatListViewModel.Enabled) + 1) % 2;
            }
            else if (menuItem.Name.Equals("BreakMenuItem"))
            {
                if (_controller.CurrentTest != null && _controller.CurrentTest.IsManual)
                {
                    // In a manual test, empty steps and manual action steps are removed from the
                    // list, going backwards so indices stay valid, before the value is set on it.
                    for (int i = flatListViewModel.Count - 1; i >= 0; i--)
                    {
                        if (flatListViewModel[i].IsEmptyStep)
                        {
                            flatListViewModel.RemoveAt(i);
                        }
                        else if (flatListViewModel[i].AutomationStep.AutoStep is ManualStepActionDescriptor)
                        {
                            flatListViewModel.RemoveAt(i);
                        }
                    }
                }
                // Same toggle formula as Enabled: 0 becomes 1, 1 or -1 becomes 0.
                flatListViewModel.BreakOnExecution = (Math.Abs(flatListViewModel.BreakOnExecution) + 1) % 2;
            }
            else if (menuItem.Name.Equals("ContinueMenuItem"))
            {
                if (_controller.CurrentTest != null && _controller.CurrentTest.IsManual)
                {
                    // Unlike the Break case, only manual action steps are removed here; empty
                    // steps stay in the list.
                    for (int i = flatListViewModel.Count - 1; i >= 0; i--)
                    {
                        if (flatListViewModel[i].AutomationStep.AutoStep is ManualStepActionDescriptor)
                        {
                            flatListViewModel.RemoveAt(i);
                        }
                    }
                }
                // Same toggle formula: 0 becomes 1, 1 or -1 becomes 0.
                flatListViewModel.ContinueOnFailure = (Math.Abs(flatListViewModel.ContinueOnFailure) + 1) % 2;
            }
        }

        private void testExplorerTreeListView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)e.OriginalSource;

            if (fe == null)
            {
                return;
            }

            // Clicks outside any row are left to the tree.
            GridViewRow row = fe.GetVisualParent<GridViewRow>();
            if (row == null)
            {
                return;
            }
            // user might actually interact with something other than just selection
            System.Type type = fe.GetType();

            // A click on a text box, combo box, date picker or check box, or anything inside one,
            // makes its row the only selected row before the control handles the click.
            if (type.Equals(typeof(TextBox)) ||
               fe.GetVisualParent<TextBox>() != null ||
               type.Equals(typeof(RadComboBox)) ||
               fe.GetVisualParent<RadComboBox>() != null ||
               type.Equals(typeof(RadDatePicker)) ||
               fe.GetVisualParent<RadDatePicker>() != null ||
               type.Equals(typeof(CheckBox)) ||
               fe.GetVisualParent<CheckBox>() != null)
            {
                RadTreeListView.SelectedItems.Clear();
                RadTreeListView.SelectedItems.Add(row.Item);

            }
            // the treelistview went through adding a fix where we wouldn't toggle the expander image, so fixing it here.
            // Basically if we are clicking the expander it will have a target of a border with a name of PART_IndicatorPresenter
            else if ((e.OriginalSource is Border && ((Border)fe).Name == "PART_IndicatorPresenter") ||
                     fe.GetParents().Where(c => c is Border && ((Border)c).Name == "PART_IndicatorPresenter").Any())
            {
                // A click on the expander border, or inside it, makes the row's item current
                // without changing the selection.
                RadTreeListView.CurrentItem = row.DataContext;
            }
        }

        private void UserControl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // When the Win32 focus window is not the one hosting the tree, the click only moves
            // keyboard focus to the tree and ends here.
            if (WindowHandle != ArtOfTest.Common.Win32.NativeMethods.User32.GetFocus())
            {
                RadTreeListView.Focus();
                return;
            }

            // the user right clicked on the grey area under the TLV, the focus might lie in the properties panel
			if (e.ChangedButton == MouseButton.Right)
			{
				// The target type is compared by name, since the type is not referenced in this
				// file.
				System.Type type = e.MouseDevice.Target.GetType();

				// the user right clicked on a textbox, the right click operation will open its context menu
				// we may not want to interfere
				if (type.Name == "TextBoxView")
				{
					// Marking the event handled stops further routing of this mouse down.
					e.Handled = true;
					return;
				}

				// Any other right click moves focus to the tree, so menu commands act on the tree.
				RadTreeListView.Focus();
			}
        }

        private void Results_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a double click on a result image starts DebugStepFailure, with the image's
            // DataContext as its parameter.
            if (e.ClickCount == 2)
            {
                _controller.ExecuteCommand(TestExplorerCommands.DebugStepFailure, (sender as System.Windows.Controls.Image).DataContext);
            }
        }

        private void blip_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Expects the blip to be a Border inside a Canvas inside a DockPanel whose DataContext
            // is a StepViewModel.
            Border border = sender as Border;
            Canvas canvas = border.Parent as Canvas;
            DockPanel dp = canvas.Parent as DockPanel;
           

            StepViewModel sm = dp.DataContext as StepViewModel;

            // The change-verification item stays visible only for a PrimaryBranch step whose
            // LogicalDescriptor allows user-editable verification; the cast runs only after the
            // PrimaryBranch test passes.
            if (sm.StepViewModelType != StepViewModelType.PrimaryBranch || !(sm.AutomationStep.AutoStep as LogicalDescriptor).UserEditableVerification)
            {
                RadMenuItem btnChangeVerification = dp.FindName("btnChangeVerification") as RadMenuItem;
                btnChangeVerification.Visibility = Visibility.Collapsed;
            }

            // The remove-description item is hidden while the step has no custom description.
            if (sm.CustomDescription == null)
            {
                RadMenuItem btnRemove = dp.FindName("btnRemoveDescription") as RadMenuItem;
                btnRemove.Visibility = Visibility.Collapsed;
            }

            // Position of the blip's top-left corner relative to the dock panel.
            Point blipPosition = border.TransformToAncestor(dp).Transform(new Point(0, 0));
            TextBlock tb = dp.FindName("descriptionText") as TextBlock;

            // Overflow past the description's MaxWidth: X of 180, width of 60 and MaxWidth of 200
            // give 40, so the blip moves 40 units left; zero or less leaves it in place.
            double currentPosition = blipPosition.X+ border.RenderSize.Width - tb.MaxWidth;
            if (currentPosition > 0)
            {
                Canvas.SetLeft(border, Canvas.GetLeft(border) - currentPosition);
            }
        }
        private void btnChangeVerification_Click(object sender, RadRoutedEventArgs e)
        {
            RadMenuItem item = sender as RadMenuItem;
            // Sets the logical context to this item's step, while Escape passes null to clear it.
            _controller.ExecuteCommand(TestExplorerCommands.SetLogicalContext, item.DataContext);
        }
        private void btnDeleteItem_Click(object sender, RoutedEventArgs e)
        {
            RadButton item = sender as RadButton;
            // Passes an object array of the item and false, not the FlatListViewModel that the
            // Delete key passes.
            _controller.ExecuteCommand(TestExplorerCommands.RemoveSteps, new object[]{item.DataContext, false});
        }

        private void btnExpandItem_Click(object sender, RoutedEventArgs e)
        {
            // We're making sure the user can only have one Custom Editor expanded at all times
            RadToggleButton toggleBtn = (sender as RadToggleButton);

            // Only checking the toggle collapses the other editors; unchecking leaves them as they
            // are.
            if (toggleBtn.IsChecked == true)
            {
                CollapseOtherCustomEditors(toggleBtn);
            }

            _controller.ExecuteCommand(TestExplorerCommands.LoadCustomEditor, (sender as RadToggleButton).DataContext);
        }

        private void StackPanel_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // we need & can only handle double clicks here.
            if (e.ClickCount == 2)
            {
                // Avoiding directly executing the event when double clicking on the 
                // plus/minus button or the delete buttons
                Type senderType = e.MouseDevice.Target.GetType();
                // A double click acts only when it lands on a StackPanel, TextBlock, DockPanel or
                // Grid, so double clicks on buttons inside the row are left to those buttons.
                if (senderType != typeof(StackPanel)
                    && senderType != typeof(TextBlock)
                    && senderType != typeof(DockPanel)
                    && senderType != typeof(Grid))
                    return;

                var expander = sender as Panel;
                if (expander == null)
                    return;

                // The first toggle button in the panel, if any, is the expander kept in step with
                // the custom editor.
                var toggle = expander.ChildrenOfType<RadToggleButton>().FirstOrDefault();

                // Acts on the tree's selected item, not on the panel's DataContext.
                StepViewModel sm = RadTreeListView.SelectedItem as StepViewModel;
                if (sm == null || sm.AutomationStep == null)
                    return;

                if (sm.AutomationStep.AutoStep is ManualStepActionDescriptor)
                {
                    // A manual action step opens its row for editing.
                    RadTreeListView.BeginEdit();
                    return;
                }

                if (sm.AutomationStep.AutoStep is ExecuteTestActionDescriptor)
                {
                    ExecuteTestActionDescriptor ExecuteTestStepDescriptor = (ExecuteTestActionDescriptor)sm.AutomationStep.AutoStep;
                    ArtOfTest.WebAii.Design.ProjectModel.Test subTest = null;
                    //Loop thru all tests and find the test that this step executes
                    foreach (ArtOfTest.WebAii.Design.ProjectModel.Test existingTest in Orchestrator.Current.Project.LoadedTests.OfType<ArtOfTest.WebAii.Design.ProjectModel.Test>())
                    {
                        // Searches the loaded tests for the one whose UniqueId matches the step's
                        // target; when none matches, nothing happens.
                        if (existingTest.UniqueId == ExecuteTestStepDescriptor.TestUniqueId)
                        {
                            subTest = existingTest;
                            break;
                        }
                    }
                    if (subTest != null)
                    {
                        Orchestrator.Current.UIProject.UIInteraction.SetTestContext(subTest);
                    }
                    return;
                }
                else if (!sm.IsEmptyStep && sm.AutomationStep.AutoStep is CodedStepDescriptor)
                {
                    // Coded steps open their code; empty steps never reach this command.
                    _controller.ExecuteCommand(TestExplorerCommands.ViewStepCode, new FlatListViewModel(sm));
                    e.Handled = true;
                    return;
                }
                else if (sm.CanLoadCustomEditor)
                {
                    if (toggle != null)
                    {
                        // Flips the toggle so its state matches the editor being loaded, and
                        // collapses the others when it ends up checked.
                        toggle.IsChecked = !toggle.IsChecked;

                        if (toggle.IsChecked == true)
                        {
                            CollapseOtherCustomEditors(toggle);
                        }
                    }
                    
                    _controller.ExecuteCommand(TestExplorerCommands.LoadCustomEditor, sm);
                    e.Handled = true;
                    return;
                }

            }
            else if (e.ClickCount == 1)
            {
                // No single-click handling while a row is being edited.
                if (RadTreeListView.RowInEditMode is GridViewRow)
                    return;
                // Queued so it runs after the click's own processing; it moves the current cell to
                // the first column of the last item in ItemsSource, whichever row was clicked.
                RadTreeListView.Dispatcher.BeginInvoke(new Action(delegate
                {
                    // An empty ItemsSource leaves the current cell unchanged.
                    if (((IList)RadTreeListView.ItemsSource).Count > 0)
                    {
                        object newStep = ((IList)RadTreeListView.ItemsSource)[((IList)RadTreeListView.ItemsSource).Count - 1];

                        // explicitly set the focused cell using the datasource items
                        RadTreeListView.CurrentCellInfo = new GridViewCellInfo(newStep, RadTreeListView.Columns[0]);
                    }
                }));
            }



        }

        /// <summary>
        /// Commits the edited text: adds a manual step for the empty step or updates the step's description.
        /// </summary>
        /// <param name="sender">The tree list view which sender this event.</param>
        /// <param name="e">The event arguments that contain the edited control.</param>
        private void testExplorerTreeListView_CellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
        {
            // Cancelled edits change nothing.
            if (e.EditAction != GridViewEditAction.Commit)
                return;

            // Without a TextBox in the cell there is no text to commit.
            TextBox tb = e.Cell.ChildrenOfType<TextBox>().FirstOrDefault();
            if (tb == null)
                return;
            
            // Committed text on the empty step becomes a new manual step, and blank text there is
            // ignored; on any other step it replaces the template description.
            if ((tb.DataContext as StepViewModel).IsEmptyStep)
            {
                if (string.IsNullOrEmpty(tb.Text))
                    return;
                Orchestrator.Current.AddManualStep(tb.Text);
                // Set after the step is added, so the controller skips selecting it.
                _controller.IgnoreSelectionOfTheStepAfterCreation = true;
                
            }
            else
            {
                (tb.DataContext as StepViewModel).TemplateDescription = tb.Text;
            }
        }

        private void _closeButton_Click(object sender, RoutedEventArgs e)
        {
            // The close button hides the panel with the same visual state that HideHowToPanel
            // uses.
            VisualStateManager.GoToState(this, HIDE_HOWTO_PANEL_STATE, true);
        }

        private void _learnMoreButton_Click(object sender, RoutedEventArgs e)
        {
            // Starts the documentation page with the default handler; any exception is shown in an
            // error dialog with its message instead of being thrown.
            try
            {
                System.Diagnostics.Process.Start("http://www.telerik.com/automated-testing-tools/support/documentation/user-guide/recording-tests.aspx");
            }
            catch (Exception ex)
            {
                MessageBoxes.ShowErrorDialog("Unable to launch a browser to load the documentation! Error: " + ex.Message);
            }
        }

        private void descriptionText_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A key press on the description text starts editing unless some row is already in
            // edit mode.
            if(RadTreeListView.RowInEditMode is GridViewRow == false)
            RadTreeListView.BeginEdit();
        }

        private void descriptionText_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Selects the last item in Items, then begins editing the clicked text block's own row
            // unless a row is already in edit mode.
            RadTreeListView.SelectedItem = RadTreeListView.Items[RadTreeListView.Items.Count - 1];
            if (RadTreeListView.RowInEditMode is GridViewRow == false)
            {
                TextBlock description = sender as TextBlock;
                description.ParentOfType<GridViewRow>().BeginEdit();
            }
        }

		private void testExplorerTreeListView_PreparingCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
		{
            if (e.Row != null && e.Row.DataContext is StepViewModel)
            {
                // Edits started without editing arguments are allowed through unchanged.
                if (e.EditingEventArgs == null)
                    return;

                // Only the empty step and manual action steps keep their cell in edit mode; for
                // any other step, such as a coded step, the cell's IsInEditMode is set back to
                // false.
                if ((e.Row.DataContext as StepViewModel).IsEmptyStep)
                {
                    return;
                }
                if ((e.Row.DataContext as StepViewModel).AutomationStep.AutoStep is ManualStepActionDescriptor)
                {
                    return;
                }

                GridViewCell gridViewCell = e.EditingElement.ParentOfType<GridViewCell>();
                if (gridViewCell != null)
                {
                    gridViewCell.IsInEditMode = false;
                }
            }
		}


        /// <summary>
        /// On load the tree is put into insert mode through BeginInsert.
        /// </summary>
        private void testExplorerTreeListView_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as RadTreeListView).BeginInsert();
        }

        private void testExplorerTreeListView_GotFocus(object sender, RoutedEventArgs e)
        {
            // Only focus that lands on a GridViewCell is handled.
            GridViewCell cell = e.OriginalSource as GridViewCell;
            if (cell == null)
                return;

            GridViewRow row = cell.ParentOfType<GridViewRow>();

            if (row == null)
                return;

            StepViewModel stepVM = row.DataContext as StepViewModel;

            // Raises the step-selected event only for the selected row's step and only if it has
            // an automation step, so focus on other rows or the empty step raises nothing.
            if (stepVM != null && stepVM.AutomationStep != null && stepVM == RadTreeListView.SelectedItem)
            {
                Orchestrator.Current.OnAutomationStepSelected(new AutomationStepSelectedEventArgs(stepVM));
            }
        }

        /// <summary>
        /// Handles the Paste command in TLV, its purpose is to prevent pasting into the TreeListView cells when the clipboard doesn't contain valid data
        /// </summary>
        /// <param name="sender">The tree list view which sender this event.</param>
        /// <param name="e">The event arguments that contain the edited control.</param>
        private void testExplorerTreeListView_Pasting(object sender, GridViewClipboardEventArgs e)
        {
            // Cancel the Paste action unless the clipboard holds copied steps
            e.Cancel = !ClipboardWrapper.ContainsData("Telerik.TestStudio.TestExplorer.CopiedSteps");
        }
    }
}
