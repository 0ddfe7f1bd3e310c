using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Data;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.ProjectModel.TestLinks;
using Telerik.TestStudio.Interfaces.Storage;

namespace ArtOfTest.Common.Design.ProjectModel
{
  /// <summary>
  /// A test entity that defines tests and data bindings.
  /// </summary>
  [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/3.0.0")]
  [Serializable]
  public abstract class TestBase : IExtensibleDataObject, INotifyPropertyChanged, IDataTransport
  {
    #region Fields
    /// <summary>
    /// The three custom values are compared ordinally, so a change that differs only in case still
    /// raises the change events.
    /// </summary>
    string _customProperty1;
    string _customProperty2;
    string _customProperty3;
    DataInfo _dataInfo;
    /// <summary>
    /// Defaults to false, which silences OnTestChanged until it is set.
    /// </summary>
    bool _fireTestChanged;
    protected ObservableCollection<TestLinkBase> _testLinks;

    bool _markDirtyOnLoad;
    string _name;
    string _owner;
    string _path;
    int _priority;
    /// <summary>
    /// The project and view are runtime links. They are excluded from binary serialization and are
    /// not restored with the test.
    /// </summary>
    [NonSerialized]
    WebAii.Design.ProjectModel.Project _project;
    string _projectRelativePath;
    string _solutionPath;
    TestType _testType;
    [NonSerialized]
    WebAii.Design.UI.ITestExplorerView _testView;
    Guid _uniqueId;
    string _description = string.Empty;
    #endregion Fields

    #region Constructor and Initialization
    /// <summary>
    /// Constructor
    /// </summary>
    protected TestBase() {}

    #endregion Constructor and Initialization

    #region Events
    /// <summary>
    /// Notification that some aspect of this test changed
    /// </summary>
    [field: NonSerialized] public event EventHandler TestChanged;
    #endregion Events

    #region Public Properties
    /// <summary>
    /// User defined value
    /// </summary>
    [DataMember(Name = "CustomProperty1", IsRequired = false, EmitDefaultValue = false)]
    [Category("Misc")]
    [Description("User-defined value")]
    [Filterable]
    public string CustomProperty1
    {
      get { return _customProperty1; }
      set
      {
        if (!string.Equals(_customProperty1, value, StringComparison.Ordinal))
        {
          _customProperty1 = value;
          OnTestChanged();
          OnPropertyChanged("CustomProperty1");
        }
      }
    }

    /// <summary>
    /// User defined value
    /// </summary>
    [DataMember(Name = "CustomProperty2", IsRequired = false, EmitDefaultValue = false)]
    [Category("Misc")]
    [Description("User-defined value")]
    [Filterable]
    public string CustomProperty2
    {
      get { return _customProperty2; }
      set
      {
        if (!string.Equals(_customProperty2, value, StringComparison.Ordinal))
        {
          _customProperty2 = value;
          OnTestChanged();
          OnPropertyChanged("CustomProperty2");
        }
      }
    }

    /// <summary>
    /// User defined value
    /// </summary>
    [DataMember(Name = "CustomProperty3", IsRequired = false, EmitDefaultValue = false)]
    [Category("Misc")]
    [Description("User-defined value")]
    [Filterable]
    public string CustomProperty3
    {
      get { return _customProperty3; }
      set
      {
        if (!string.Equals(_customProperty3, value, StringComparison.Ordinal))
        {
          _customProperty3 = value;
          OnTestChanged();
          OnPropertyChanged("CustomProperty3");
        }
      }
    }

    /// <summary>
    /// Links to other tests
    /// </summary>
    [Browsable(false)]
    [DataMember]
    public ObservableCollection<TestLinkBase> TestLinks
    {
      get { return _testLinks; }
    }

    /// <summary>
    /// The getter creates a DataInfo on first access, so this property never returns null.
    /// </summary>
    [DataMember(Name = "DataInfo")]
    [Browsable(false)]
    public DataInfo DataInfo
    {
      get
      {
        if (_dataInfo == null)
        {
          _dataInfo = new DataInfo();
          _dataInfo.PropertyChanged += _dataInfo_PropertyChanged;
        }

        return _dataInfo;
      }
      set
      {
        if (_dataInfo != null)
        {
          // Unsubscribing the old instance stops it from raising notifications through this test
          // after it is replaced. The setter raises no change events itself.
          _dataInfo.PropertyChanged -= _dataInfo_PropertyChanged;
        }

        _dataInfo = value;

        if (_dataInfo != null)
        {
          _dataInfo.PropertyChanged += _dataInfo_PropertyChanged;
        }
      }
    }

    /// <summary>
    /// Maps DataInfo property names to this test's property names. DataRangeString becomes
    /// DataRange and DataProvider becomes Source. A DataType change also raises IsDataDriven
    /// because that value is derived from it. These forwarded changes do not raise TestChanged.
    /// </summary>
    void _dataInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if ("DataType".Equals(e.PropertyName, StringComparison.Ordinal))
      {
        OnPropertyChanged("IsDataDriven");
        OnPropertyChanged("DataType");
      }
      else if ("DataEnabled".Equals(e.PropertyName, StringComparison.Ordinal))
      {
        OnPropertyChanged("DataEnabled");
      }
      else if ("HasBuiltInGrid".Equals(e.PropertyName, StringComparison.Ordinal))
      {
        OnPropertyChanged("HasBuiltInGrid");
      }
      else if ("DefaultToGrid".Equals(e.PropertyName, StringComparison.Ordinal))
      {
        OnPropertyChanged("DefaultToGrid");
      }
      else if ("DataRangeString".Equals(e.PropertyName, StringComparison.Ordinal))
      {
        OnPropertyChanged("DataRange");
      }
      else if ("DataProvider".Equals(e.PropertyName, StringComparison.Ordinal))
      {
        OnPropertyChanged("Source");
      }
    }

    /// <summary>
    /// Internal copy of DataEnabled
    /// </summary>
    internal bool IsDataEnabled
    {
      get { return DataEnabled; }
    }

    /// <summary>
    /// Whether the test is data driven or not
    /// </summary>
    [Category("Data")]
    [Description("Whether the test is data driven or not")]
    public bool IsDataDriven
    {
      // This reads DataInfo, so it creates and subscribes to a DataInfo on first access.
      get { return (DataInfo.DataType != TestDataType.None); }
    }

    /// <summary>
    /// Whether dats driven testing is enabled
    /// </summary>
    [Category("Data")]
    [Description("Whether data driven testing is enabled (if test is bound to a source)")]
    public bool DataEnabled
    {
      get { return DataInfo.DataEnabled; }
      set
      {
        if (DataInfo.DataEnabled != value)
        {
          DataInfo.DataEnabled = value;
          OnTestChanged();
          OnPropertyChanged("DataEnabled");
        }
      }
    }

    /// <summary>
    /// Data Range within a data source defines what rows or part of the rows
    /// are being executed
    /// </summary>
    [Category("Data")]
    [Description("Defines a data range to execute within the datasource set on data driven test. Range is 1 based. (Format: 'StartRow:EndRow' [i.e. '3:5' ]   or 'SingleRow' or ':3' (first three) or '3:' (three to end))")]
    public string DataRange
    {
      get { return DataInfo.DataRangeString; }
      set
      {
        // The value is parsed into a throwaway DataRange only to validate it, and the parser's
        // message is discarded. Valid forms include "3:5", "4", ":3" and "3:".
        var range = new DataRange();
        string msg;
        if (range.SetRange(value, out msg))
        {
          DataInfo.DataRangeString = value;
          OnTestChanged();
          OnPropertyChanged("DataRange");
        }
        else
        {
          // Callers that set this from stored data must expect this exception.
          throw new ArgumentException(string.Format("DataRange value '{0}' is not valid!", value));
        }
      }
    }

    /// <summary>
    /// Type of data source
    /// </summary>
    [Category("Data")]
    [Description("The data source type associated with this test")]
    public TestDataType DataType
    {
      get { return DataInfo.DataType; }
    }

    /// <summary>
    /// Source of the data if the data is from a data source
    /// </summary>
    [Category("Data")]
    [Description("The data source bound to this test")]
    public string Source
    {
      get { return DataInfo.DataProvider; }
    }
    /// <summary>
    /// Test description
    /// </summary>
    [Category("Attributes")]
    [Description("Description of this test")]
    [DataMember(Name = "Description")]
    public string Description
    {
      get { return _description; }
      set
      {
        if (_description != value)
        {
          _description = value;
          OnTestChanged();
          OnPropertyChanged("Description");
        }
      }
    }

    /// <summary>
    /// Test name
    /// </summary>
    [ParenthesizePropertyName]
    [Description("The name of this test case")]
    [DataMember]
    [ReadOnly(true)]
    [Category("Attributes")]
    [Filterable]
    public string Name
    {
      get { return _name; }
      set
      {
        // Name raises PropertyChanged before TestChanged. Most of the other setters raise them the
        // other way round.
        if (_name != value)
        {
          _name = value;
          OnPropertyChanged("Name");
          OnTestChanged();
        }
      }
    }

    /// <summary>
    /// Test owner
    /// </summary>
    [Category("Attributes")]
    [Description("This test case's owner")]
    [DataMember(Name = "Owner", IsRequired = false)]
    [Filterable]
    public string Owner
    {
      get { return _owner; }
      set
      {
        if (!string.Equals(_owner, value))
        {
          _owner = value;
          OnTestChanged();
          OnPropertyChanged("Owner");
        }
      }
    }

    /// <summary>
    /// Path to folder containing test.
    /// </summary>
    [ParenthesizePropertyName]
    [Category("Attributes")]
    [Description("The test file path relative to the project")]
    [DataMember(Name = "Path")]
    [ReadOnly(true)]
    [Filterable]
    public string Path
    {
      get { return _path; }
      set
      {
        if (_path != value)
        {
          _path = value;
          OnPropertyChanged("Path");
          OnTestChanged();
        }
      }
    }

    /// <summary>
    /// Test case priority
    /// </summary>
    [Category("Attributes")]
    [Description("This test case's priority")]
    [DataMember(Name = "Priority", IsRequired = false)]
    [Filterable]
    public int Priority
    {
      get { return _priority; }
      set
      {
        if (_priority != value)
        {
          _priority = value;
          OnTestChanged();
          OnPropertyChanged("Priority");
        }
      }
    }

    /// <summary>
    /// Type of test
    /// </summary>
    [Browsable(false)]
    [DataMember(Name = "TestType", IsRequired = false)]
    public TestType TestType
    {
      get { return _testType; }
      set
      {
        if (_testType != value)
        {
          _testType = value;
          OnTestChanged();
          OnPropertyChanged("TestType");
        }
      }
    }

    /// <summary>
    /// Unique Id of the test - generated by TestStudio.
    /// </summary>
    [Browsable(true)]
    [Category("Attributes")]
    [Description("The test case unique identifier generated by Test Studio.")]
    [DataMember(Name = "UniqueId", IsRequired = false)]
    public Guid UniqueId
    {
      get { return _uniqueId; }
      internal set
      {
        if (_uniqueId != value)
        {
          _uniqueId = value;
          OnTestChanged();
          OnPropertyChanged("UniqueId");
        }
      }
    }

    /// <summary>
    /// Resolve binary incompatibilities with TRC
    /// </summary>
    [DataMember(Name = "Id", IsRequired = false)]
    [Browsable(false)]
    public Guid Id
    {
      // This is an alias of UniqueId with the same backing field, so setting Id raises the
      // UniqueId change events.
      get { return UniqueId; }
      set { UniqueId = value; }
    }

    [Browsable(false)]
    [DataMember(Name = "ProjectId", IsRequired = false)]
    public Guid ProjectId { get; set; }

    /// <summary>
    /// Serialization always writes 200. The private setter drops whatever value is read back.
    /// </summary>
    [DataMember(Name = "Version")]
    internal int Version
    {
      get { return 200; }
      private set { }
    }

    /// <summary>
    /// Shared with derived types so they can mute TestChanged during bulk updates, as RenameTest
    /// does.
    /// </summary>
    protected internal bool FireTestChanged { get { return _fireTestChanged; } set { _fireTestChanged = value; } }

    /// <summary>
    /// If true, item will be dirtied on load.
    /// </summary>
    internal bool MarkDirtyOnLoad { get { return _markDirtyOnLoad; } set { _markDirtyOnLoad = value; } }

    /// <summary>
    /// Test must set reference to enclosing project
    /// </summary>
    internal protected virtual WebAii.Design.ProjectModel.Project Project
    {
      get { return _project; }
      set
      {
        _project = value;
        // Assigning null clears the project but keeps the cached solution path, relative path and
        // ProjectId from the previous project.
        if (_project != null)
        {
          _projectRelativePath = _project.VsProjectPath;
          _solutionPath = _project.SolutionPath;
          ProjectId = _project.Id;
        }
      }
    }

    /// <summary>
    /// Test need reference to Test View
    /// </summary>
    [Browsable(false)]
    internal protected WebAii.Design.UI.ITestExplorerView TestView
    {
      get { return _testView; }
      set { _testView = value; }
    }
    #endregion Public Properties

    #region Protected/Internal Methods

    /// <summary>
    /// This strips only the test file extension and keeps the folder part: "Suite\Login.tstest"
    /// gives "Suite\Login". The match is case-sensitive, and a null Path throws.
    /// </summary>
    internal string GetNameIncludingFolder()
    {
      string name = _path;
      if (name.EndsWith(".tstest"))
      {
        name = name.Remove(name.LastIndexOf(".tstest"), ".tstest".Length);
      }
      else if (name.EndsWith(".aii"))
      {
        name = name.Remove(name.LastIndexOf(".aii"), ".aii".Length);
      }
      return name;
    }

    /// <summary>
    /// The self test is excluded, every test is accepted, and the unresolved references collected
    /// in the new list are discarded.
    /// </summary>
    internal IEnumerable<TestBase> GetChildTestsRecursively(string basePath)
    {
      return GetChildTestsRecursively(basePath, false);
    }

    internal IEnumerable<TestBase> GetChildTestsRecursively(string basePath, bool includeThisTest)
    {
      return GetChildTestsRecursively(basePath, includeThisTest, (t) => true, new List<string>());
    }

    /// <summary>
    /// Return test text document's full path.
    /// </summary>
    /// <returns>
    /// Full path cannot contain a subpart that is greater than 259 characters.
    /// </returns>
    internal protected string GetFullPath()
    {
      // With no project this returns an empty string, not a relative path.
      if (Project == null)
      {
        return string.Empty;
      }
      // Path.Combine returns Path unchanged if Path is rooted, and it throws if Path is null.
      return System.IO.Path.Combine(Project.ProjectFullPath, Path);
    }

    /// <summary>
    /// Return test text document's full path.
    /// </summary>
    /// <returns>
    /// Full path cannot contain a subpart that is greater than 259 characters.
    /// </returns>
    internal protected string GetFullPath(WebAii.Design.ProjectModel.Project project)
    {
      // Unlike the parameterless overload, there is no null guard here, so a null project throws.
      return System.IO.Path.Combine(project.ProjectFullPath, Path);
    }

    /// <summary>
    /// Fire and event indicating that the test changed
    /// </summary>
    internal protected void OnTestChanged()
    {
      // FireTestChanged starts false, so no TestChanged event is raised until something turns it
      // on.
      if (!FireTestChanged) return;

      // The handler is copied to a local so that a subscriber removed on another thread between
      // the null check and the call cannot cause a null invocation.
      EventHandler h = TestChanged;
      if (h != null)
      {
        h(this, new EventArgs());
      }
    }

    /// <summary>
    /// This uses the paths cached when Project was set, so it still works after Project is cleared.
    /// GetDirectoryName drops the final segment: "C:\Work" plus "Proj\Proj.file" gives
    /// "C:\Work\Proj". If either cached path is empty, it falls back to the live project or returns
    /// an empty string.
    /// </summary>
    internal string ProjectRootPath
    {
      get
      {
        //if we don't have information about relative paths, we won't be able to access test file and resources
        if (string.IsNullOrEmpty(_solutionPath) || string.IsNullOrEmpty((_projectRelativePath)))
        {
          return Project != null ? Project.ProjectFullPath : string.Empty;
        }
        else
          return System.IO.Path.GetDirectoryName(System.IO.Path.Combine(_solutionPath, _projectRelativePath));
      }
    }
    #endregion Protected/Internal Methods

    #region Implementation of IExtensibleDataObject

    /// <summary>
    /// This holds members that the contract does not know, so they survive a load and save. It is
    /// not kept by binary serialization.
    /// </summary>
    [NonSerialized]
    ExtensionDataObject _extensionDataObject;

    ExtensionDataObject IExtensibleDataObject.ExtensionData
    {
      get { return _extensionDataObject; }
      set { _extensionDataObject = value; }
    }

    #endregion

    #region Abstract Methods

    /// <summary>
    /// Recursively traverse through all test links to get child tests.
    /// </summary>
    /// <param name="basePath">Project base path</param>
    /// <param name="includeThisTest">if true return test, other than this test as a child</param>
    /// <param name="predicate">filter</param>
    /// <param name="testReferences">reference to list of test references not found</param>
    internal abstract IEnumerable<TestBase> GetChildTestsRecursively(string basePath, bool includeThisTest, Predicate<TestBase> predicate, List<string> testReferences);

    /// <summary>
    /// Because of the linking to objects type handling, sometimes the test paths are not fully up-to-date
    /// to reflect a previous rename command. The implementer should fix children properties after a test rename
    /// </summary>
    internal abstract void FixChildrenForRenamedTest(string oldTestPath, string newTestPath);

    /// <summary>
    /// Gets if the test is manual or not.
    /// </summary>
    [DataMember(Name = "IsManual")]
    [Description(
      "Switch from manual to automated or back to let Test Studio execute the test with the manual or the automated tests runner."
      )]
    public abstract bool IsManual { get; set; }

    /// <summary>
    /// Saves resource files into the resource store
    /// </summary>
    /// <param name="clearResources">If true, all resources will be cleared. If false, only new resources will be saved.</param>
    public abstract void SaveResources(bool clearResources);

    #endregion Abstract Methods

    #region Implementation of INotifyPropertyChanged

    /// <summary>
    /// Subscribers are not serialized with the test. After binary deserialization this event starts
    /// empty.
    /// </summary>
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName)
    {
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
      {
        handler(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// The old path is captured before Path changes because FixChildrenForRenamedTest needs both
    /// paths. TestChanged is switched off while Name changes so a rename raises it once, from the
    /// Path setter, while PropertyChanged still fires for both Name and Path. For
    /// "Suite\Login.tstest" the new Name is "Login".
    /// </summary>
    internal virtual void RenameTest(string testNewRelativePath)
    {
      string oldTestRelativePath = Path;

      FireTestChanged = false;
      Name = System.IO.Path.GetFileNameWithoutExtension(testNewRelativePath);
      // This sets FireTestChanged to true even if it was false on entry, so TestChanged events are
      // on after any rename.
      FireTestChanged = true;

      Path = testNewRelativePath;

      //now fix test link path
      FixChildrenForRenamedTest(oldTestRelativePath, testNewRelativePath);
    }

    /// <summary>
    /// Loads resources using different loaders if applicable (resource store or CLR bindings)
    /// </summary>
    internal virtual void LoadResources()
    {
      //no resources to be loaded for tests based on code
    }

    /// <summary>
    /// Updates resource paths when the test location changes.
    /// </summary>
    /// <param name="testDirectory"></param>
    internal virtual void UpdateResourcePaths(string testDirectory)
    {
      //no resource files to be updated for tests based on code
    }

    internal virtual TestBaseUserProperties GetUserProperties()
    {
      var props = new TestBaseUserProperties(this);

      return props;
    }

    /// <summary>
    /// Setters run in this order and each one raises its own events. An invalid DataRange throws,
    /// so Description, Owner and Priority are then left unchanged.
    /// </summary>
    internal virtual void SetUserProperties(TestBaseUserProperties props)
    {
      CustomProperty1 = props.CustomProperty1;
      CustomProperty2 = props.CustomProperty2;
      CustomProperty3 = props.CustomProperty3;

      DataEnabled = props.DataEnabled;
      DataRange = props.DataRange;

      Description = props.Description;
      Owner = props.Owner;
      Priority = props.Priority;
    }
    #endregion
  }
}
