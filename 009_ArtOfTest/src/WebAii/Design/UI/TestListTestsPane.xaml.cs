/*
 * Shows the tests of the test lists selected in the host and lets the user reorder the tests of
 * one static list with move up/down buttons. Initialize must run first: it stores the host and
 * manager and subscribes to host events, which clear or refill ViewModel.Tests. Grid selection,
 * filter and sort events recompute selectedTestIndex and the button states through
 * UpdateMoveUpDownSelection. SwapTests moves a test, writes the new order to the manager's
 * selected list and keeps the pager on the moved test's page. The grid's page size is derived from
 * the grid height and row height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Design.UI
{
  public partial class TestListTestsPane : UserControl
  {
    #region Members
    private const string DYNAMIC_LIST_REORDERING_NOT_SUPPORTED = "Select a test from a static test list to be able to reorder. Reordering tests for execution is not supported for dynamic lists.";

    private StandaloneHost host;
    private TestListManager mgr;

    private GridViewScrollViewer viewer;

    /// <summary>
    /// Index of the selected test in ViewModel.Tests, or -1 when none is selected. It is set by
    /// UpdateMoveUpDownSelection through IndexOf and updated by SwapTests after each move.
    /// </summary>
    private int selectedTestIndex = -1;

    /// <summary>
    /// Null when DataContext is not a TestListsViewModel.
    /// </summary>
    internal TestListsViewModel ViewModel
    {
      get
      {
        return this.DataContext as TestListsViewModel;
      }
    }

    #endregion

    public TestListTestsPane()
    {
      InitializeComponent();
    }

    internal void Initialize(IUIProject iuiProject, TestListManager mgr)
    {
      // The cast throws InvalidCastException when the project is not a StandaloneHost.
      this.host = (StandaloneHost)iuiProject;
      this.mgr = mgr;

      host.TestListSelectionChanged += new EventHandler<EventArguments.TestListNodeEventArg>(host_TestListSelectionChanged);
      host.TestListDeleted += new EventHandler<EventArguments.TestListNodeEventArg>(host_TestListDeleted);
      host.ProjectClosed += new EventHandler<EventArguments.ProjectClosedEventArg>(host_ProjectClosed);
    }

    void host_TestListSelectionChanged(object sender, EventArguments.TestListNodeEventArg e)
    {
      // With no lists selected, the pane is emptied and the move buttons are disabled.
      if (e.TestListNodes == null
          || e.TestListNodes.Count == 0)
      {
        this.ViewModel.Tests.Clear();
        this.btnMoveUp.IsEnabled = false;
        this.btnMoveDown.IsEnabled = false;
        return;
      }

      // The buttons stay disabled after a refill until a grid selection runs
      // UpdateMoveUpDownSelection.
      UpdateTests(e.TestListNodes);

      // disable move up/down
      this.btnMoveUp.IsEnabled = false;
      this.btnMoveDown.IsEnabled = false;

      if (e.TestListNodes.Count > 1)
      {
        ToolTipService.SetToolTip(this.btnMoveUp, "Multiple test list selection doesn't support test reordering.");
        ToolTipService.SetToolTip(this.btnMoveDown, "Multiple test list selection doesn't support test reordering.");
      }

      if (e.TestListNodes[0].TestList.IsDynamic)
      {
        ToolTipService.SetToolTip(this.btnMoveUp, DYNAMIC_LIST_REORDERING_NOT_SUPPORTED);
        ToolTipService.SetToolTip(this.btnMoveDown, DYNAMIC_LIST_REORDERING_NOT_SUPPORTED);
      }
      else
      {
        ToolTipService.SetToolTip(this.btnMoveDown, "Move selected test down in the list order.");
        ToolTipService.SetToolTip(this.btnMoveUp, "Move selected test up in the list order.");
      }
    }

    void host_TestListDeleted(object sender, EventArguments.TestListNodeEventArg e)
    {
      this.ViewModel.Tests.Clear();
      this.btnMoveUp.IsEnabled = false;
      this.btnMoveDown.IsEnabled = false;
    }

    void host_ProjectClosed(object sender, EventArguments.ProjectClosedEventArg e)
    {
      this.ViewModel.Tests.Clear();
      this.btnMoveUp.IsEnabled = false;
      this.btnMoveDown.IsEnabled = false;
    }

    private void UpdateTests(List<TestListNode> testLists)
    {
      // Clearing first means the pane shows only the lists just selected. Their tests appear in
      // selection order, then list order, and the first occurrence of each test is kept.
      this.ViewModel.Tests.Clear();

      if (testLists == null)
      {
        return;
      }

      foreach (TestListNode tl in testLists)
      {
        if (tl != null)
        {
          foreach (LightTest test in tl.Tests)
          {
            if (test != null)
            {
              // The lists hold the project's tests (LightTest), one object a test, so a test
              // that appears in several selected lists is shown once.
              if (!this.ViewModel.Tests.Contains(test))
              {
                this.ViewModel.Tests.Add(test);
              }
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
      int indexToSwapFrom = selectedTestIndex;
      // Moves past either end are ignored: with 5 tests, index 0 moving up or index 4 moving down
      // returns without changes.
      if ((this.selectedTestIndex == 0 && moveUp == true)
          || (this.selectedTestIndex == this.ViewModel.Tests.Count - 1 && moveUp == false))
      {
        return;
      }

      // Neighbour index: from 3, up gives 2 and down gives 4.
      int indexToSwapTo = moveUp ? indexToSwapFrom - 1 : indexToSwapFrom + 1;
      LightTest testToMove = this.ViewModel.Tests[indexToSwapFrom];

      // Removing and reinserting at the neighbour index swaps two adjacent tests: [A,B,C] moving B
      // down becomes [A,C] and then [A,C,B].
      this.ViewModel.Tests.RemoveAt(indexToSwapFrom);
      this.ViewModel.Tests.Insert(indexToSwapTo, testToMove);

      // The new order is written back to the single selected list. The buttons are enabled only
      // when exactly one static list is selected.
      mgr.SelectedTestList.UpdateTests(this.ViewModel.Tests.ToList());

      // Bounds of the visible page. For example, PageIndex 1 and PageSize 10 give rows 10 to 19. A
      // move changes the index by one, so at most one page step is needed: moving from 10 to 9
      // goes to the previous page.
      int startIndex = testsDataPager.PageIndex * testsDataPager.PageSize;
      int endIndex = startIndex + testsDataPager.PageSize - 1;

      if (indexToSwapTo < startIndex)
      {
        testsDataPager.MoveToPreviousPage();
      }
      else if (indexToSwapTo > endIndex)
      {
        testsDataPager.MoveToNextPage();
      }

      // The index is set directly, and selecting the moved test keeps the grid highlight on it for
      // the next click.
      this.selectedTestIndex = indexToSwapTo;
      this.testsGridView.SelectedItem = testToMove;

      this.testsGridView.ScrollIntoView(testToMove);
    }

    private void testsGridView_SelectionChanged(object sender, Telerik.Windows.Controls.SelectionChangeEventArgs e)
    {
      // Pure deselections and the no-list case are ignored, so the button state is kept.
      if (e.AddedItems.Count > 0
        && this.mgr.SelectedTestList != null)
      {
        UpdateMoveUpDownSelection();
      }
    }

    private void testsGridView_Filtered(object sender, Telerik.Windows.Controls.GridView.GridViewFilteredEventArgs e)
    {
      int numberFilters = this.testsGridView.FilterDescriptors.Count;
      // Any column filter disables reordering. Clearing all filters reruns the normal enablement
      // check.
      if (numberFilters > 0)
      {
        this.btnMoveDown.IsEnabled = false;
        this.btnMoveUp.IsEnabled = false;

        string reason = "The move up/down is disabled for filtered data. Clear the column filters to enable back the functionality.";
        ToolTipService.SetToolTip(this.btnMoveDown, reason);
        ToolTipService.SetToolTip(this.btnMoveUp, reason);
      }
      else
      {
        UpdateMoveUpDownSelection();
      }
    }

    private void testsGridView_Sorted(object sender, GridViewSortedEventArgs e)
    {
      // UpdateMoveUpDownSelection changes the buttons only when there are no sorts or filters, so
      // while sorted they stay disabled. It still refreshes selectedTestIndex.
      if (this.testsGridView.SortDescriptors.Count > 0)
      {
        this.btnMoveDown.IsEnabled = false;
        this.btnMoveUp.IsEnabled = false;
      }

      UpdateMoveUpDownSelection();
    }

    private void UpdateMoveUpDownSelection()
    {
      // The as-cast yields null when nothing is selected, and IndexOf then returns -1.
      selectedTestIndex = this.ViewModel.Tests.IndexOf(testsGridView.SelectedItem as LightTest);

      // While filters or sorts are active, the button states set by the Filtered and Sorted
      // handlers are left as they are.
      if (this.testsGridView.FilterDescriptors.Count == 0
        && this.testsGridView.SortDescriptors.Count == 0)
      {
        // check if the selected test lists contains the 
        // dynamic one. not supported in this case
        if (this.mgr.SelectedTestLists.Any(tl => tl.TestList.IsDynamic) == true)
        {
          this.btnMoveUp.IsEnabled = false;
          this.btnMoveDown.IsEnabled = false;

          ToolTipService.SetToolTip(this.btnMoveUp, DYNAMIC_LIST_REORDERING_NOT_SUPPORTED);
          ToolTipService.SetToolTip(this.btnMoveDown, DYNAMIC_LIST_REORDERING_NOT_SUPPORTED);
        }
        else if (this.mgr.SelectedTestLists.Count() > 1)
        {
          this.btnMoveUp.IsEnabled = false;
          this.btnMoveDown.IsEnabled = false;

          ToolTipService.SetToolTip(this.btnMoveUp, "Multiple test list selection doesn't support test reordering.");
          ToolTipService.SetToolTip(this.btnMoveDown, "Multiple test list selection doesn't support test reordering.");
        }
        else
        {
          // With 5 tests, index 0 enables only down, index 4 enables only up, and -1 enables
          // neither.
          this.btnMoveUp.IsEnabled = selectedTestIndex > 0;
          this.btnMoveDown.IsEnabled = selectedTestIndex != -1 && selectedTestIndex < this.ViewModel.Tests.Count - 1;
          ToolTipService.SetToolTip(this.btnMoveDown, "Move selected test down in the list order.");
          ToolTipService.SetToolTip(this.btnMoveUp, "Move selected test up in the list order.");
        }
      }
    }

    private void testsGridView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      // OriginalSource is the clicked visual. The row is found by walking up its parents, so
      // clicks outside a row give null and do nothing.
      FrameworkElement element = e.OriginalSource as FrameworkElement;
      if (element != null
        // left-click, double click to set active test
        && e.ChangedButton == MouseButton.Left)
      {
        GridViewRow row = element.ParentOfType<GridViewRow>();

        if (row != null
          && row.DataContext is LightTest
          && host != null
          && host.UIInteraction != null)
        {
          // The rows are the project's tests (LightTest): the project opens the test, when the
          // licence covers its test type.
          LightTest test = row.DataContext as LightTest;
          if (Telerik.Licensing.LicenseManager.SkuManager.IsTestTypeAllowedByActiveSku(test.TestType.ToString()))
          {
            host.SelectedProject.DataManager.ProjectModule.OpenTestAsync(test.Id);
          }
        }
      }
    }

    private void testsGridView_Loaded(object sender, RoutedEventArgs e)
    {
      // The scroll viewer inside the grid's template. It is null if the template has not been
      // built yet.
      viewer = testsGridView.ChildrenOfType<GridViewScrollViewer>().FirstOrDefault();
    }

    private void testsGridView_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      // Marking the event handled stops it from routing further up the tree.
      e.Handled = true;

      if (this.viewer == null)
      {
        // If the viewer is not found yet, the lookup is queued on the dispatcher and the page size
        // is then computed from the viewport.
        InitializeViewerAndPageSize();
      }
      else
      {
        SetPageSize(e.NewSize.Height);
      }
    }

    private void SetPageSize(double newSize)
    {
      if (this.viewer == null)
      {
        return;
      }

      int newPageSize = 0;

      // A size of 0 means the viewport height is used: 200 / 25 gives 8 rows.
      if (newSize == 0)
      {
        double viewportHeight = this.viewer.ViewportHeight;
        newPageSize = (int)(viewportHeight / this.testsGridView.RowHeight);
      }
      else
      {
        // A given height has one row height taken off first: (250 - 25) / 25 gives 9 rows.
        newPageSize = (int)((newSize - this.testsGridView.RowHeight) / this.testsGridView.RowHeight);
      }

      // A grid shorter than the needed height still gets a page size of 1.
      if (newPageSize == 0)
      {
        newPageSize = 1;
      }

      this.testsGridView.Items.PageSize = newPageSize;
    }

    private void InitializeViewerAndPageSize()
    {
      this.Dispatcher.BeginInvoke(new Action(() =>{
        this.viewer = testsGridView.ChildrenOfType<GridViewScrollViewer>().FirstOrDefault();
        SetPageSize(0);
      }));
    }

    private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
    {
    }
  }
}
