/*
 * Keeps the grid of tests for the currently selected test lists in step with host events, and lets
 * the user reorder tests within a single static list. Initialize subscribes to the host, and each
 * selection event rebuilds ViewModel.Tests from the selected list nodes. Grid selection, filtering
 * and sorting all route through UpdateMoveUpDownSelection, which tracks selectedTestIndex and
 * decides whether the move buttons are enabled. SwapTests moves one item in ViewModel.Tests,
 * writes the new order back to the controller's selected list, then reselects the moved test.
 */
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.Licensing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls.GridView;

namespace ArtOfTest.WebAii.Design.UI.TestLists
{
    public partial class TestListTestsPane : UserControl
    {
        /// <summary>
        /// Both fields stay null until Initialize runs; only the double-click handler checks host
        /// for null.
        /// </summary>
        private StandaloneHost host;
        private TestListsExplorerController controller;

        /// <summary>
        /// This is null when DataContext is some other type, and most handlers dereference it
        /// without a check.
        /// </summary>
        internal TestListsViewModel ViewModel => DataContext as TestListsViewModel;

        private static string DYNAMIC_LIST_REORDERING_NOT_SUPPORTED = "Select a test from a static test list to be able to reorder. Reordering tests for execution is not supported for dynamic lists.";

        /// <summary>
        /// Position of the selected test within ViewModel.Tests, where -1 means no known selection;
        /// SwapTests relies on UpdateMoveUpDownSelection having set it.
        /// </summary>
        private int selectedTestIndex = -1;

        public TestListTestsPane()
        {
            InitializeComponent();
        }


        internal void Initialize(ProjectModel.IUIProject iuiProject, TestListsExplorerController controller)
        {
            // The explicit cast throws if the project is any other IUIProject implementation.
            host = (ProjectModel.StandaloneHost)iuiProject;
            this.controller = controller;
            host.TestListSelectionChanged += host_TestListSelectionChanged;
            host.TestListDeleted += host_TestListDeleted;
            host.ProjectClosed += host_ProjectClosed;
            host.TestPropertyChanged += host_TestPropertyChanged;
        }

        private void host_TestPropertyChanged(object sender, EventArguments.TestPropertyChangedEventArgs e)
        {
            // Only the cached tests of each dynamic list are refreshed here; ViewModel.Tests
            // itself is rebuilt on the next selection change.
            foreach (TestListNode list in ViewModel.TestLists)
            {
                if (list.TestList.IsDynamic)
                {
                    list.RefreshTests();
                }
            }
        }

        /// <summary>
        /// An empty or null selection clears the pane and disables both buttons. Otherwise both
        /// buttons start disabled until a test row is selected, and only the tooltips explain why.
        /// </summary>
        private void host_TestListSelectionChanged(object sender, TestListNodeEventArg e)
        {
            if (e.TestListNodes == null || e.TestListNodes.Count == 0)
            {
                ViewModel.Tests.Clear();
                btnMoveUp.IsEnabled = false;
                btnMoveDown.IsEnabled = false;
                return;
            }
            // The buttons are disabled even for a valid single static list, because no test row is
            // selected yet; UpdateMoveUpDownSelection enables them later.
            UpdateTests(e.TestListNodes);
            // Move up/down is not supported in this scenario
            btnMoveUp.IsEnabled = false;
            btnMoveDown.IsEnabled = false;
            if (e.TestListNodes.Count > 1)
            {
                ToolTipService.SetToolTip(btnMoveUp, "Multiple test list selection doesn't support test reordering.");
                ToolTipService.SetToolTip(btnMoveDown, "Multiple test list selection doesn't support test reordering.");
            }
            // Move up/down is supported only for static lists
            if (e.TestListNodes[0].TestList.IsDynamic)
            {
                ToolTipService.SetToolTip(btnMoveUp, DYNAMIC_LIST_REORDERING_NOT_SUPPORTED);
                ToolTipService.SetToolTip(btnMoveDown, DYNAMIC_LIST_REORDERING_NOT_SUPPORTED);
                return;
            }

            ToolTipService.SetToolTip(btnMoveDown, "Move selected test down in the list order.");
            ToolTipService.SetToolTip(btnMoveUp, "Move selected test up in the list order.");
        }

