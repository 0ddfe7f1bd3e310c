using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// A recorded test (.tstest): its steps, the element descriptors its steps and independent elements
    /// use, and its run options.
    /// </summary>
    [DataContract(Name = "WebAiiTest", Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/3.0.0")]
    [Serializable]
    public partial class Test : TestBase
    {
        private AutomationStepList _steps;
        private List<ElementDescriptor> _independentDescriptors;
        private bool _isManual;
        [NonSerialized]
        private TestResources _resources;
        [NonSerialized]
        private TestElementImageStore _elementImageStore;

        public Test()
        {
            Initialize();
        }

        /// <summary>
        /// A new test named after its file, at the given project-relative path.
        /// </summary>
        public Test(string name, string path)
            : this()
        {
            Name = name;
            Path = path;
            UniqueId = Guid.NewGuid();
        }

        /// <summary>
        /// A test read from an older (1.0.0) test file: what the test still keeps of it (its steps, elements, data
        /// binding, code behind and resource file).
        /// </summary>
        internal Test(BackwardsCompatibility.BackwardsCompatibleTestData data)
            : this(data.Name, data.Path)
        {
            Description = data.Description;
            Steps = data.Steps;
            IndependentDescriptors = data.IndependentDescriptors;
            if (data.DataInfo != null)
                DataInfo = data.DataInfo;
            HasCodeBehind = data.HasCodeBehind;
            TestClass = data.TestClass;
            TestAssembly = data.TestAssembly ?? string.Empty;
            TestAssemblyPath = data.TestAssemblyPath ?? string.Empty;
            ResourceFilePath = data.ResourceFilePath;
            OnDeserialized(new StreamingContext(StreamingContextStates.Other));
        }

        /// <summary>
        /// A test read from an older (2.0.0, 2012.1) test file: the members the test still has of the same meaning (its
        /// Quality Center, DOM state, HTML description, Silverlight-enabled and profiler server/benchmark members are left).
        /// </summary>
        internal Test(BackwardsCompatibility.BackwardsCompatibleTestData_2012_1 data)
            : this(data.Name, data.Path)
        {
            if (data.UniqueId != Guid.Empty)
                UniqueId = data.UniqueId;
            Description = data.Description;
            Steps = data.Steps;
            IndependentDescriptors = data.IndependentDescriptors;
            if (data.DataInfo != null)
                DataInfo = data.DataInfo;
            if (data.TestLinks != null)
                _testLinks = data.TestLinks;
            if (data.CurrentReferences != null)
                CurrentReferences = data.CurrentReferences;
            _customProperties = data.CustomProperties;
            _deploymentItems = data.DeploymentItems;
            TestType = data.TestType;
            IsManual = data.IsManual;
            IsTestFragment = data.IsTestFragment;
            Owner = data.Owner;
            Priority = data.Priority;
            CustomProperty1 = data.CustomProperty1;
            CustomProperty2 = data.CustomProperty2;
            CustomProperty3 = data.CustomProperty3;
            HasCodeBehind = data.HasCodeBehind;
            TestClass = data.TestClass;
            TestAssembly = data.TestAssembly ?? string.Empty;
            TestAssemblyPath = data.TestAssemblyPath ?? string.Empty;
            ResourceFilePath = data.ResourceFilePath;
            ProfilerResultsDirectory = data.ProfilerResultsDirectory;
            ProfilerConfigurationFilePath = data.ProfilerConfigurationFilePath;
            IsSilverlightApp = data.IsSilverlightApp;
            SilverlightAppWebUrl = data.SilverlightAppWebUrl;
            SilverlightAppLocalDirectory = data.SilverlightAppLocalDirectory;
            SilverlightAppRecordLocal = data.SilverlightAppRecordLocal;
            SilverlightAppOriginUri = data.SilverlightAppOriginUri;
            WpfAppPath = data.WpfAppPath;
            UseDefaultWpfAppPath = data.UseDefaultWpfAppPath;
            InheritParentDataSource = data.InheritParentDataSource;
            DisableDialogMonitoring = data.DisableDialogMonitoring;
            ReuseAppWindow = data.ReuseAppWindow;
            BrowserType = data.BrowserType;
            WebKitExecutionDelay = data.WebKitExecutionDelay;
            StopTestListOnFailure = data.StopTestListOnFailure;
            OnDeserialized(new StreamingContext(StreamingContextStates.Other));
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            Initialize();
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // The owner links are runtime links: restore them after reading.
            foreach (AutomationStepBase step in _steps)
                step.OwnerTest = this;
            foreach (ElementDescriptor descriptor in _independentDescriptors)
            {
                descriptor.OwnerTest = this;
                descriptor.IsIndependent = true;
            }
        }

        private void Initialize()
        {
            if (_steps == null)
                _steps = new AutomationStepList();
            if (_independentDescriptors == null)
                _independentDescriptors = new List<ElementDescriptor>();
            if (_testLinks == null)
                _testLinks = new System.Collections.ObjectModel.ObservableCollection<TestLinks.TestLinkBase>();
            if (CurrentReferences == null)
                CurrentReferences = new List<string>();
        }

        [DataMember(Name = "Steps")]
        [Browsable(false)]
        public AutomationStepList Steps
        {
            get { return _steps; }
            private set { _steps = value ?? new AutomationStepList(); }
        }

        /// <summary>
        /// Element descriptors the test keeps that no step owns (a step's target that was replaced).
        /// </summary>
        [DataMember(Name = "IndependentDescriptors")]
        [Browsable(false)]
        public List<ElementDescriptor> IndependentDescriptors
        {
            get { return _independentDescriptors; }
            private set { _independentDescriptors = value ?? new List<ElementDescriptor>(); }
        }

        public override bool IsManual
        {
            get { return _isManual; }
            set
            {
                if (_isManual != value)
                {
                    _isManual = value;
                    OnTestChanged();
                    OnPropertyChanged("IsManual");
                }
            }
        }

        /// <summary>
        /// The test has a code file (Name.tstest.cs or .vb) with its coded steps.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public bool HasCodeBehind { get; set; }

        /// <summary>
        /// Set while steps are renamed from the code-behind (the code service's sync of renamed coded steps).
        /// </summary>
        [Browsable(false)]
        public bool InStepRenameOperation { get; set; }

        /// <summary>
        /// Set while all the test's steps are deleted: the code-behind is parsed again once, after the last.
        /// </summary>
        [Browsable(false)]
        public bool InDeleteAllOperation { get; set; }

        /// <summary>
        /// The name a scheduled run gives the test's results (the scheduling service sets the test list's name).
        /// </summary>
        [Browsable(false)]
        public string ProjectName { get; set; }

        /// <summary>
        /// Whether the project's assembly must be built before the test runs: the test has code behind and a code file of
        /// its project is as new as the assembly (AssemblyName.dll in the output folder, bin by default) or newer.
        /// </summary>
        public bool NeedToCompile()
        {
            if (!HasCodeBehind || Project == null)
            {
                return false;
            }
            string binPath = Project.CompiledAssemblyPath;
            DateTime binDate = System.IO.File.GetLastWriteTime(binPath);
            return Project.GetCodeFiles(true).Any(file => System.IO.File.GetLastWriteTime(file) >= binDate);
        }

        /// <summary>
        /// Whether the test's data comes from its own grid when it binds to no other source (its data binding's
        /// DefaultToGrid, whose changes the test reports under this name).
        /// </summary>
        public bool DefaultToGrid
        {
            get { return DataInfo.DefaultToGrid; }
            set { DataInfo.DefaultToGrid = value; }
        }

        /// <summary>
        /// The fully qualified name of the class in the code-behind file.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public string TestClass { get; set; }

        /// <summary>
        /// The file name of the assembly the project's code compiles to (AssemblyName.dll); empty without code behind.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public string TestAssembly { get; set; } = string.Empty;

        /// <summary>
        /// The folder of TestAssembly (the project's output folder).
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public string TestAssemblyPath { get; set; } = string.Empty;

        /// <summary>
        /// The code-behind file (Name.tstest.cs, or .vb in a Visual Basic project), relative to the project folder.
        /// </summary>
        [Browsable(false)]
        public string CodeBehindFilePath
        {
            get { return Path + (Project != null && Project.ProjectLanguage == ArtOfTest.Common.Design.CodeGeneration.CodeGenerationLanguage.VisualBasic ? ".vb" : ".cs"); }
        }

        /// <summary>
        /// The profiler configuration the test runs with (a file path; empty without one).
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public string ProfilerConfigurationFilePath { get; set; }

        /// <summary>
        /// The profiler configuration the test runs with, read from ProfilerConfigurationFilePath; a new one (the
        /// defaults) when the test has none or it cannot be read.
        /// </summary>
        public ArtOfTest.WebAii.Design.Execution.Profiler.ProfilerMetadataConfigurationSet LoadProfilerConfiguration()
        {
            if (!string.IsNullOrEmpty(ProfilerConfigurationFilePath) && System.IO.File.Exists(ProfilerConfigurationFilePath))
            {
                var configuration = new ArtOfTest.Common.Design.FileHandler<ArtOfTest.WebAii.Design.Execution.Profiler.ProfilerMetadataConfigurationSet>()
                    .LoadFromDisk(ProfilerConfigurationFilePath);
                if (configuration != null)
                {
                    return configuration;
                }
            }
            return new ArtOfTest.WebAii.Design.Execution.Profiler.ProfilerMetadataConfigurationSet();
        }

        /// <summary>
        /// The folder the profiler writes the test's results to (a test list's run may point it elsewhere).
        /// </summary>
        [DataMember(Name = "ProfilerResultsDirectory", IsRequired = false)]
        [Browsable(false)]
        public string ProfilerResultsDirectory { get; set; }

        /// <summary>
        /// The assemblies the test's code references, loaded before a run when the test has no project.
        /// </summary>
        [DataMember(Name = "CurrentReferences", IsRequired = false)]
        [Browsable(false)]
        public List<string> CurrentReferences { get; set; }

        /// <summary>
        /// The test runs against a Silverlight application (its web page or its local folder).
        /// </summary>
        [DataMember(Name = "IsSilverlightApp", IsRequired = false)]
        [Browsable(false)]
        public bool IsSilverlightApp { get; set; }

        [DataMember(Name = "SilverlightAppWebUrl", IsRequired = false)]
        [Browsable(false)]
        public string SilverlightAppWebUrl { get; set; }

        [DataMember(Name = "SilverlightAppLocalDirectory", IsRequired = false)]
        [Browsable(false)]
        public string SilverlightAppLocalDirectory { get; set; }

        /// <summary>
        /// The web address (.xap) the out-of-browser application was installed from, read from its local folder's metadata
        /// by the Silverlight options dialog, which finds the application's folder again by it.
        /// </summary>
        [DataMember(Name = "SilverlightAppOriginUri", IsRequired = false)]
        [Browsable(false)]
        public string SilverlightAppOriginUri { get; set; }

        /// <summary>
        /// The Silverlight application is recorded from its local folder (out of the browser) rather than its web page.
        /// </summary>
        [DataMember(Name = "SilverlightAppRecordLocal", IsRequired = false)]
        [Browsable(false)]
        public bool SilverlightAppRecordLocal { get; set; }

        /// <summary>
        /// The WPF application the test launches; with UseDefaultWpfAppPath the run's settings give it instead.
        /// </summary>
        [DataMember(Name = "WpfAppPath", IsRequired = false)]
        [Browsable(false)]
        public string WpfAppPath { get; set; }

        /// <summary>
        /// WpfAppPath with its %VAR% references expanded from the process environment (null and "" pass through), as the
        /// WPF package's ribbon, tool bar and application dialog launch and look for it.
        /// </summary>
        [Browsable(false)]
        public string ExpandedWpfAppPath
        {
            get { return string.IsNullOrEmpty(WpfAppPath) ? WpfAppPath : Environment.ExpandEnvironmentVariables(WpfAppPath); }
        }

        [DataMember(Name = "UseDefaultWpfAppPath", IsRequired = false)]
        [Browsable(false)]
        public bool UseDefaultWpfAppPath { get; set; }

        /// <summary>
        /// The test as one test method of the language, its steps' code generated one way (it does not come back into the
        /// test): a WPF test's method launches its application, a web test's launches a browser when launchBrowser. The
        /// assemblies the steps need come back in requiredReferences.
        /// </summary>
        public System.CodeDom.CodeMemberMethod GenerateOneWayCode(ArtOfTest.Common.Design.CodeGeneration.CodeGenerationLanguage language,
            bool codePreview, UnitTestType unitTestType, string dataFileName, out List<string> requiredReferences, bool launchBrowser)
        {
            if (TestType == ArtOfTest.Common.Design.Extensibility.TestType.Wpf)
            {
                string appPath = UseDefaultWpfAppPath ? (Project != null ? Project.UserSettings.ExpandedDefaultWpfAppPath : null) : WpfAppPath;
                return ArtOfTest.Common.Design.CodeGeneration.CodeGenerator.GenerateTestMethod(this, language, unitTestType, codePreview, dataFileName, out requiredReferences, appPath);
            }

            return ArtOfTest.Common.Design.CodeGeneration.CodeGenerator.GenerateTestMethod(this, language, unitTestType, codePreview, dataFileName, out requiredReferences, launchBrowser);
        }

        /// <summary>
        /// The test, run as a step, takes its data from the test that runs it.
        /// </summary>
        [DataMember(Name = "InheritParentDataSource", IsRequired = false)]
        [Browsable(false)]
        public bool InheritParentDataSource { get; set; }

        [DataMember(Name = "DisableDialogMonitoring", IsRequired = false, EmitDefaultValue = false)]
        [Browsable(false)]
        public bool DisableDialogMonitoring { get; set; }

        /// <summary>
        /// A data-driven web test relaunches the browser after every ReuseAppWindow rows (0: never).
        /// </summary>
        [DataMember(Name = "ReuseAppWindow", IsRequired = false)]
        [Browsable(false)]
        public int ReuseAppWindow { get; set; }

        /// <summary>
        /// The browser the test runs in.
        /// </summary>
        [DataMember(Name = "BrowserType", IsRequired = false)]
        [Browsable(false)]
        public ArtOfTest.WebAii.Core.BrowserExecutionType BrowserType { get; set; }

        /// <summary>
        /// The delay (ms) the run waits between steps in a WebKit browser.
        /// </summary>
        [DataMember(Name = "WebKitExecutionDelay", IsRequired = false)]
        [Browsable(false)]
        public int WebKitExecutionDelay { get; set; }

        /// <summary>
        /// A failure of this test stops the test list it runs in.
        /// </summary>
        [DataMember(Name = "StopTestListOnFailure", IsRequired = false)]
        [Browsable(false)]
        public bool StopTestListOnFailure { get; set; }

        /// <summary>
        /// The test only runs as a step of other tests: the older IDE's test type reports it not runnable on its own.
        /// </summary>
        [DataMember(Name = "IsTestFragment", IsRequired = false, EmitDefaultValue = false)]
        [Browsable(false)]
        public bool IsTestFragment { get; set; }

        /// <summary>
        /// The properties the older IDE's test type keeps in the test (Owner, Priority, Timeout, IsFragment, Enabled,
        /// ExecId, TestId), as strings; stored under their older name VSProperties.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, string> CustomProperties
        {
            get { return _customProperties ?? (_customProperties = new Dictionary<string, string>()); }
        }

        [DataMember(Name = "VSProperties", IsRequired = false, EmitDefaultValue = false)]
        private Dictionary<string, string> _customProperties;

        /// <summary>
        /// The files the older IDE's run agent copies beside the test before it runs it (the project's assembly, the
        /// tests it runs as steps, their data files), relative to the test's folder (GetDeploymentItemRelativePath).
        /// </summary>
        [Browsable(false)]
        public List<string> DeploymentItems
        {
            get { return _deploymentItems ?? (_deploymentItems = new List<string>()); }
            set { _deploymentItems = value; }
        }

        [DataMember(Name = "DeploymentItems", IsRequired = false, EmitDefaultValue = false)]
        private List<string> _deploymentItems;

        /// <summary>
        /// A deployment item's path as the older IDE's run agent reads it from the test at testRelativePath: relative
        /// to that test's folder. itemPath is relative to the project folder (a test run as a step, a data file) or
        /// rooted (the project's assembly in its output folder). For "Tests\Login\a.tstest", "Data\x.xls" gives
        /// "..\..\Data\x.xls".
        /// </summary>
        internal string GetDeploymentItemRelativePath(string itemPath, string testRelativePath)
        {
            char[] separators = { '\\', '/' };
            string root = ProjectRootPath;
            string[] item = System.IO.Path.Combine(root, itemPath).Split(separators, StringSplitOptions.RemoveEmptyEntries);
            string[] test = System.IO.Path.Combine(root, testRelativePath).Split(separators, StringSplitOptions.RemoveEmptyEntries);

            // The folders both paths share are left out; each other folder of the test's is climbed back out of.
            int testFolders = test.Length - 1;
            int common = 0;
            while (common < testFolders && common < item.Length - 1
                && string.Equals(item[common], test[common], StringComparison.OrdinalIgnoreCase))
            {
                common++;
            }
            return string.Join("\\", Enumerable.Repeat("..", testFolders - common).Concat(item.Skip(common)));
        }

        /// <summary>
        /// The test's resource file (Name.resx), relative to the project folder.
        /// </summary>
        [Browsable(false)]
        public string ResourceFilePath { get; set; }

        /// <summary>
        /// The test's element image store (Name.imgstore), relative to the project folder; a test read from its file
        /// alone (not through the project's tests provider, which sets it) has the one beside it.
        /// </summary>
        [Browsable(false)]
        public string ElementImageStoreFilePath
        {
            get { return _elementImageStoreFilePath ?? (string.IsNullOrEmpty(Path) ? null : System.IO.Path.ChangeExtension(Path, "imgstore")); }
            set { _elementImageStoreFilePath = value; }
        }

        private string _elementImageStoreFilePath;

        /// <summary>
        /// The resources kept in ResourceFilePath.
        /// </summary>
        [Browsable(false)]
        public TestResources Resources
        {
            get { return _resources ?? (_resources = new TestResources(this)); }
        }

        /// <summary>
        /// The element images kept in ElementImageStoreFilePath.
        /// </summary>
        [Browsable(false)]
        public TestElementImageStore ElementImageStore
        {
            get { return _elementImageStore ?? (_elementImageStore = new TestElementImageStore(this)); }
        }

        /// <summary>
        /// True when the test changed since it was loaded or saved: its light test is marked dirty until Save All
        /// writes it.
        /// </summary>
        [Browsable(false)]
        public bool IsDirty
        {
            get { return this.IsTestDirty(); }
        }

        /// <summary>
        /// The test's file could not be read: the test stands for it by its name and path only (the older IDE's test
        /// type refuses to open it).
        /// </summary>
        [Browsable(false)]
        public bool InError { get; set; }

        /// <summary>
        /// Set while the test is open in an editor of the older IDE.
        /// </summary>
        [Browsable(false)]
        public bool IsUILoaded { get; set; }

        /// <summary>
        /// Tells the steps that use the renamed element descriptor to refresh their descriptions.
        /// </summary>
        public void NotifyElementNameChange(ElementDescriptor descriptor)
        {
            foreach (AutomationStepBase step in _steps.DepthFirstRecursion())
                step.NotifyElementNameChange(descriptor);
        }

        /// <summary>
        /// The element branches (page, frame, region, element) of the elements the test's steps use and of its
        /// independent elements, one per element.
        /// </summary>
        public ElementNode[] GetElementNodes()
        {
            var descriptors = new List<ElementDescriptor>();
            foreach (AutomationStepBase step in _steps.DepthFirstRecursion())
            {
                if (step.AutoStep != null)
                    descriptors.AddRange(step.AutoStep.ElementDescriptors.Values);
            }
            descriptors.AddRange(_independentDescriptors);

            return descriptors.Distinct().Select(d => d.GetBranch()).Where(node => node != null).ToArray();
        }

        /// <summary>
        /// Resources are only read here (no step of this version adds any): nothing to write.
        /// </summary>
        public override void SaveResources(bool clearResources)
        {
        }

        /// <summary>
        /// This test (when asked for) and the tests it runs as steps (read from their paths under basePath), each
        /// once: testReferences holds the paths already visited so that tests calling each other end the walk.
        /// </summary>
        internal override IEnumerable<TestBase> GetChildTestsRecursively(string basePath, bool includeThisTest, Predicate<TestBase> predicate, List<string> testReferences)
        {
            if (testReferences.Contains(Path, StringComparer.OrdinalIgnoreCase))
                yield break;
            testReferences.Add(Path);
            if (includeThisTest && predicate(this))
                yield return this;
            foreach (AutomationStepBase step in _steps.DepthFirstRecursion())
            {
                var testAsStep = step.AutoStep as IntrinsicTranslators.Descriptors.ExecuteTestActionDescriptor;
                if (testAsStep == null || string.IsNullOrEmpty(testAsStep.TestPath))
                    continue;
                Test child = Project.LoadTest(System.IO.Path.Combine(basePath, testAsStep.TestPath));
                if (child == null)
                    continue;
                foreach (TestBase test in child.GetChildTestsRecursively(basePath, true, predicate, testReferences))
                    yield return test;
            }
        }

        /// <summary>
        /// The tests this test runs as steps are found through the test-as-step descriptors of the intrinsic
        /// translators; a recorded test itself holds no path of its own to fix.
        /// </summary>
        internal override void FixChildrenForRenamedTest(string oldTestPath, string newTestPath)
        {
        }
    }
}
