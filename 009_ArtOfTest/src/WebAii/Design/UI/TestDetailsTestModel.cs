/*
 * Exposes one LightTest's metadata for viewing and editing in the details panel. Getters return
 * defaults (an empty string, 0 or Web) while no test is set. Setters write straight through to the
 * test and set its IsDirty flag only when the value actually differs. Update and Reset swap the
 * test and raise PropertyChanged for every test-backed property; the setters raise none
 * themselves.
 */
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
  public class TestDetailsTestModel : ViewModelBase
  {
    #region fields

    /// <summary>
    /// The test being edited; null before the first Update and after Reset.
    /// </summary>
    private LightTest _currentTest;
    private bool _isVisible;

    #endregion fields

    #region properties

    /// <summary>
    /// Current test path
    /// </summary>
    public string Path
    {
      get
      {
        // Empty rather than null, so bindings show a blank field.
        if (_currentTest == null)
          return string.Empty;

        return _currentTest.Path;
      }
    }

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
    /// Current test description
    /// </summary>
    public string Description
    {
      get
      {
        if (_currentTest != null)
          return _currentTest.Description;

        return string.Empty;
      }
      set
      {
        // Edits made while no test is set are dropped.
        if (_currentTest == null)
          return;

        // Comparing first keeps IsDirty unset when a binding writes back an unchanged value.
        if (_currentTest.Description != value)
        {
          _currentTest.Description = value;
          // The flag is set on the LightTest itself, not on this model.
          _currentTest.IsDirty = true;
        }
      }
    }

    /// <summary>
    /// Current test owner
    /// </summary>
    public string Owner
    {
      get
      {
        if (_currentTest == null)
          return string.Empty;

        return _currentTest.Owner;
      }
      set
      {
        if (_currentTest == null)
          return;

        if (_currentTest.Owner != value)
        {
          _currentTest.Owner = value;
          _currentTest.IsDirty = true;
        }
      }
    }

    /// <summary>
    /// Current test priority
    /// </summary>
    public int Priority
    {
      get
      {
        // Priority shows 0 while no test is set.
        if (_currentTest == null)
          return 0;

        return _currentTest.Priority;
      }
      set
      {
        if (_currentTest == null)
          return;

        // For example, setting priority 2 to 2 leaves IsDirty alone, while setting it to 3 marks
        // the test dirty.
        if (_currentTest.Priority != value)
        {
          _currentTest.Priority = value;
          _currentTest.IsDirty = true;
        }
      }
    }

    /// <summary>
    /// Current test custom property 1
    /// </summary>
    public string CustProperty1
    {
      get
      {
        if (_currentTest == null)
          return string.Empty;

        return _currentTest.CustomProperty1;
      }
      set
      {
        // Same write-through and dirty-flag rule as Description, shared by all three custom
        // properties.
        if (_currentTest == null)
          return;

        if (_currentTest.CustomProperty1 != value)
        {
          _currentTest.CustomProperty1 = value;
          _currentTest.IsDirty = true;
        }
      }
    }

    /// <summary>
    /// Current test custom property 2
    /// </summary>
    public string CustProperty2
    {
      get
      {
        if (_currentTest == null)
          return string.Empty;

        return _currentTest.CustomProperty2;
      }
      set
      {
        if (_currentTest == null)
          return;

        if (_currentTest.CustomProperty2 != value)
        {
          _currentTest.CustomProperty2 = value;
          _currentTest.IsDirty = true;
        }
      }
    }

    /// <summary>
    /// Current test custom property 3
    /// </summary>
    public string CustProperty3
    {
      get
      {
        if (_currentTest == null)
          return string.Empty;

        return _currentTest.CustomProperty3;
      }
      set
      {
        if (_currentTest == null)
          return;

        if (_currentTest.CustomProperty3 != value)
        {
          _currentTest.CustomProperty3 = value;
          _currentTest.IsDirty = true;
        }
      }
    }

    /// <summary>
    /// Current test friendly name
    /// </summary>
    public string FriendlyName
    {
      get
      {
        if (_currentTest != null)
          return _currentTest.FriendlyName;

        return string.Empty;
      }
    }

    /// <summary>
    /// Current test type
    /// </summary>
    public TestType TestType
    {
      get
      {
        if (_currentTest != null)
          return _currentTest.TestType;

        // Web is the shown type while no test is set.
        return TestType.Web;
      }
    }

    #endregion properties

    /// <summary>
    /// Update UI
    /// </summary>
    public void Update(LightTest lTest)
    {
      // A null test keeps the current one.
      if (lTest == null)
        return;

      _currentTest = lTest;

      FireTestDetailsTestPropertiesChanged();
    }

    /// <summary>
    /// Reset
    /// </summary>
    public void Reset()
    {
      _currentTest = null;

      // Notifying here makes bound fields fall back to their empty defaults right away.
      FireTestDetailsTestPropertiesChanged();
    }

    /// <summary>
    /// Event firing to notify UI
    /// </summary>
    private void FireTestDetailsTestPropertiesChanged()
    {
      // Must name every test-backed property, or bindings keep stale values after a switch;
      // IsVisible is left out because it announces itself.
      OnPropertyChanged("FriendlyName");
      OnPropertyChanged("Description");
      OnPropertyChanged("TestType");
      OnPropertyChanged("Path");
      OnPropertyChanged("Owner");
      OnPropertyChanged("Priority");
      OnPropertyChanged("CustProperty1");
      OnPropertyChanged("CustProperty2");
      OnPropertyChanged("CustProperty3");
    }
  }
}
