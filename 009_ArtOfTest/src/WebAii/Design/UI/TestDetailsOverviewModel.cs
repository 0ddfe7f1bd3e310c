/*
 * Drives the test-details panel from the project view selection by delegating to four sub-models,
 * each created lazily on first access. Update chooses the model by selection size: an empty
 * selection changes nothing, a single item is routed by its ItemKind, and two or more go to the
 * multiple-items model. Each Set method first passes the data to its model. It then sets IsVisible
 * so that exactly one of the four models is shown. ResetOverview clears the folder, test and
 * multi-item models.
 */
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
  public class TestDetailsOverviewModel : ViewModelBase
  {
    /// <summary>
    /// Context specifier
    /// </summary>
    public enum OverviewContext
    {
      SingleTest = 0,
      SingleFolder,
      SingleCodeFile,
      MultipleItems
    }

    #region fields

    private TestDetailsTestModel _testModel;
    private TestDetailsCodeModel _codeModel;
    private TestDetailsFolderModel _folderModel;
    private TestDetailsMultipleItemsModel _multiItemsModel;

    #endregion fields

    #region properties

    /// <summary>
    /// View model for current folder
    /// </summary>
    public TestDetailsFolderModel FolderModel
    {
      get
      {
        // Created once on first access; later reads return the same instance, so bindings and
        // Update calls share it.
        _folderModel = _folderModel ?? new TestDetailsFolderModel();

        return _folderModel;
      }
    }

    /// <summary>
    /// View model for multiple items selection
    /// </summary>
    public TestDetailsMultipleItemsModel MultiItemsModel
    {
      get
      {
        _multiItemsModel = _multiItemsModel ?? new TestDetailsMultipleItemsModel();

        return _multiItemsModel;
      }
    }

    /// <summary>
    /// View model for current test
    /// </summary>
    public TestDetailsTestModel TestModel
    {
      get
      {
        _testModel = _testModel ?? new TestDetailsTestModel();

        return _testModel;
      }
    }

    /// <summary>
    /// View model for current codefile
    /// </summary>
    public TestDetailsCodeModel CodeModel
    {
      get
      {
        _codeModel = _codeModel ?? new TestDetailsCodeModel();

        return _codeModel;
      }
    }

    #endregion properties

    /// <summary>
    /// Update overview
    /// </summary>
    public void Update(IList<ProjectViewItemModelBase> items)
    {
      // items must not be null, because Count() runs before any check. For example, 0 items keeps
      // the previous view, 1 item uses the single view, and 3 items use the multi view.
      switch (items.Count())
      {
        case 0:
          break;
        case 1:
          this.SetSingleView(items[0]);
          break;
        default:
          this.SetMultiView(items);
          break;
      }
    }

    /// <summary>
    /// Single item view set
    /// </summary>
    private void SetSingleView(ProjectViewItemModelBase item)
    {
      // Item kinds without a case leave all models and visibility unchanged.
      switch (item.ItemKind)
      {
        case ProjectViewItemKind.LightTest:
          this.SetSingleTestView(item as ProjectViewLightTestItemModel);
          break;
        case ProjectViewItemKind.CodeBehind:
          this.SetSingleCodeView(item as ProjectViewLightCodeFileItemModel);
          break;
        case ProjectViewItemKind.Project:
        case ProjectViewItemKind.Folder:
          // Project items must also be ProjectViewFolderItemModel instances, since the as cast
          // otherwise yields null before .Folder is read.
          this.SetSingleFolderView(item as ProjectViewFolderItemModel);
          break;
      }
    }

    /// <summary>
    /// Multiple items view set
    /// </summary>
    private void SetMultiView(IList<ProjectViewItemModelBase> items)
    {
      // The data is updated before the visibility switch, so the panel already holds the new
      // values when it appears.
      MultiItemsModel.Update(items);

      TestModel.IsVisible = false;
      FolderModel.IsVisible = false;
      MultiItemsModel.IsVisible = true;
      CodeModel.IsVisible = false;
    }

    /// <summary>
    /// Test visibility
    /// </summary>
    private void SetSingleTestView(ProjectViewLightTestItemModel testModel)
    {
      TestModel.Update(testModel.Test);

      TestModel.IsVisible = true;
      FolderModel.IsVisible = false;
      MultiItemsModel.IsVisible = false;
      CodeModel.IsVisible = false;
    }

    /// <summary>
    /// CodeFile visibility
    /// </summary>
    private void SetSingleCodeView(ProjectViewLightCodeFileItemModel codeModel)
    {
      CodeModel.Update(codeModel.LightCodeFile);

      CodeModel.IsVisible = true;
      TestModel.IsVisible = false;
      FolderModel.IsVisible = false;
      MultiItemsModel.IsVisible = false;
    }

    /// <summary>
    /// Folder visibility
    /// </summary>
    private void SetSingleFolderView(ProjectViewFolderItemModel folderModel)
    {
      FolderModel.Update(folderModel.Folder);

      CodeModel.IsVisible = false;
      TestModel.IsVisible = false;
      FolderModel.IsVisible = true;
      MultiItemsModel.IsVisible = false;
    }

    /// <summary>
    /// Reset overview
    /// </summary>
    public void ResetOverview()
    {
      // Only the data is reset: the visibility flags keep their values and CodeModel keeps its
      // file.
      FolderModel.Reset();
      TestModel.Reset();
      MultiItemsModel.Reset();
    }
  }
}
