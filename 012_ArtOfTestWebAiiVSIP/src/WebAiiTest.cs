namespace ArtOfTest.WebAiiVSIP
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.Xml;
    using Microsoft.VisualStudio.TestTools.Common;
    using Microsoft.VisualStudio.TestTools.Common.Xml;
    using Microsoft.VisualStudio.TestTools.Exceptions;
    using Common.Design;
    using ArtOfTest.WebAii;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.CodeGeneration;
    using ArtOfTest.WebAii.Design.ProjectModel;
    using ArtOfTest.WebAii.Design.UI;
    using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
    using ArtOfTest.WebAiiVSIP.ProjectModel;
    using ArtOfTest.Common.Design.Data;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.Common.Design.UI;

    [Serializable]
    [Guid("c4241296-3c6e-46b1-bf92-e0bd3e0eb017")]
    internal sealed partial class WebAiiTest : TestElement, IXmlTestStore, IXmlTestStoreCustom, IWebAiiTest
    {
        #region Fields

        internal static readonly Guid Guid = new Guid("c4241296-3c6e-46b1-bf92-e0bd3e0eb017");
        internal static readonly TestType WebAiiTestType = new TestType(Guid);
        [NonSerialized]
        private WebAiiTestCode _testCode;
        /// <summary>
        /// very important: We don't want to serialize within MSTestv2 stuff
        /// </summary>
        [NonPersistable]
        private Test _test;
        private bool _isMSTest;
        [NonSerialized]
        private DateTime _lastModified;
        [NonSerialized]
        private string _checksum;
        private bool _noTestLoaded;
        public const string XmlNamespaceUri = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0";

        #endregion Fields

        #region Constructors

        public WebAiiTest()
        {
            // The parameterless constructor creates an element with no underlying Test. Every
            // property that reads _test must check _noTestLoaded first and fall back to the base
            // TestElement.
            _noTestLoaded = true;
        }

        /// <summary>
        /// Look at the XmlTestStore.LoadTestElement for where this is called.
        /// </summary>
        /// <param name="testPath"></param>
        internal WebAiiTest(string testPath)
            : base(Path.GetFileNameWithoutExtension(testPath), "WebAii Testcase", testPath)
        {
            try
            {
                _noTestLoaded = false;
                m_name = Path.GetFileNameWithoutExtension(testPath);

                // In EntLite the test is loaded straight from the project. In other SKUs, or if
                // that returns null, the VS project creates or loads it. bCreatedNewTest is only
                // set by the second call and otherwise stays true.
                if (Orchestrator.Current.SKU == DesignSKU.EntLite)
                {
                    _test = Project.LoadTest(testPath);
                }

                bool bCreatedNewTest = true;
                if (_test == null)
                {
                    _test = WebAiiVSIP.Instance.VsProject.CreateOrLoadTest(testPath, out bCreatedNewTest);
                }

                // A test that failed to load is kept in error state and skips property loading,
                // code-behind loading and the duplicate-id check.
                if (_test.InError == false)
                {
                    PrepareLoad();

                    if (bCreatedNewTest == false)
                    {
                        // Check the list of tests, if we have one with the same id, this
                        // is most likely a copy and someone didn't delete the extra ids
                        // If so, to keep same behavior as the old MSTest we should copy
                        // this as a different test.
                        foreach (ITestElement t in WebAiiVSIP.Instance.WebAiiTests)
                        {
                            // Only an id clash with a different name or storage path is treated as
                            // a copy and given a fresh Guid. A match on the same name and storage
                            // path is kept, and so is a rename, which keeps its id.
                            if (Id == t.Id)
                            {
                                if (!(Name.Equals(t.Name, StringComparison.OrdinalIgnoreCase))
                                    || !(Storage.Equals(t.Storage, StringComparison.OrdinalIgnoreCase)))
                                {
                                    // This test case is a copy, and not just a simple rename
                                    // if this was a name change, we will continue to use the
                                    // same Id the user wants to change the Id if they want
                                    TestId newId = new TestId(Guid.NewGuid());
                                    // Reset its id
                                    m_id = newId;
                                    // Both the base field and the underlying test's UniqueId must
                                    // carry the new id. Otherwise the Id getter, which reads
                                    // _test.UniqueId, would still return the duplicate.
                                    Id = newId;
                                }
                            }
                        }
                    }

                    if (Orchestrator.Current.SKU != DesignSKU.EntLite)
                    {
                        // Code-behind and assembly lookups depend on the VS project system, so
                        // they run only outside EntLite.
                        LoadCodeBehind();

                        // Make sure we are referencing the necessary library at least once
                        // (this is done to catch incorrect configurations)
                        if (_test.Project != null
                            && !((Project)_test.Project).ChecksOnLoadPerformed)
                        {
                            // Missing references are checked once per project. The flag on the
                            // project stops every later test in that project from repeating the
                            // check.
                            WebAiiVSIP.Instance.VsProject.CheckForMissingReferences(VSProjHelper.GetOwnerProject(testPath));
                            ((Project)_test.Project).ChecksOnLoadPerformed = true;
                        }

                        InitAssemblyProperties();

                        // Will Refresh as well all tests (since un selected tests may have code behinds)
                        if (!bCreatedNewTest
                            && Orchestrator.Current.ElementsExplorer != null
                            && Orchestrator.Current.Project != null)
                        {
                            Orchestrator.Current.ElementsExplorer.RefreshElements();
                        }
                    }

                    // The test class name is taken from the code-behind whenever one was parsed,
                    // even if the test is not yet marked HasCodeBehind.
                    if (_testCode != null)
                    {
                        _test.TestClass = _testCode.FullyQualifiedClassName;
                    }

                    if (_test.HasCodeBehind)
                    {
                        // An empty TestAssembly means the assembly properties were never filled in
                        // for this code-behind, so they are set here.
                        if (_testCode != null
                            && _test.TestAssembly == string.Empty)
                        {
                            InitializeCodeBehindProperties();
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                Utils.LogError(ComponentType.WebAiiVSIP, "WebAiiTestConstructor", exp.ToString());

                // A test that loaded but then failed partway is removed from its project so it
                // does not appear in the list. A test in error state is left in place.
                if (_test != null && _test.InError == false)
                {
                    // If we didn't want to load for lack of a better name, fine,
                    // but anything else, don't want to see the test in the list
                    ((Project)_test.Project).Tests.Remove(_test);
                }    

                // We can't load this one
                if(exp is ErrorReadingStorageException)
                {
                    throw exp;
                }
            }
        }

        internal WebAiiTest(WebAiiTest copy) : base(copy)
        {
            // The clone shares the same Test and code-behind objects as the source; they are not
            // copied.
            _noTestLoaded = copy._noTestLoaded;
            _test = copy.TestCase;
            _testCode = copy._testCode;
            _isMSTest = copy._isMSTest;
            _checksum = copy._checksum;
            _lastModified = copy._lastModified;
            // Priority is pushed into the shared Test only when one exists, because _test is null
            // for an unloaded element.
            if (!_noTestLoaded)
            {
                _test.Priority = copy.Priority;
            }
        }

        #endregion Constructors

        #region Properties

        [PropertyWindow]
        [ReadOnly(true)]//Name should not be changed here.
        [VisibleProperty]
        public override string Name
        {
            get
            {
                if (_noTestLoaded)
                {
                    return base.Name;
                }
                return _test.Name;
            }
        }

        [PropertyWindow]
        [VisibleProperty]
        public override string Description
        {
            get
            {
                if (_noTestLoaded)
                {
                    return base.Description;
                }
                return _test.Description;
            }
            set
            {
                _test.Description = value;
            }
        }

        [PropertyWindow]
        [VisibleProperty]
        public override string Owner
        {
            get
            {
                if (_noTestLoaded)
                {
                    return base.Owner;
                }
                return _test.Owner;
            }
            set
            {
                _test.Owner = value;
            }
        }

        [PropertyWindow]
        [VisibleProperty]
        public int Priority
        {
            get
            {
                if (_noTestLoaded)
                {
                    return base.Priority;
                }

                // Wasn't read from metadata (or represents) older MSTest that we can't add customprops to
                // to add metadata for it!
                if (base.Priority != _test.Priority)
                {
                    _test.Priority = base.Priority;
                }

                return _test.Priority;
            }
            set
            {
                // Both stores are written so the getter's reconciliation finds them equal.
                base.Priority = value;
                _test.Priority = value;
            }
        }

        public TestId Id
        {
            get
            {
                if (_noTestLoaded)
                {
                    return base.Id;
                }

                // If not loaded (LT Mode, where it can't identified itself with an ID yet)
                if (_test.UniqueId.Equals(Guid.Empty))
                {
                    return base.Id;
                }
                return new TestId(_test.UniqueId);
            }
            set
            {
                // The setter writes only to the underlying Test, so it throws if no test is
                // loaded.
                _test.UniqueId = value.Id;
            }
        }

        public override DeploymentItemCollection DeploymentItems
        {
            get
            {
                if (!_noTestLoaded)
                {
                    // Reading this property rebuilds the deployment list, which can touch the VS
                    // project and the file system.
                    UpdateDeploymentItems();
                }
                return m_deploymentItems;
            }
        }

        private void UpdateDeploymentItems()
        {
            // We will always add the dll that belongs to this project
            string dep = GetDeploymentItemRelativePath(Path.Combine(_test.TestAssemblyPath, _test.TestAssembly), _test.Path);
            if (!_test.DeploymentItems.Contains(dep))
            {
                _test.DeploymentItems.Add(dep);
            }

            string dep2;
            if (Orchestrator.Current.SKU != DesignSKU.EntLite)
            {
                // The output folder or file name may have changed since the item was added. If the
                // recomputed path differs (ignoring case), the old entry is replaced, so at most
                // one assembly entry is kept.
                InitAssemblyProperties();
                dep2 = GetDeploymentItemRelativePath(Path.Combine(_test.TestAssemblyPath, _test.TestAssembly), _test.Path);
                if (!dep.Equals(dep2, StringComparison.OrdinalIgnoreCase))
                {
                    _test.DeploymentItems.Remove(dep);
                    _test.DeploymentItems.Add(dep2);
                }
            }

            // Now, recursive walk the test and figure out its dependencies complete tree
            string rootDir = string.Empty;
            // Builds one "..\" per backslash in the test's relative path, so rootDir climbs from
            // the test's folder back to the project root. For example, "Tests\Login\a.tstest" has
            // two backslashes and gives "..\..\". A path with no backslash gives an empty rootDir.
            int i = _test.Path.IndexOf('\\');
            while (i >= 0)
            {
                rootDir += @"..\";
                // Step past the backslash just found before searching again. If the path ends in a
                // backslash there is nothing left to search, so stop rather than call IndexOf with
                // a start index equal to the length.
                if (++i >= _test.Path.Length)
                {
                    break;
                }
                i = _test.Path.IndexOf('\\', i);
            }

            // this would be the starting point of all our runs (root performing the test)
            string connStringRoot = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Storage), rootDir));

            // Walk the full tree finding any test and data dependencies
            foreach (Test childTest in _test.GetChildTestsRecursively(connStringRoot))
            {
                // Add deployment dependency based on the folder of the child test
                // BUT previxed with the rootDir, because this is the way we refer to items from the current deployment folder
                string childDep = Path.Combine(rootDir, childTest.Path);
                if (!_test.DeploymentItems.Contains(childDep))
                {
                    _test.DeploymentItems.Add(childDep);
                }

                // Now, check to see if the test references data dll
                if (childTest.DataInfo.DataType != TestDataType.None)
                {
                    // Data providers are expected under a "Data" folder at the project root. For
                    // example, with rootDir "..\" and provider "x.xls" this gives "..\Data\x.xls".
                    // The Contains check keeps a provider shared by several children from being
                    // listed twice.
                    string dataDep = Path.Combine(rootDir, Path.Combine("Data", childTest.DataInfo.DataProvider));
                    if (!_test.DeploymentItems.Contains(dataDep))
                    {
                        _test.DeploymentItems.Add(dataDep);
                    }
                }
            }

            // Now do the same for the current test (no need to recurse through self)
            if (_test.DataInfo.DataType != TestDataType.None)
            {
                string dataDep = Path.Combine(rootDir, Path.Combine("Data", _test.DataInfo.DataProvider));
                if (!_test.DeploymentItems.Contains(dataDep))
                {
                    _test.DeploymentItems.Add(dataDep);
                }
            }

            // m_deploymentItems is rebuilt from the editable string list every time, so the string
            // list in _test is the only source that persists.
            m_deploymentItems = GetDeploymentItemsFromEditableItems(_test.DeploymentItems.ToArray());
        }

        public override string[] DeploymentItemsEditable
        {
            get
            {
                if (_noTestLoaded)
                {
                    return base.DeploymentItemsEditable;
                }
                UpdateDeploymentItems();

                return _test.DeploymentItems.ToArray();
            }
            set
            {
                // The editable list replaces the stored items completely. Later reads re-add the
                // assembly, child-test and data items on top of it.
                _test.DeploymentItems = new System.Collections.Generic.List<string>(value);
                m_deploymentItems = GetDeploymentItemsFromEditableItems(_test.DeploymentItems.ToArray());
            }
        }

        [PropertyWindow]
        [VisibleProperty]
        [ReadOnly(false)]
        public bool IsTestFragment
        {
            get
            {
                // A null TestCase reads as not a fragment, and setting the value is ignored.
                return TestCase != null && TestCase.IsTestFragment;
            }
            set
            {
                if (TestCase != null)
                {
                    TestCase.IsTestFragment = value;
                }
            }
        }

        #endregion

        #region Methods

        internal string GetDeploymentItemRelativePath(string assemblyRelativePath, string testRelativePath)
        {
            return TestCase.GetDeploymentItemRelativePath(assemblyRelativePath, testRelativePath);
        }

        internal void PrepareSave()
        {
            try
            {
                // Copy properties from our new test model to Xml that will get serialized
                _test.CustomProperties.Clear();
                _test.CustomProperties.Add("Timeout", m_timeout.ToString());
                _test.CustomProperties.Add("ExecId", m_executionId.Id.ToString());
                // The resolved id is copied back into the Test so it is saved with the file.
                _test.UniqueId = Id.Id;
                _test.IsTestFragment = IsTestFragment;
            }
            catch (Exception exp)
            {
                Utils.LogError(ComponentType.WebAiiVSIP, "PrepareSave", exp.ToString());
            }
        }

        public void CreateCodeBehind()
        {
            try
            {
                _testCode = VSProjHelper.LoadCodeBehindFile(Project.GetFullPath(_test.Path, _test), true, _test); 
                InitializeCodeBehindProperties();
            }
            catch (Exception exp)
            {
                Utils.LogError(ComponentType.WebAiiVSIP, "CreateCodeBehind", exp.ToString());
            }
        }

        /// <summary>
        /// Reads the test's code-behind file when it has one (null when it has none).
        /// </summary>
        private void LoadCodeBehind()
        {
            try
            {
                _testCode = VSProjHelper.LoadCodeBehindFile(Project.GetFullPath(_test.Path, _test), false, _test);
            }
            catch (Exception exp)
            {
                Utils.LogError(ComponentType.WebAiiVSIP, "LoadCodeBehind", exp.ToString());
            }
        }

        internal void Sync()
        {
            try
            {
                // Sync runs only for tests flagged HasCodeBehind. Tests without code-behind are
                // left untouched.
                if (HasCodeBehind)
                {
                    // Create it if it doesn't exist. It might have been deleted by the
                    // user. But our requirement is to attempt to isolate test cases
                    // from the code behind as much as possible so, if deleted, it will
                    // re generate it
                    if (_testCode == null)
                    {
                        CreateCodeBehind();
                    }
                    else
                    {
                        // We ALREADY sync'ed in the properties dialog "Ok" click
                        // Now we need to re-parse the file again
                        _testCode.Parse();
                    }

                    // Maps function name to parsed step and passes it to SyncSteps. A duplicate
                    // function name keeps only its first occurrence and warns the user.
                    Hashtable dllStepsInCodeBehind = new Hashtable();

                    System.Collections.Generic.List<AutomationStep> newSteps = new System.Collections.Generic.List<AutomationStep>();

                    // For each parsed step, check if it already exists before adding it
                    foreach (VSParsedCodedStep step in _testCode.ParsedCodedSteps)
                    {
                        if (dllStepsInCodeBehind.ContainsKey(step.FunctionName))
                        {
                            // We already have an Id stored for this, it hasn't been updated, so
                            // ignore it (we will not support duplicate ID's in the code-behind)
                            MessageBoxes.ShowWarningDialog(
                                String.Format("The coded step '{0}' already exists. Skipping...", step.FunctionName),
                                System.Windows.Forms.MessageBoxButtons.OK);
                        }
                        else
                        {
                            dllStepsInCodeBehind.Add(step.FunctionName, step);

                            TestCase.TestView.Controller.ExecuteCommand(
                                TestExplorerCommands.FindStepById,
                                step.FunctionName);

                            StepViewModel viewModel = TestCase.TestView.Controller.RetrieveCommandResponse() as StepViewModel;

                            // No step in the view has this function name as its id, so a new coded
                            // step is created in PendingCode state using the function name as its
                            // id.
                            if (viewModel == null)
                            {
                                AutomationStep newStep = new AutomationStep(
                                    new ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.CodedStepDescriptor(),
                                    GetCodedStepDescription(step),
                                    _test,
                                    "codedStep");
                                newStep.StepState = AutomationStepState.Coded;
                                newStep.Id = step.FunctionName;
                                (newStep.AutoStep as CodedStepDescriptor).Code = step.GetCodeContent();
                                (newStep.AutoStep as CodedStepDescriptor).RequiresSilverlight = step.RequiresSilverlight();

                                newSteps.Add(newStep);
                            }
                            else
                            {
                                // An existing step is updated in place from the code-behind:
                                // description, id, code and Silverlight flag.
                                viewModel.AutomationStep.Description = GetCodedStepDescription(step);
                                // reset the Id just in case it got changed in the code behind
                                viewModel.AutomationStep.Id = step.FunctionName;
                                (viewModel.AutomationStep.AutoStep as CodedStepDescriptor).Code = step.GetCodeContent();
                                (viewModel.AutomationStep.AutoStep as CodedStepDescriptor).RequiresSilverlight = step.RequiresSilverlight();
                            }
                        }
                    }

                    // InStepRenameOperation is set only for the duration of the SyncSteps command.
                    // If that command throws, the flag stays set, because the reset below is
                    // skipped.
                    TestCase.InStepRenameOperation = true;

                    TestCase.TestView.Controller.ExecuteCommand(
                        TestExplorerCommands.SyncSteps,
                        new object[] { dllStepsInCodeBehind, newSteps });

                    TestCase.InStepRenameOperation = false;

                    // Since this test was sync'ed with its code behind, refresh the class name
                    _test.TestClass = _testCode.FullyQualifiedClassName;
                }
            }
            catch (Exception exp)
            {
                Utils.LogError(ComponentType.WebAiiVSIP, "Sync", exp.ToString());
            }
        }

        /// <summary>
        /// Checks the cheap timestamp first and hashes the file only when the timestamp changed. If
        /// the hash is unchanged, the new timestamp is accepted and the test still counts as up to
        /// date.
        /// </summary>
        public bool IsUpToDate()
        {
            DateTime now = File.GetLastWriteTime(this.Storage);
            if (now != _lastModified)
            {
                string md5 = WebAiiTest.GetMD5Sum(this.Storage);
                if (md5 == _checksum)
                {
                    _lastModified = now;
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        internal void ReloadFromDisk()
        {
            string warning;
            LoadTestResult loadStatus;
            // The previous FireTestChanged value is saved and notifications are muted on both the
            // old and the reloaded Test, so the reload itself raises no change events. The value
            // is restored at the end.
            bool noLogging = TestCase.FireTestChanged;
            TestCase.FireTestChanged = false;

            // The reloaded Test replaces TestCase, and _test points to it from here on.
            TestCase = WebAiiTestTip.ReloadTest(this.Storage, out warning, out loadStatus);
            TestCase.FireTestChanged = false;

            if (TestCase.HasCodeBehind)
            {
                InitializeCodeBehindProperties();
            }

            // The timestamp and hash are recorded after the reload so that the next EnsureUpToDate
            // sees the file as current.
            _lastModified = File.GetLastWriteTime(this.Storage);
            _checksum = WebAiiTest.GetMD5Sum(this.Storage);

            // find it's index to replace it, this is important to invoke the solution explorer event that the file got changed!
            int replaceMeWithTest = -1;
            // Storage paths are compared with ==, so a match is exact and case-sensitive. If no
            // entry matches, the list is left unchanged.
            for (int i = 0; i < WebAiiVSIP.Instance.WebAiiTests.Count; i++)
            {
                if (WebAiiVSIP.Instance.WebAiiTests[i].Storage == Storage)
                {
                    replaceMeWithTest = i;
                    break;
                }
            }

            if (replaceMeWithTest >= 0
                && replaceMeWithTest < WebAiiVSIP.Instance.WebAiiTests.Count)
            {
                // Remove from project system
                WebAiiVSIP.Instance.WebAiiTests.RemoveAt(replaceMeWithTest);

                // Add it to the project, to update the timestamp notification
                WebAiiVSIP.Instance.WebAiiTests.Add(this);
            }

            // Refresh UI in design canvas
            WebAiiVSIP.Instance.Orchestrator.ElementsExplorer.RefreshElements();

            TestCase.FireTestChanged = noLogging;
        }

        /// <summary>
        /// Reloads only when both the timestamp and the content hash differ. A touched but
        /// unchanged file only updates _lastModified.
        /// </summary>
        internal void EnsureUpToDate()
        {
            DateTime now = File.GetLastWriteTime(this.Storage);
            if (now != _lastModified)
            {
                string md5 = WebAiiTest.GetMD5Sum(this.Storage);
                if (md5 == _checksum)
                {
                    _lastModified = now;
                    return;
                }
                else
                {
                    ReloadFromDisk();
                }
            }            
        }

        /// <summary>
        /// Call this after writing the file, so that saving the file does not itself trigger a
        /// reload.
        /// </summary>
        internal void UpdateChecksum()
        {
            _checksum = WebAiiTest.GetMD5Sum(this.Storage);
        }

        private void PrepareLoad()
        {
            try
            {
                // Owner and IsFragment are applied only when the key is present. When Priority is
                // absent it falls back to the Test's own value, and Enabled defaults to true.
                if (_test.CustomProperties.ContainsKey("Owner"))
                {
                    Owner = TryGetCustomProperty<string>("Owner");
                }

                if (_test.CustomProperties.ContainsKey("Priority"))
                {
                    m_priority = TryGetCustomProperty<int>("Priority");
                }
                else
                {
                    m_priority = _test.Priority;
                }

                // A missing Timeout becomes 0, through TryGetCustomProperty's default.
                m_timeout = TryGetCustomProperty<int>("Timeout");

                if (_test.CustomProperties.ContainsKey("IsFragment"))
                {
                    IsTestFragment = TryGetCustomProperty<bool>("IsFragment");
                }

                if (_test.CustomProperties.ContainsKey("Enabled"))
                {
                    m_enabled = TryGetCustomProperty<bool>("Enabled");
                }
                else
                {
                    m_enabled = true;
                }

                string execIdStr = TryGetCustomProperty<string>("ExecId");
                if (!string.IsNullOrEmpty(execIdStr))
                {
                    // A malformed Guid string throws here. The catch below logs it and skips the
                    // remaining steps, including the id sync.
                    m_executionId = new TestExecId(new Guid(execIdStr));
                }

                // Sync our Ids first in case it changed
                string newId = TryGetCustomProperty<string>("TestId");
                if (!string.IsNullOrEmpty(newId))
                {
                    // A stored TestId overrides the Test's UniqueId. m_id is then aligned with
                    // whatever Id now reports.
                    Id = new TestId(new Guid(newId));
                }

                m_id = Id;
            }
            catch (Exception exp)
            {
                Utils.LogError(ComponentType.WebAiiVSIP, "PrepareLoad", exp.ToString());
            }
        }

        /// <summary>
        /// Computes a SHA1 hash of the file's contents. The 20 bytes become "AB-CD-..." (59
        /// characters) and, with the dashes removed, 40 hex characters. It throws if the file
        /// cannot be opened.
        /// </summary>
        private static string GetMD5Sum(string file)
        {
            string result;

            using (FileStream fileStream = File.OpenRead(file))
            {
                // compute the hash
                SHA1 sha = SHA1.Create();
                byte[] bytes = sha.ComputeHash(fileStream);
                result = BitConverter.ToString(bytes);
            }

            // strip out the dashes
            return result.Replace("-", string.Empty);
        }

        /// <summary>
        /// Gets a custom property from the class, returns default of the supplied type (within type <T>) if not there
        /// </summary>
        private T TryGetCustomProperty<T>(string propertyName)
        {
            string custProp;
            if (_test.CustomProperties.TryGetValue(propertyName, out custProp))
            {
                // Converts the stored string with the TypeDescriptor converter for T. A value that
                // cannot be parsed throws, for example "abc" for an int.
                return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(custProp);
            }
            else
            {
                return default(T); // Default value when we don't have a custom prop (i.e. PropName, PropValue as string)
            }
        }

        private string GetCodedStepDescription(VSParsedCodedStep step)
        {
            // For example, function "Step1" with description "Login" gives "[Step1] : Login".
            return string.Format("[{0}] : {1}", step.FunctionName, step.Description);
        }

        internal void InitializeCodeBehindProperties()
        {
            try
            {
                // Code-behind properties are set only when the test file belongs to a VS project.
                // Otherwise the test is left as it is.
                EnvDTE.Project owner = VSProjHelper.GetOwnerProject(Project.GetFullPath(_test.Path, _test));
                if (owner != null)
                {
                    InitAssemblyProperties();

                    _test.TestClass = _testCode.FullyQualifiedClassName;
                    _test.HasCodeBehind = true;
                }
            }
            catch (Exception exp)
            {
                Utils.LogError(ComponentType.WebAiiVSIP, "GetCodedStepDescription", exp.ToString());
            }
        }

        private void InitAssemblyProperties()
        {
            // The output folder and file name come from the owning VS project, which
            // UpdateDeploymentItems uses to build the assembly deployment path.
            _test.TestAssemblyPath = WebAiiVSIP.Instance.VsProject.GetOutputFolder(Project.GetFullPath(_test.Path, _test));
            _test.TestAssembly = WebAiiVSIP.Instance.VsProject.GetOutputFileName(Project.GetFullPath(_test.Path, _test));
        }

        #endregion Methods

        #region IWebAiiTestRank Members

        /// <summary>
        /// Description associated with the selected data type, if any
        /// </summary>
        [PropertyWindow]
        [VisibleProperty]
        [Category("Data")]
        [Description("The data source type associated with this test")]
        [ReadOnly(true)]
        public string DataType
        {
            get
            {
                return _test.DataType.ToString();
            }
        }

        [VisibleProperty]
        [Category("Data")]
        [Description("Defines a data range to execute within the datasource set on data driven test. Range is 1 based. (Format: 'StartRow:EndRow' [i.e. '3:5' ]   or 'SingleRow' or ':3' (first three) or '3:' (three to end))")]
        [PropertyWindow]
        public string DataRange
        {
            get { return _test.DataRange; }
            set { _test.DataRange = value; }
        }

        /// <summary>
        /// Flag to identify whether this test has code or not.
        /// </summary>
        [PropertyWindow]
        [VisibleProperty]
        [ReadOnly(true)]
        public bool HasCodeBehind
        {
            get { return _test.HasCodeBehind; }
        }

        [Description("Enabled Silverlight automation on this test")]
        [VisibleProperty]
        [PropertyWindow]
        public bool SilverlightEnabled
        {
            get { return _test.IsSilverlightApp; }
            set { _test.IsSilverlightApp = value; }
        }

        [PropertyWindow]
        [VisibleProperty]
        [Category("Data")]
        [ReadOnly(true)]
        [Description("Whether a datasource is associated with this test or not.")]
        public bool IsDataDriven
        {
            get
            {
                return _test.IsDataDriven;
            }
        }

        /// <summary>
        /// Identifies the flag indicating whether the data source type associated with this
        /// test will be honored or not
        /// </summary>
        [VisibleProperty]
        [PropertyWindow]
        [Description("If set, will use the data source associated with this test to data drive the test. Otherwise the data source will be ignored.")]
        [Category("Data")]
        public bool DataEnabled
        {
            get { return _test.DataEnabled; }
            set { _test.DataEnabled = value; }
        }

        [PropertyWindow]
        [VisibleProperty]
        [Category("Data")]
        [Description("Whether a BuiltInGrid is attached to this test.")]
        public bool HasBuiltInGrid
        {
            get
            {
                return _test.DataInfo.HasBuiltInGrid;
            }
        }

        /// <summary>
        /// Identifies the flag indicating whether if both a built-in grid and an external
        /// datasource are set, to default to the built-in grid
        /// </summary>
        [VisibleProperty]
        [PropertyWindow]
        [Category("Data")]
        [Description("When the BuiltInGrid is created in addition to an external data source, if set will default to the BuiltInGrid, else the external source.")]
        public bool DefaultToGrid
        {
            get { return _test.DefaultToGrid; }
            set { _test.DefaultToGrid = value; }
        }

        [VisibleProperty]
        [PropertyWindow]
        [Category("Data")]
        [Description("Gets or sets whether this data-bound test will inherit the data source from its parent data-bound test.")]
        public bool InheritParentDataSource
        {
            get
            {
                return _test.InheritParentDataSource;
            }
            set
            {
                _test.InheritParentDataSource = value;
            }
        }

        [Category("Execution")]
        [Description("Gets or sets the browser the test executes on. Overrides the Settings.DefaultBrowser.")]
        [PropertyWindow]
        [VisibleProperty]
        public BrowserExecutionType BrowserType
        {
            get { return _test.BrowserType; }
            set { _test.BrowserType = value; }
        }

        public TestCodeBase TestCode
        {
            get { return _testCode; }
        }

        public Test TestCase
        {
            get { return _test; }
            set { _test = value; }
        }

        internal bool IsMSTest
        {
            get { return _isMSTest; }
            set { _isMSTest = value; }
        }

        internal DateTime LastModified
        {
            get { return _lastModified; }
            set { _lastModified = value; }
        }

        #endregion IWebAiiTestRank Members

        #region IXmlTestStore Implementation

        /// <summary>
        /// Implementation of IXmlTestStore.Load. This simply defers back to the base TestElement.Load
        /// </summary>
        void IXmlTestStore.Load(System.Xml.XmlElement element, Microsoft.VisualStudio.TestTools.Common.Xml.XmlTestStoreParameters parameters)
        {
            base.Load(element, parameters);
        }

        /// <summary>
        /// Implementation of IXmlTestStore.Save. This simply defers back to the base TestElement.Save
        /// </summary>
        void IXmlTestStore.Save(System.Xml.XmlElement element, Microsoft.VisualStudio.TestTools.Common.Xml.XmlTestStoreParameters parameters)
        {
            base.Save(element, parameters);
        }

        #endregion IXmlTestStore Implementation

        #region ITestElementWrapper Members

        public override bool ReadOnly
        {
            get
            {
                return false;
            }
            set
            {
                // The element always reports writable, and setting ReadOnly always throws.
                throw new InvalidOperationException();
            }
        }

        public override TestType TestType
        {
            get { return WebAiiTestType; }
        }

        public override object Clone()
        {
            return new WebAiiTest(this);
        }

        public override string Adapter
        {
            get { return typeof(WebAiiTestAdapter).AssemblyQualifiedName; }
        }

        public override bool CanBeAggregated
        {
            get { return true; }
        }

        public override bool IsLoadTestCandidate
        {
            get { return false; }
        }

        public override string ControllerPlugin
        {
            get
            {
                return null;
            }
        }

        #endregion ITestElementWrapper Members

        [VisibleProperty]
        [PropertyWindow]
        [Category("Data")]
        public string DataConnectionString
        {
            get
            {
                return _test.DataInfo.ConnectionString;
            }
            set
            {
                if (_test.DataInfo.ConnectionString != value)
                {
                    _test.DataInfo.ConnectionString = value;
                    _test.OnTestChanged();
                }
            }
        }

        [ReadOnly(true)]
        [VisibleProperty]
        [PropertyWindow]
        [Category("Data")]
        public string DataSource
        {
            get
            {
                return _test.DataInfo.DataProvider;
            }
        }

        [Category("Data")]
        [VisibleProperty]
        [PropertyWindow]
        public string DataTableName
        {
            get
            {
                return _test.DataInfo.DataTable;
            }
            set
            {
                _test.DataInfo.DataTable = value;
            }

        }

        #region IWebAiiTest Members

        public ITestElement TestElement
        {
            get { return this; }
        }

        #endregion

        #region IXmlTestStoreCustom Members

        public string ElementName
        {
            get
            {
                return "WebAiiTest";
            }
        }

        public string NamespaceUri
        {
            get
            {
                return XmlNamespaceUri;
            }
        }

        #endregion
    }
}
