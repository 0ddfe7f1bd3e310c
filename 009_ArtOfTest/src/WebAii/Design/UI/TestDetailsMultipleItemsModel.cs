/*
 * Summarizes a multiple selection in the project view. Update clears the previous contents, then
 * sorts the selected items into tests and folders, and afterwards announces the two counts. Only
 * the folder list is exposed itself; the tests are exposed only as a count. The owning overview
 * model sets IsVisible.
 */
using ArtOfTest.WebAii.Design.ProjectModel;
using System.Collections.Generic;
using Telerik.TestStudio.BaseUI.Common;
using Telerik.Windows.Controls;
using ArtOfTest.WebAii.Design.UI;

namespace ArtOfTest.WebAii.Design.UI
{
  public class TestDetailsMultipleItemsModel : ViewModelBase
  {
    #region fields

    // Visibility
    private bool _isVisible;

    /// <summary>
    /// Only its Count is exposed, as TotalTestCount.
    /// </summary>
    private readonly List<LightTest> _selectedTests;

    /// <summary>
    /// Exposed directly through SelectedFolders, unlike the tests.
    /// </summary>
    private readonly ObservableList<LightFolder> _selectedFolders;

    #endregion fields

    #region properties

    /// <summary>
    /// Visibility
    /// </summary>
    public bool IsVisible
    {
      get
      {
        return _isVisible;
      }
      set
      {
        _isVisible = value;
        OnPropertyChanged("IsVisible");
      }
    }

    /// <summary>
    /// Folder select collection
    /// </summary>
    public ObservableList<LightFolder> SelectedFolders
    {
      get { return _selectedFolders; }
    }

    /// <summary>
    /// Count of selected tests
    /// </summary>
    public int TotalTestCount
    {
      get
      {
        return _selectedTests.Count;
      }
    }

    /// <summary>
    /// Count of folders
    /// </summary>
    public int TotalFolderCount
    {
      get
      {
        return _selectedFolders.Count;
      }
    }

    #endregion properties

    /// <summary>
    /// ctor
    /// </summary>
    public TestDetailsMultipleItemsModel()
    {
      _selectedFolders = new ObservableList<LightFolder>();
      _selectedTests = new List<LightTest>();
    }

    /// <summary>
    /// Update UI
    /// </summary>
    public void Update(IList<ProjectViewItemModelBase> items)
    {
      // A null list leaves the previous selection and counts as they were.
      if (items == null)
      {
        return;
      }

      // Clearing first makes the counts describe only this selection, e.g. two tests and one
      // folder give TotalTestCount 2 and TotalFolderCount 1.
      _selectedTests.Clear();
      _selectedFolders.Clear();

      this.ExtractTrackedElements(items);

      this.FireTestDetailsMultiItemsPropertiesChanged();
    }

    public void Reset()
    {
      _selectedFolders.Clear();

      SelectedFolders.Clear();
      _selectedTests.Clear();

      FireTestDetailsMultiItemsPropertiesChanged();
    }

    private void ExtractTrackedElements(IList<ProjectViewItemModelBase> items)
    {
      foreach (ProjectViewItemModelBase viewModel in items)
      {
        // Items of any other kind, such as Project or CodeBehind, are not counted.
        if (viewModel.ItemKind == ProjectViewItemKind.LightTest)
        {
          _selectedTests.Add((viewModel as ProjectViewLightTestItemModel).Test);
        }
        else if (viewModel.ItemKind == ProjectViewItemKind.Folder)
        {
          _selectedFolders.Add((viewModel as ProjectViewFolderItemModel).Folder);
        }
      }
    }

    /// <summary>
    /// Only the counts are announced here; SelectedFolders keeps the same list instance throughout.
    /// </summary>
    private void FireTestDetailsMultiItemsPropertiesChanged()
    {
      OnPropertyChanged("TotalFolderCount");
      OnPropertyChanged("TotalTestCount");
    }
  }
}
