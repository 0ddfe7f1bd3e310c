// The test lists manager (TestListManager, declared in no file of the first commit; the later generation's
// TestListsExplorerController does the same work through its list view TestListExplorer): written from its
// callers, the test lists' tests pane (TestListTestsPane) and 078's TestListsView. It holds the open project's test lists
// in the lists' view model, follows the lists the user selects, and clones and deletes lists on disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
  /// <summary>
  /// Manages the test lists of the project open in the host.
  /// </summary>
  public class TestListManager
  {
    private readonly StandaloneHost host;
    private readonly TestListsViewModel viewModel = new TestListsViewModel();
    private List<TestListNode> selectedTestLists = new List<TestListNode>();

    public TestListManager(StandaloneHost host)
    {
      this.host = host;
      host.TestListSelectionChanged += (s, e) => selectedTestLists = (e.TestListNodes ?? new List<TestListNode>()).Where(n => n != null).ToList();
      host.TestListDeleted += (s, e) => selectedTestLists = selectedTestLists.Except(e.TestListNodes).ToList();
      host.ProjectClosed += (s, e) =>
      {
        selectedTestLists = new List<TestListNode>();
        viewModel.TestLists = new System.Collections.ObjectModel.ObservableCollection<TestListNode>();
        viewModel.AreListsLoaded = false;
      };
    }

    /// <summary>
    /// The lists and the shown tests.
    /// </summary>
    public TestListsViewModel ViewModel
    {
      get { return viewModel; }
    }

    /// <summary>
    /// The lists the user selected, in the order of the selection.
    /// </summary>
    public List<TestListNode> SelectedTestLists
    {
      get { return selectedTestLists; }
    }

    /// <summary>
    /// The one list that is edited, reordered or set up: the first selected list, or null.
    /// </summary>
    public TestListNode SelectedTestList
    {
      get { return selectedTestLists.FirstOrDefault(); }
    }

    public bool HasTestLists
    {
      get { return viewModel.HasTestLists; }
    }

    public bool AreListsLoaded
    {
      get { return viewModel.AreListsLoaded; }
    }

    /// <summary>
    /// Reads the project's test lists folder from disk and shows its lists.
    /// </summary>
    public void LoadTestLists()
    {
      if (host.SelectedProject == null)
      {
        return;
      }

      TestListFolderNode folder = host.SelectedProject.RootNode.TestLists;
      folder.Refresh();
      viewModel.TestLists = folder.TestListNodes;
      viewModel.AreListsLoaded = true;
    }

    /// <summary>
    /// Copies each selected list to a new numbered list file beside it; the copies become the selection.
    /// </summary>
    public void CloneSelectedLists()
    {
      List<TestListNode> clones = new List<TestListNode>();
      foreach (TestListNode node in selectedTestLists)
      {
        // Clone writes the new list's file.
        TestListNode clone = node.Clone();
        viewModel.TestLists.Add(clone);
        clones.Add(clone);
      }

      host.FireTestListSelectionChanged(clones);
    }

    /// <summary>
    /// Deletes the selected lists' files and takes them out of the project's lists.
    /// </summary>
    public void DeleteSelectedLists()
    {
      List<TestListNode> deleted = selectedTestLists.ToList();
      if (deleted.Count == 0)
      {
        return;
      }

      foreach (TestListNode node in deleted)
      {
        if (File.Exists(node.FilePath))
        {
          File.Delete(node.FilePath);
        }
        node.Parent.Children.Remove(node);
        viewModel.TestLists.Remove(node);
      }

      host.FireTestListDeleted(deleted);
    }
  }
}
