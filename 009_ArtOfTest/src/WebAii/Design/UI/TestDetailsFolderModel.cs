using ArtOfTest.WebAii.Design.ProjectModel;
using System.Linq;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
  /// <summary>
  /// Details for a selected folder or project, including the number of tests below it at any depth.
  /// </summary>
  public class TestDetailsFolderModel : ViewModelBase
  {
    #region fields

    // Visibility
    private bool _isVisible = true;

    // Current folder
    private LightFolder _currentFolder;

    // Total recursive test count
    private int _totalTestCount;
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
    /// Total recursive test count
    /// </summary>
    public int TotalTestCount
    {
      get
      {
        return _totalTestCount;
      }
      set
      {
        _totalTestCount = value;
        OnPropertyChanged("TotalTestCount");
      }
    }

    /// <summary>
    /// Current folder is project?
    /// </summary>
    public bool IsProject
    {
      get
      {
        // No folder counts as a project, so the header treats an empty state as project-level.
        return (_currentFolder == null || _currentFolder is LightProject);
      }
    }
    /// <summary>
    /// Current folder friendly name
    /// </summary>
    public string FriendlyName
    {
      get
      {
        if (_currentFolder != null)
          return _currentFolder.FriendlyName;

        return string.Empty;
      }
    }
    /// <summary>
    /// Current folder path
    /// </summary>
    public string Path
    {
      get
      {
        if (_currentFolder != null)
          return _currentFolder.Path;

        return string.Empty;
      }
    }
    #endregion properties

    /// <summary>
    /// Update UI
    /// </summary>
    public void Update(LightFolder folder)
    {
      // A null folder is ignored; the count is only recalculated for a real folder.
      if (folder == null)
        return;

      _currentFolder = folder;

      FireTestDetailsFolderPropertiesChanged();
      CalculateTotalTestCount();
    }

    /// <summary>
    /// Reset
    /// </summary>
    public void Reset()
    {
      _currentFolder = null;

      FireTestDetailsFolderPropertiesChanged();
    }

    /// <summary>
    /// Calculate test count
    /// </summary>
    private void CalculateTotalTestCount()
    {
      // No need to do recursive search in case of project, we already have the info recursivly collected
      if (IsProject)
      {
        // A project already holds a flat list of all its elements, so counting its tests needs no
        // tree walk. This cast requires _currentFolder to be a LightProject; IsProject is also
        // true for null, which would throw here.
        TotalTestCount = (_currentFolder as LightProject).Project.DataManager.LightProject.LightProjectElements.OfType<LightTest>().Count();
      }
      else
      {
        int totalCount = 0;
        // Walks subfolders depth-first, e.g. a folder with 2 tests and a subfolder of 3 gives 5.
        this.LightTestRecursiveCounter(ref totalCount, _currentFolder);
        TotalTestCount = totalCount;
      }
    }

    /// <summary>
    /// Recursive test calculator backbone. Calculates only for current folder
    /// </summary>
    private void LightTestRecursiveCounter(ref int totalCount, LightFolder folder)
    {
      foreach (LightProjectElement item in folder.Children)
      {
        if (item is LightTest)
          totalCount++;
        else if (item is LightFolder)
          LightTestRecursiveCounter(ref totalCount, item as LightFolder);
      }
    }

    /// <summary>
    /// Event firing to notify UI
    /// </summary>
    private void FireTestDetailsFolderPropertiesChanged()
    {
      this.OnPropertyChanged("IsProject");
      this.OnPropertyChanged("FriendlyName");
      this.OnPropertyChanged("Path");
    }
  }
}
