/*
 * Code-behind for a project tree list and its filter bar that sends routed commands, keyboard
 * shortcuts and mouse gestures to a ProjectExplorerController taken from the control's own
 * resources. The constructor registers named guidance actions with GuidanceHelper and a set of
 * pane tour steps. Several of those actions store a test name, wait for the project's
 * LightTestsLoaded event, find that test's row, scroll to it and ask the main window (cast to
 * IGuidanceDraw) to draw a rectangle over it. A horizontal scroll offset is saved before selected
 * cells change and restored after selection changes or on focus, so the tree keeps its sideways
 * position.
 */
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design.UI.Filtering;
using ArtOfTest.WebAii.Design.UI.Filtering.Tests;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.TestingFramework;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.TreeListView;
using Telerik.Windows.DragDrop;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for ProjectExplorerView.xaml
    /// </summary>
    public partial class ProjectExplorerView : UserControl, IUIPanelView
    {
        /// <summary>
        /// Created lazily by the Controller property; every handler goes through that property
        /// rather than this field.
        /// </summary>
        ProjectExplorerController _controller;
        /// <summary>
        /// Written by SelectedCellsChanging and read back by SelectionChanged and the GotFocus
        /// handler.
        /// </summary>
        double horizontalOffset;
        /// <summary>
        /// Set by GuidanceTestToOpen or OpenGuidanceFailedTest and read later by
        /// LightProject_LightTestsLoaded, including inside its delayed dispatcher callback. A step
        /// that sets it again before that callback runs changes which row is searched.
        /// </summary>
        string guidanceTestName;

        /// <summary>
        /// Raised by GuidanceReOpenfailedTest just before it scrolls, so a host can bring the pane
        /// into view; the null-conditional call makes having no subscriber harmless.
        /// </summary>
        public event Action ShowPane;

        public ProjectExplorerView()
        {
            InitializeComponent();
            // Replaces the grid's default keyboard command handling with a provider bound to this
            // same list.
            _testsListView.KeyboardCommandProvider = new CustomKeyboardCommandProvider(_testsListView);
            // Items are typed as ProjectViewItemModelBase, the type
            // TestsListView_RowIsExpandedChanged casts each row's DataContext to.
            _testsListView.Items.ItemType = typeof(ProjectViewItemModelBase);
            _testFilterView.Collapse += TestFilterView_Collapse;
            // Each tuple pairs a guidance step name with the method that runs it. The fourth step
            // uses a shared constant instead of a literal string.
            var steps = new System.Collections.Generic.List<Tuple<string, Action>>();
            steps.Add(new Tuple<string, Action>("Open Test", GuidanceTestToOpen));
            steps.Add(new Tuple<string, Action>("Open failed Test", OpenGuidanceCreatedTest));
            steps.Add(new Tuple<string, Action>("Open Failing Test", OpenGuidanceFailedTest));
            steps.Add(new Tuple<string, Action>(GuidanceConstants.OpenFailingTestAgain, GuidanceReOpenfailedTest));
            GuidanceHelper.Current.UpdateAllFlowsSteps(steps);
            // Must follow InitializeComponent, because it reads named elements such as
            // _testFilterView and projectPaneGuidance.
            RegisterPaneGuidanceSteps();
        }

        public ProjectExplorerController Controller
        {
            get
            {
                // On first access the controller is fetched from the "MainController" resource and
                // given a back-reference to this view. Later calls return the cached instance.
                if (_controller == null)
                {
                    _controller = this.Resources["MainController"] as ProjectExplorerController;
                    _controller.ControlView = this;
                }
                return _controller;
            }
        }

        private void OpenGuidanceCreatedTest()
        {
            // ChildrenOfType walks the visual tree, so only rows that currently exist there are
            // searched. The first row whose item is a web test wins.
            var treeRow = _testsListView.ChildrenOfType<TreeListViewRow>()?.FirstOrDefault(x => (x.Item as ProjectViewLightTestItemModel)?.TestType == TestType.Web);

            if (treeRow == null)
                return;

            // Converts the row's top-left corner into main-window coordinates, then draws a
            // rectangle with the row's own width and height.
            var location = treeRow.TransformToAncestor(Application.Current.MainWindow).Transform(new Point(0, 0));
            (Application.Current.MainWindow as IGuidanceDraw).Draw(new Rect(location.X, location.Y, treeRow.ActualWidth, treeRow.ActualHeight));
        }

        private void OpenGuidanceFailedTest()
        {
            // Only stores the name and subscribes; the highlight happens when LightTestsLoaded
            // fires. If any link in the Controller-to-LightProject chain is null, nothing
            // subscribes and the step does nothing.
            guidanceTestName = "Test #4 - Recover element find logic";
            if (Controller?.ProjectModel?.DataManager?.LightProject != null)
            {
                Controller.ProjectModel.DataManager.LightProject.LightTestsLoaded += LightProject_LightTestsLoaded;
            }
        }

        void LightProject_LightTestsLoaded()
        {
            // Unsubscribing first means each subscription made by a guidance step triggers this
            // handler only once.
            Controller.ProjectModel.DataManager.LightProject.LightTestsLoaded -= LightProject_LightTestsLoaded;

            // Looks only among the children of the first project item and matches by substring.
            // The row lookup below uses exact equality, so a name that merely contains
            // guidanceTestName passes here but can fail there.
            var reRecordSmartTestProjectItemModel = Controller.ProjectModel.ProjectItems.First().Children.FirstOrDefault(x => x.DisplayName.Contains(guidanceTestName));
            if (reRecordSmartTestProjectItemModel == null)
            {
                // A missing test advances the guidance flow, except while the RecoilTrigger flow
                // is current.
                if (GuidanceHelper.Current.CurrentFlow != GuidanceFlows.RecoilTrigger)
                    GuidanceHelper.Current.NextStep();
                return;
            }

            // Scrolling lets the row be created. The search then runs after a one-second delay on
            // a thread-pool task and is marshalled back through the Dispatcher, because rows are
            // UI objects.
            _testsListView.ScrollIntoView(reRecordSmartTestProjectItemModel);
            System.Threading.Tasks.Task.Run(async () =>
            {
                await System.Threading.Tasks.Task.Delay(1000);
                await Dispatcher.InvokeAsync(() =>
                 {
                     var runReRecordSmartTestRow = _testsListView.ChildrenOfType<TreeListViewRow>()?.FirstOrDefault(x => (x.Item as ProjectViewLightTestItemModel)?.DisplayName == guidanceTestName);
                     if (runReRecordSmartTestRow == null)
                     {
                         if (GuidanceHelper.Current.CurrentFlow != GuidanceFlows.RecoilTrigger)
                             GuidanceHelper.Current.NextStep();
                         return;
                     }
                     // Unlike OpenGuidanceCreatedTest, the highlight spans the whole list's width
                     // instead of the row's width.
                     var location = runReRecordSmartTestRow.TransformToAncestor(Application.Current.MainWindow).Transform(new Point(0, 0));
                     (Application.Current.MainWindow as IGuidanceDraw).Draw(new Rect(location.X, location.Y, _testsListView.ActualWidth, runReRecordSmartTestRow.ActualHeight));
                 });
            });
        }

        /// <summary>
        /// Command availability is decided by the controller; OnCanExecute does the same for
        /// another binding.
        /// </summary>
        private void ProjectCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            Controller.CanExecuteCommand(e.Command, e);
        }

        private void ProjectCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Controller.HandleCommand(e.Command, e);
        }

        void TestsListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only left-button double-clicks count, and those whose original source is a Path
            // shape are ignored.
            if (e.ChangedButton == MouseButton.Left && !(e.OriginalSource is System.Windows.Shapes.Path))
            {
                FrameworkElement element = e.OriginalSource as FrameworkElement;
                if (element != null && element.DataContext is ProjectViewLightTestItemModel)
                {
                    // Shows the wait cursor until the dispatcher is idle, covering the time the
                    // test takes to open.
                    CursorManager.DoWaitUntilIdle(this);
                    OpenTest(element.DataContext as ProjectViewLightTestItemModel);
                    // Opening a test by double-click moves any active guidance flow to its next
                    // step.
                    if (GuidanceHelper.Current.HasActiveFlow)
                        GuidanceHelper.Current.NextStep();
                }
                else if (element != null && element.DataContext is ProjectViewFolderItemModel)
                {
                    //toggle folder.
                    ProjectViewFolderItemModel folderModel = element.DataContext as ProjectViewFolderItemModel;
                    if (folderModel != null)
                    {
                        folderModel.IsExpanded = !folderModel.IsExpanded;
                    }
                }
                else if (element != null && element.DataContext is ProjectViewLightCodeFileItemModel)
                    Controller.OpenCodeFile(element.DataContext as ProjectViewLightCodeFileItemModel);
                // Marked handled for every qualifying double-click, even when the DataContext
                // matched none of the three model types.
                e.Handled = true;
            }
        }

        private void GuidanceTestToOpen()
        {
            // Same pattern as OpenGuidanceFailedTest, with a different target test name.
            guidanceTestName = "Test #1 - Attempt login with valid credentials, verify successful";
            if (Controller?.ProjectModel?.DataManager?.LightProject != null)
            {
                Controller.ProjectModel.DataManager.LightProject.LightTestsLoaded += LightProject_LightTestsLoaded;
            }
        }

        private void GuidanceReOpenfailedTest()
        {
            // The +1 turns the child's position under the first project item into the index passed
            // to ScrollIndexIntoViewAsync. For example, the third child (IndexOf 2) is scrolled to
            // index 3.
            var reRecordSmartTestIndex = 0;
            // Runs without waiting for LightTestsLoaded, so it expects items to be loaded already.
            // First() throws InvalidOperationException when ProjectItems is empty. A missing test
            // advances the flow without the RecoilTrigger check used elsewhere.
            var reRecordSmartTestProjectItemModel = Controller.ProjectModel.ProjectItems.First().Children.FirstOrDefault(x => x.DisplayName.Contains("Recover element find logic"));
            if (reRecordSmartTestProjectItemModel == null)
            {
                GuidanceHelper.Current.NextStep();
                return;
            }
            reRecordSmartTestIndex = Controller.ProjectModel.ProjectItems.First().Children.IndexOf(reRecordSmartTestProjectItemModel) + 1;
            ShowPane?.Invoke();
            _testsListView.ScrollIndexIntoViewAsync(reRecordSmartTestIndex, (x) => 
            {
                // The callback receives the row that was scrolled to; a null row ends the step
                // without drawing.
                var selectedRow = (TreeListViewRow)x;
                if (selectedRow == null)
                    return;
                var location = selectedRow.TransformToAncestor(Application.Current.MainWindow).Transform(new Point(0, 0));
                (Application.Current.MainWindow as IGuidanceDraw).Draw(new Rect(location.X, location.Y, _testsListView.ActualWidth, selectedRow.ActualHeight));
            });
        }

        void OpenTest(ProjectViewLightTestItemModel ltModel)
        {
            Controller.OpenTest(ltModel);
        }

        private void TestsListView_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            // Cancels the grid's own removal and lets the controller delete the selected items
            // instead.
            e.Cancel = true;
            Controller.DeleteSelectedItems(null, true);
        }

        private void OnCommandsExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Controller.HandleCommand(e.Command, e);
        }

        void Row_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Right-clicking an unselected row clears the model's selection and selects only that
            // row, so a following command acts on the clicked row. Focus then moves into the
            // tree's first cell.
            TreeListViewRow row = (TreeListViewRow)sender;
            if (!row.IsSelected)
            {
                Controller.ProjectModel.SelectedItems.Clear();
                row.IsSelected = true;
            }
            _testsListView.Focus();
            row.Cells[0].Focus();
        }

        private void OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            Controller.CanExecuteCommand(e.Command, e);
        }

        void TestsListView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The type is compared by full name as a string. Clicking anywhere except that text
            // view commits the row currently being edited.
            var name = e.OriginalSource.GetType().FullName;
            if (_testsListView.RowInEditMode != null && name != "System.Windows.Controls.TextBoxView")
                _testsListView.CommitEdit();
        }

        void TestsListView_RowEditEnded(object sender, GridViewRowEditEndedEventArgs e)
        {
            // After an edit ends, the edited item becomes the selection if it is not already.
            if (e.EditedItem != _testsListView.SelectedItem)
                _testsListView.SelectedItem = e.EditedItem;
        }

        void TestsListView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The equality test requires Control alone, so Ctrl+Shift combinations pass through.
            // While a row is being edited the keys are left to the editor.
            if (Keyboard.PrimaryDevice.Modifiers == ModifierKeys.Control && _testsListView.RowInEditMode == null)
            {
                //cut
                if (e.Key == Key.X)
                {
                    HandleCommand(RibbonCommands.Cut, null);
                    e.Handled = true;
                }

                //copy
                if (e.Key == Key.C)
                {
                    HandleCommand(RibbonCommands.Copy, null);
                    e.Handled = true;
                }

                //paste
                if (e.Key == Key.V)
                {
                    HandleCommand(RibbonCommands.Paste, null);
                    e.Handled = true;
                }
            }

            // Enter with exactly one selected folder toggles it. Otherwise every selected test is
            // opened, and any selected folders or code files are skipped.
            if (e.Key == Key.Return && _testsListView.RowInEditMode == null)
            {
                if (_testsListView.SelectedItems.Count == 1 && _testsListView.SelectedItem is ProjectViewFolderItemModel)
                {
                    ProjectViewFolderItemModel model = _testsListView.SelectedItem as ProjectViewFolderItemModel;
                    model.IsExpanded = !model.IsExpanded;
                }
                else
                {
                    // Iterates over a copy, so changes to SelectedItems while OpenTest runs don't
                    // disturb the loop.
                    foreach (var item in _testsListView.SelectedItems.ToList())
                    {
                        if (item is ProjectViewLightTestItemModel)
                            OpenTest(item as ProjectViewLightTestItemModel);
                    }
                }

                // Enter is consumed whenever no row is being edited, even if nothing was opened.
                e.Handled = true;
            }
        }

        void TestsListView_RowIsExpandedChanged(object sender, RowEventArgs e)
        {
            // On collapse the first column's width is set to 10 and then back to Auto. The change
            // of value makes the column measure itself again and shrink to its current content.
            if (!(e.Row.DataContext as ProjectViewItemModelBase).IsExpanded)
            {
                _testsListView.Columns[0].Width = 10;
                _testsListView.Columns[0].Width = GridViewLength.Auto;
            }
        }

        void TestsListView_SelectionChanging(object sender, SelectionChangingEventArgs e)
        {
            // Blocks selection changes while a drag-and-drop operation is in progress.
            e.Cancel = DragDropManager.IsDragInProgress;
        }

        void SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // Restores the offset captured in SelectedCellsChanging; if no GridViewScrollViewer is
            // found, nothing happens.
            var viewer = _testsListView.ChildrenOfType<GridViewScrollViewer>().FirstOrDefault();
            viewer?.ScrollToHorizontalOffset(horizontalOffset);
        }

        void SelectedCellsChanging(object sender, GridViewSelectedCellsChangingEventArgs e)
        {
            var viewer = _testsListView.ChildrenOfType<GridViewScrollViewer>().FirstOrDefault();
            if (viewer != null)
            {
                horizontalOffset = viewer.HorizontalOffset;
            }
        }

        private void _testsListView_GotFocus(object sender, RoutedEventArgs e)
        {
            var viewer = _testsListView.ChildrenOfType<GridViewScrollViewer>().FirstOrDefault();
            viewer?.ScrollToHorizontalOffset(horizontalOffset);
        }

        /// <summary>
        /// Unselects the tree's items (the IDE's project view, when another of its panes gets the focus).
        /// </summary>
        public void ClearSelection()
        {
            _testsListView.SelectedItems.Clear();
        }

        #region IUIPanelView Interface Implementation
        /// <summary>
        /// Both IUIPanelView members simply delegate to the controller.
        /// TestsListView_PreviewKeyDown reaches it through HandleCommand with null event arguments.
        /// </summary>
        public void HandleCommand(RoutedCommand command, ExecutedRoutedEventArgs e)
        {
            Controller.HandleCommand(command, e);
        }

        public bool CanExecute(RoutedCommand command, CanExecuteRoutedEventArgs e)
        {
            return Controller.CanExecuteCommand(command, e);
        }
        #endregion

        private void TestsListView_BeginningEdit(object sender, GridViewBeginningEditRoutedEventArgs e)
        {
            var itemsModel = e.Row.DataContext as ProjectViewLightCodeFileItemModel;

            // Renaming is blocked for code files whose parent item is a light test; other rows
            // edit normally.
            if (itemsModel != null && itemsModel.Parent.ItemKind == ProjectViewItemKind.LightTest)
                e.Cancel = true;
        }

        private void _testsListView_PreparedCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
        {
            var grdCellBox = e.EditingElement as TextBox;
            if (grdCellBox == null)
                return;

            var cellEditModel = grdCellBox.DataContext as ProjectViewLightCodeFileItemModel;
            if (cellEditModel != null)
            {
                // Pre-selects the name up to its first dot. For example, in "Helper.cs" tok is 6,
                // so "Helper" is selected. When tok is 0 (".cs") or -1 (no dot), the default
                // selection is kept.
                var tok = cellEditModel.DisplayName.IndexOf('.');
                if (tok > 0)
                {
                    var len = cellEditModel.DisplayName.Substring(0, tok);
                    grdCellBox.SelectionStart = 0;
                    grdCellBox.SelectionLength = len.Length;
                }
            }
        }

        private void TestFilterView_Collapse(object sender, EventArgs e)
        {
            // The filter bar's Collapse event is handed to the controller.
            Controller.Collapse();
        }

        private void RegisterPaneGuidanceSteps()
        {
            // Each PaneGuidanceItem pairs its text with the element it points at and an optional
            // link, which is null where none is given.
            projectPaneGuidance.ViewModel.ParentElement = this;

            projectPaneGuidance.ViewModel.RegisterStep(new PaneGuidanceItem("Use this Search bar to locate any test in the project by name. Tests are dynamically filtered as you type.", _testFilterView.searchWatermarkTextBox, "https://docs.example/teststudio/features/project-explorer/search-tests"));
            projectPaneGuidance.ViewModel.RegisterStep(new PaneGuidanceItem("Use this button to collapse all items in the Project tree.", _testFilterView.collapseButton, null));
            projectPaneGuidance.ViewModel.RegisterStep(new PaneGuidanceItem("Use this button to show items that are marked In Development. In Development state is introduced to avoid compilation errors in tests that you are currently working on.", _testFilterView.inDevelopmentButton, "https://docs.example/teststudio/features/test-maintenance/tests-in-development"));
            projectPaneGuidance.ViewModel.RegisterStep(new PaneGuidanceItem("Use this button shows all tests in the Project used as Test As Step. The Test feature allows to run an existing test as a single step within another test.", _testFilterView.testAsStepButton, "https://docs.example/teststudio/features/custom-steps/test-as-step"));
            projectPaneGuidance.ViewModel.RegisterStep(new PaneGuidanceItem("Use this dropdown to filter tests by test type (Web, Load, WPF or Manual). Only the selected test types will appear in the Project tree.", _testFilterView.filterButton, null));
            projectPaneGuidance.ViewModel.RegisterStep(new PaneGuidanceItem("Manage project items. Right click an item for more options.", _testsListView, "https://docs.example/teststudio/features/project-explorer/overview"));
        }
    }
}