        private void host_TestListDeleted(object sender, TestListNodeEventArg e)
        {
            ViewModel.Tests.Clear();
            btnMoveUp.IsEnabled = false;
            btnMoveDown.IsEnabled = false;
        }

        private void host_ProjectClosed(object sender, ProjectClosedEventArg e)
        {
            ViewModel.Tests.Clear();
            btnMoveUp.IsEnabled = false;
            btnMoveDown.IsEnabled = false;
        }

        /// <summary>
        /// Tests are collected in list order, and the Contains check keeps a test shared by several
        /// selected lists to one row, at its first position.
        /// </summary>
        private void UpdateTests(List<TestListNode> testLists)
        {
            ViewModel.Tests.Clear();
            if (testLists == null) return;
            foreach (TestListNode node in testLists)
            {
                if (node != null)
                {
                    if (node.TestList.IsDynamic)
                    {
                        // Dynamic lists are re-evaluated before their Tests are read, so the grid
                        // shows current membership.
                        node.RefreshTests();
                    }
                    foreach (var test in node.Tests)
                    {
                        if (test != null)
                        {
                            if(ViewModel.Tests.Contains(test) == false)
                                ViewModel.Tests.Add(test);
                        }
                    }
                }
            }
        }

        private void btnMoveUp_Click(object sender, RoutedEventArgs e)
        {
            SwapTests(true);
        }

        private void btnMoveDown_Click(object sender, RoutedEventArgs e)
        {
            SwapTests(false);
        }

        private void SwapTests(bool moveUp)
        {
            // Guards both ends: moving up from index 0 or down from the last index would step
            // outside the collection.
            if (selectedTestIndex == 0 && moveUp || selectedTestIndex == ViewModel.Tests.Count - 1 && !moveUp )
                return;
            var index = selectedTestIndex;
            var swapIndex = moveUp ? index - 1 : index + 1;
            var test = ViewModel.Tests[index];
            // Removing and then inserting at the neighbouring index acts as a swap; for [A,B,C]
            // with index 1 moving up, removal gives [A,C] and inserting B at 0 gives [B,A,C].
            ViewModel.Tests.RemoveAt(index);
            ViewModel.Tests.Insert(swapIndex, test);
            // The reordered grid contents are written back as the full test order of the single
            // selected list.
            controller.ControlView.SelectedTestList.UpdateTests(ViewModel.Tests.ToList(), true);

            // The index and grid selection follow the moved test, so repeated clicks keep moving
            // the same test.
            selectedTestIndex = swapIndex;
            testsGridView.SelectedItem = test;
            testsGridView.ScrollIntoView(test);

        }

        private void testsGridView_SelectionChanged(object sender, Telerik.Windows.Controls.SelectionChangeEventArgs e)
        {
            // Removal-only selection changes are ignored, so the button state and
            // selectedTestIndex stay as they were.
            if (e.AddedItems.Count > 0 && controller.ControlView.SelectedTestList != null)
            {
                // Modify the move up and down button status
                UpdateMoveUpDownSelection();
            }
        }

        private void testsGridView_Filtered(object sender, GridViewFilteredEventArgs e)
        {
            // Any active column filter disables reordering, because grid positions then no longer
            // match ViewModel.Tests indices.
            if (testsGridView.FilterDescriptors.Count > 0)
            {
                // Review user request : Disable this functionality for filtered items
                btnMoveDown.IsEnabled = false;
                btnMoveUp.IsEnabled = false;
                var toolTipMessage = "The move up/down is disabled for filtered data. Clear the column filters to enable back the functionality.";
                ToolTipService.SetToolTip(btnMoveDown, toolTipMessage);
                ToolTipService.SetToolTip(btnMoveUp, toolTipMessage);
            }
            else
            {
                // If now no filtered data exists, have to enable back the up/down buttons
                UpdateMoveUpDownSelection();
            }
        }

