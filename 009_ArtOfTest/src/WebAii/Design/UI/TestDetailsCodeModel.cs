/*
 * Shows the details of a single code file. Update stores the file and announces FriendlyName and
 * Path, and both properties return an empty string while no file is set.
 */
using ArtOfTest.WebAii.Design.ProjectModel;
using System.IO;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
  public class TestDetailsCodeModel : ViewModelBase
  {
    #region fields

    private LightCodeFile _currentCodeFile;
    private bool _isVisible;

    #endregion fields

    #region properties

    /// <summary>
    /// Current codefile path
    /// </summary>
    public string Path
    {
      get
      {
        // Empty rather than null, so bindings show a blank field.
        if (_currentCodeFile == null)
          return string.Empty;

        return _currentCodeFile.Path;
      }
    }

    /// <summary>
    /// Visiblity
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
    /// Current codefile friendrly name
    /// </summary>
    public string FriendlyName
    {
      get
      {
        if (_currentCodeFile != null)
          return System.IO.Path.GetFileName(_currentCodeFile.Path);

        return string.Empty;
      }
    }

    #endregion properties

    /// <summary>
    /// Update UI
    /// </summary>
    public void Update(LightCodeFile lCodeFile)
    {
      // A null file is ignored and the previous file stays shown.
      if (lCodeFile == null)
        return;

      _currentCodeFile = lCodeFile;

      OnPropertyChanged("FriendlyName");
      OnPropertyChanged("Path");
    }

    /// <summary>
    /// Reset
    /// </summary>
    public void Reset()
    {
      // No change notification is raised, so bound views keep the old values until the next
      // Update.
      _currentCodeFile = null;
    }
  }
}