        private void testsGridView_Sorted(object sender, Telerik.Windows.Controls.GridViewSortedEventArgs e)
        {
            // Disable up/down button if the grid gets sorted
            if (testsGridView.SortDescriptors.Count > 0)
            {
                btnMoveDown.IsEnabled = false;
                btnMoveUp.IsEnabled = false;
            }
            // With a sort active this only refreshes selectedTestIndex, since the button logic
            // below requires no sort; once sorting is cleared, the buttons are re-evaluated.
            UpdateMoveUpDownSelection();
        }

        private void UpdateMoveUpDownSelection()
        {
            // Arrange up/down button status
            selectedTestIndex = ViewModel.Tests.IndexOf(testsGridView.SelectedItem as ProjectModel.LightTest);
            // When a filter or sort is present, the button state set by the filter or sort handler
            // is left untouched.
            if (testsGridView.FilterDescriptors.Count == 0 && testsGridView.SortDescriptors.Count == 0)
            {
                if (controller.ControlView.SelectedTestLists.Count() > 1)
                {
                    btnMoveUp.IsEnabled = false;
                    btnMoveDown.IsEnabled = false;
                    ToolTipService.SetToolTip(btnMoveUp, "Multiple test list selection doesn't support test reordering.");
                    ToolTipService.SetToolTip(btnMoveDown, "Multiple test list selection doesn't support test reordering.");
                }
                else if (controller.ControlView.SelectedTestLists.Any(tl => tl.TestList.IsDynamic))
                {
                    btnMoveUp.IsEnabled = false;
                    btnMoveDown.IsEnabled = false;
                    ToolTipService.SetToolTip(btnMoveUp, DYNAMIC_LIST_REORDERING_NOT_SUPPORTED);
                    ToolTipService.SetToolTip(btnMoveDown, DYNAMIC_LIST_REORDERING_NOT_SUPPORTED);
                }
                else
                {
                    // For three tests with index 2 selected, up is enabled (2 > 0) and down is
                    // disabled (2 < 2 is false).
                    btnMoveUp.IsEnabled = selectedTestIndex > 0;
                    btnMoveDown.IsEnabled = (selectedTestIndex != -1) && (selectedTestIndex < ViewModel.Tests.Count - 1);
                    ToolTipService.SetToolTip(btnMoveDown, "Move selected test down in the list order.");
                    ToolTipService.SetToolTip(btnMoveUp, "Move selected test up in the list order.");
                }
            }
        }

        /// <summary>
        /// Opens the double-clicked test
        /// </summary>
        private void testsGridView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement clickedOn = e.OriginalSource as FrameworkElement;
            // Only a left double-click on a visual element counts; other buttons do nothing.
            if (clickedOn != null && e.ChangedButton == MouseButton.Left)
            {
                // The original source is usually a cell's inner element, so the enclosing row is
                // looked up to reach its bound test.
                GridViewRow row = Telerik.Windows.Controls.ElementExtensions.ParentOfType<GridViewRow>(clickedOn);
                if (row != null && host != null && host.UIInteraction != null)
                {
                    ProjectModel.LightTest currentTest = row.DataContext as ProjectModel.LightTest;
                    if (currentTest != null)
                    {
                        // The test opens only when the active license allows its test type;
                        // otherwise the double-click silently does nothing.
                        if (LicenseManager.SkuManager.IsTestTypeAllowedByActiveSku(currentTest.TestType.ToString()))
                        {
                            host.SelectedProject.DataManager.ProjectModule.OpenTestAsync(currentTest.Id);
                        }
                    }
                }
            }
        }

        private void testsGridView_Loaded(object sender, RoutedEventArgs e)
        {
            // Rebinds the grid to its current items once it is loaded.
            this.testsGridView.Rebind();
        }
    }
}
