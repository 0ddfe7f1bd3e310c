using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.SourceControl;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.SourceControl;
using Autofac;
using CodeGenerationLanguage = ArtOfTest.Common.Design.CodeGeneration.CodeGenerationLanguage;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers
{
    /// <summary>
    /// The project's files on disk as the project modules see them: it holds the light tests, tests, elements and
    /// data sources providers of the open project (resolved from the app container like their neighbours resolve
    /// each other), keeps the flat list of light project elements (the project first, then folders, tests, code
    /// files and data sources), forwards the providers' load events and does the file and folder work (create,
    /// copy, move, rename, delete, exclude) that the modules ask for.
    /// </summary>
    public class FileSystemProvider
    {
        #region Fields

        private readonly List<LightProjectElement> _lightProjectElements = new List<LightProjectElement>();
        private LightTestsProvider _lightTestsProvider;
        private TestsProvider _testsProvider;
        private ElementsProvider _elementsProvider;
        private DataSourcesProvider _dataSourcesProvider;

        #endregion

        #region Events

        public event Action<BeforeProjectLoadArgs> BeforeProjectLoad;
        public event Action<Project> LightProjectLoaded;
        public event Action<LightTest> LightTestLoaded;
        public event Action<LightCodeFile> LightCodeLoaded;
        public event Action LightTestsLoaded;
        public event Action<LightTestMovedArgs> LightTestMoved;
        public event Action<LightTest> LightTestDeleting;
        public event Action<LightCodeFile, string> LightCodeFileMoved;
        public event Action<LightFolder> FolderDiscovered;
        public event Action<LightProjectElement> ProjectElementManuallyDeleted;
        public event Action<LightDataSourceElement> DataSourceItemLoaded;
        public event Action BeforeElementsLoad;
        public event Action<LightElementNode> ElementLoaded;
        public event Action ElementsLoaded;
        public event Action ElementsReplacementStarted;
        public event Action ElementsReplacementEnded;
        public event Action<TestBase> TestOpened;

        #endregion

        #region Properties

        /// <summary>
        /// The app level container the providers are resolved from.
        /// </summary>
        public ILifetimeScope AppContainer { get; set; }

        /// <summary>
        /// The source control provider of the open project; null while the project is not under source control.
        /// </summary>
        public SourceControlProviderBase SourceControl { get; set; }

        public LightTestsProvider LightTestBaseProvider
        {
            get { return _lightTestsProvider; }
        }

        public TestsProvider TestsBaseProvider
        {
            get { return _testsProvider; }
        }

        public ElementsProvider ElementsProvider
        {
            get { return _elementsProvider; }
        }

        /// <summary>
        /// The open project (null before a load, or when the load failed).
        /// </summary>
        public Project OwnerProject
        {
            get { return _lightTestsProvider != null ? _lightTestsProvider.Project : null; }
        }

        public List<LightProjectElement> LightProjectElements
        {
            get { return _lightProjectElements; }
        }

        public IList<LightTestAsStepReference> TestAsStepReferences
        {
            get { return _lightTestsProvider.TestAsStepRefs; }
        }

        public ReadOnlyCollection<TestBase> CachedTests
        {
            get { return _testsProvider.CachedTests.AsReadOnly(); }
        }

        public IList<LightDataSourceElement> DataSourceItems
        {
            get { return _dataSourcesProvider.CachedSources; }
        }

        /// <summary>
        /// The host's code service; null when no host (or a host without one) is registered.
        /// </summary>
        public ICodeService CodeService
        {
            get
            {
                IUIProject uiProject;
                if (AppContainer != null && AppContainer.TryResolve<IUIProject>(out uiProject) && uiProject != null)
                {
                    return uiProject.CodeService;
                }
                return null;
            }
        }

        private string ProjectFolder
        {
            get { return OwnerProject.ProjectFullPath; }
        }

        #endregion

        #region Project

        /// <summary>
        /// Creates the project folder and its settings file (Settings.aiis) and loads the new project.
        /// </summary>
        public void CreateProject(string location, string vsSolutionPath, string vsProjectPath, CodeGenerationLanguage vsProjectLanguage)
        {
            // The project's folder of data sources, which the program writes into and reads without creating it (a project
            // made from the storage gets it too; the host's project node makes the test lists and results folders).
            Directory.CreateDirectory(Path.Combine(location, DataFolderNode.DATAFOLDER_FILENAME));

            // A new project gets its own guid, by which the storage and the scheduling server know it, and the current
            // project version, which its load reads (a project upgrade compares with it).
            var settings = new UserSettings { ProjectGuid = Guid.NewGuid(), ProjectVersion = VersionConstants.ProjectVersion };
            if (vsProjectLanguage != CodeGenerationLanguage.NotSet)
            {
                settings.ProjectLanguage = vsProjectLanguage;
            }
            new FileHandler<UserSettings>().SaveToDisk(Path.Combine(location, UserSettings.SETTINGS_FILENAME), settings);

            LoadProject(location, vsSolutionPath, vsProjectPath);
        }

        /// <summary>
        /// Loads the light tests and folders, then the project's code files, data sources and (in the
        /// background) its elements. A failed load leaves OwnerProject null; BeforeProjectLoad carries the error.
        /// </summary>
        public void LoadProject(string location, string vsSolutionPath, string vsProjectPath)
        {
            SetupProviders(vsProjectPath);

            _lightTestsProvider.Load(location, vsSolutionPath, vsProjectPath);
            if (OwnerProject == null)
            {
                return;
            }

            _testsProvider.Project = OwnerProject;
            _testsProvider.Load(location);
            _elementsProvider.Project = OwnerProject;
            _dataSourcesProvider.Project = OwnerProject;

            DiscoverCodeFiles();
            OnLightTestsLoaded();

            _dataSourcesProvider.Load(location);

            OnBeforeElementsLoad();
            _elementsProvider.LoadAsync(new List<string>(_lightTestsProvider.TestsFilePaths));

            if (LightProjectLoaded != null)
            {
                LightProjectLoaded(OwnerProject);
            }
        }

        public void CloseProject()
        {
            if (_lightTestsProvider == null)
            {
                return;
            }

            UnhookProviders();
            _elementsProvider.Clear();
            _testsProvider.Clear();
            _dataSourcesProvider.Clear();
            _lightTestsProvider.Clear();
            _lightProjectElements.Clear();
            SourceControl = null;
        }

        /// <summary>
        /// Writes the project settings (Settings.aiis) and every dirty test and code file.
        /// </summary>
        public void SaveProject()
        {
            new FileHandler<UserSettings>().SaveToDisk(Path.Combine(ProjectFolder, UserSettings.SETTINGS_FILENAME), OwnerProject.UserSettings);

            SaveProjectElements(_lightProjectElements.Where(e => (e is LightTest && ((LightTest)e).IsDirty) ||
                                                                 (e is LightCodeFile && ((LightCodeFile)e).IsDirty)).ToList());
        }

        /// <summary>
        /// Saves the given tests (loaded if they aren't, with their light tests' user properties) and code files; the
        /// project element saves the settings.
        /// </summary>
        public void SaveProjectElements(IList<LightProjectElement> elements)
        {
            foreach (var element in elements.ToList())
            {
                if (element is LightProject)
                {
                    new FileHandler<UserSettings>().SaveToDisk(((LightProject)element).SettingsPath, OwnerProject.UserSettings);
                }
                else if (element is LightTest)
                {
                    var lightTest = (LightTest)element;
                    // A test loaded here takes the elements explorer's edits of its elements before it is written.
                    bool isNew;
                    var test = _testsProvider.GetItem(lightTest.Id, out isNew, true);
                    if (test != null)
                    {
                        // The project tree edits these on the light test (its details pane and items).
                        test.Owner = lightTest.Owner;
                        test.Description = lightTest.Description;
                        test.Priority = lightTest.Priority;
                        test.CustomProperty1 = lightTest.CustomProperty1;
                        test.CustomProperty2 = lightTest.CustomProperty2;
                        test.CustomProperty3 = lightTest.CustomProperty3;
                    }
                    if (test == null || _testsProvider.TryUpdateItem(test))
                    {
                        lightTest.IsDirty = false;
                    }
                }
                else if (element is LightCodeFile)
                {
                    if (CodeService != null)
                    {
                        CodeService.SaveTestCodeFile((LightCodeFile)element);
                    }
                    ((LightCodeFile)element).IsDirty = false;
                }
            }
        }

        /// <summary>
        /// Reads the settings file again (after source control replaced it) into the open project.
        /// </summary>
        public void OverrideProjectSettings()
        {
            OwnerProject.LoadSettings();
        }

        #endregion

        #region Tests

        public TestBase OpenTest(Guid testId, bool waitForElementsToLoad)
        {
            bool isNew;
            var test = _testsProvider.GetItem(testId, out isNew, waitForElementsToLoad);
            if (test != null && isNew)
            {
                OnTestOpened(test);
            }
            return test;
        }

        /// <summary>
        /// A relative path is taken from the project folder.
        /// </summary>
        public TestBase OpenTest(string path, bool waitForElementsToLoad)
        {
            bool isNew;
            var test = _testsProvider.GetTestByPath(Path.Combine(ProjectFolder, path), out isNew, waitForElementsToLoad);
            if (test != null && isNew)
            {
                OnTestOpened(test);
            }
            return test;
        }

        /// <summary>
        /// Loads the test on a pool thread; the test arrives through TestOpened.
        /// </summary>
        public void OpenTestAsync(Guid testId)
        {
            Task.Run(() =>
            {
                bool isNew;
                var test = _testsProvider.GetItem(testId, out isNew, false);
                if (test != null)
                {
                    OnTestOpened(test);
                }
            });
        }

        public LightTest FindLightTest(string path)
        {
            return _lightTestsProvider.CachedTests.FirstOrDefault(lt => string.Equals(lt.Path, path, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// testPath is the new test's file, relative to the project folder or full.
        /// </summary>
        public LightTest CreateTest(TestType type, string testPath)
        {
            var test = _testsProvider.CreateItem(type, testPath);
            return _lightTestsProvider.CreateItem(test.GetFullPath());
        }

        /// <summary>
        /// Copies the test's files (test, resources, image store, code-behind) into the folder as newName and
        /// gives the copy its own id. Returns the copy's path.
        /// </summary>
        public string CopyTest(LightFolder parentFolder, LightTest sourceTest, string newName)
        {
            var copyPath = NextAvailableFileName(Path.Combine(parentFolder.Path, Path.GetFileNameWithoutExtension(newName) + Path.GetExtension(sourceTest.Path)));

            File.Copy(sourceTest.Path, copyPath);
            CopyIfExists(Path.ChangeExtension(sourceTest.Path, ".resx"), Path.ChangeExtension(copyPath, ".resx"));
            CopyIfExists(Path.ChangeExtension(sourceTest.Path, ".imgstore"), Path.ChangeExtension(copyPath, ".imgstore"));
            var codeBehind = _lightTestsProvider.GetCodeBehindPath(sourceTest);
            if (!string.IsNullOrEmpty(codeBehind))
            {
                CopyIfExists(codeBehind, copyPath + Path.GetExtension(codeBehind));
            }

            FileOpenResult result;
            var copy = TestFileHandler.LoadFromDisk(copyPath, out result) as TestBase;
            if (copy != null)
            {
                copy.UniqueId = Guid.NewGuid();
                string savePath;
                TestFileHandler.SaveToDisk(copy, out savePath, copyPath, false);
            }

            _lightTestsProvider.CreateItem(copyPath);
            return copyPath;
        }

        /// <summary>
        /// Removes the test from the project: its light record, its elements, its loaded copy and, when asked,
        /// its files on disk.
        /// </summary>
        public void DeleteTest(LightTest lTest, bool deleteFromDisk)
        {
            if (LightTestDeleting != null)
            {
                LightTestDeleting(lTest);
            }

            _lightTestsProvider.DeleteLightTestData(lTest);
            _lightTestsProvider.ExcludeLightTest(lTest);
            _elementsProvider.ExcludeElementsByTestPath(lTest.Path);

            var test = _testsProvider.CachedTests.FirstOrDefault(t => t.UniqueId == lTest.Id);
            _testsProvider.DeleteTest(test, lTest, deleteFromDisk);

            _lightProjectElements.Remove(lTest);
            if (lTest.LightCodeFile != null)
            {
                _lightProjectElements.Remove(lTest.LightCodeFile);
            }
        }

        public LightTest ImportTest(ImportTestArgs args, bool loadElements)
        {
            var lightTest = _lightTestsProvider.ImportTest(args);
            if (lightTest != null && loadElements)
            {
                _elementsProvider.Load(lightTest.Path);
            }
            return lightTest;
        }

        public void RenameTest(LightTest lTest, string newName)
        {
            MoveTest(lTest, Path.Combine(Path.GetDirectoryName(lTest.Path), Path.GetFileNameWithoutExtension(newName) + Path.GetExtension(lTest.Path)));
        }

        /// <summary>
        /// Moves the test's files (the light tests provider moves the test, resources and image store; the
        /// code-behind follows here), re-keys its elements and the test-as-step references that name it.
        /// </summary>
        public void MoveTest(LightTest lTest, string newTestPath)
        {
            var oldPath = lTest.Path;
            var codeBehind = _lightTestsProvider.GetCodeBehindPath(lTest);

            _lightTestsProvider.RenameTest(lTest, newTestPath, SourceControl);

            if (!string.IsNullOrEmpty(codeBehind) && File.Exists(codeBehind))
            {
                var newCodeBehind = newTestPath + Path.GetExtension(codeBehind);
                MoveFile(codeBehind, newCodeBehind);
                if (lTest.LightCodeFile != null)
                {
                    lTest.LightCodeFile.Path = newCodeBehind;
                }
            }

            var test = _testsProvider.CachedTests.FirstOrDefault(t => t.UniqueId == lTest.Id);
            if (test != null)
            {
                test.Path = lTest.RelativePath;
            }

            UpdateTestAsStepReferences(oldPath, lTest);

            _elementsProvider.ExcludeElementsByTestPath(oldPath);
            _elementsProvider.Load(lTest.Path);

            if (LightTestMoved != null)
            {
                LightTestMoved(new LightTestMovedArgs(lTest, oldPath));
            }
        }

        /// <summary>
        /// Points test-as-step references at the test that was moved or renamed and marks the tests that hold
        /// such steps dirty (collected in dirtyTestsSet, which the caller saves).
        /// </summary>
        public void FixTestAsStepByLightTest(LightTest lightTest, HashSet<LightProjectElement> dirtyTestsSet)
        {
            foreach (var reference in TestAsStepReferences.Where(r => r.RefId == lightTest.Id).ToList())
            {
                if (reference.RefPath == lightTest.RelativePath && reference.RefName == lightTest.Name)
                {
                    continue;
                }

                reference.RefPath = lightTest.RelativePath;
                reference.RefName = lightTest.Name;

                var holder = FindLightTest(reference.ExtractedFrom);
                if (holder != null)
                {
                    holder.IsDirty = true;
                    dirtyTestsSet.Add(holder);
                }
            }
        }

        /// <summary>
        /// A test-as-step step follows its test: found by id, the step takes the test's current path and name.
        /// </summary>
        public void FixTestAsStepActionDescriptor(ExecuteTestActionDescriptor testAsStep)
        {
            var lightTest = _lightTestsProvider.GetItem(testAsStep.TestUniqueId);
            if (lightTest == null)
            {
                return;
            }

            testAsStep.TestPath = lightTest.RelativePath;
            testAsStep.TestName = lightTest.Name;
        }

        /// <summary>
        /// Elements whose files were deleted outside the project leave it (ProjectElementManuallyDeleted); the
        /// tests that appeared on disk since the last load are loaded; new code files are picked up when
        /// updateCodeBehind is set. Returns the new tests' paths.
        /// </summary>
        public IList<string> SmartRefresh(bool updateCodeBehind)
        {
            foreach (var element in _lightProjectElements.Skip(1).Where(e => !File.Exists(e.Path) && !Directory.Exists(e.Path)).ToList())
            {
                if (!_lightProjectElements.Contains(element))
                {
                    continue;
                }
                if (element is LightTest)
                {
                    _lightTestsProvider.ExcludeLightTest((LightTest)element);
                    _elementsProvider.ExcludeElementsByTestPath(element.Path);
                }
                RemoveFromProject(element);
                if (ProjectElementManuallyDeleted != null)
                {
                    ProjectElementManuallyDeleted(element);
                }
            }

            var newTests = _lightTestsProvider.SmartRefresh();
            foreach (var path in newTests)
            {
                _lightTestsProvider.ImportTest(new ImportTestArgs(path, path, false, OwnerProject.ProjectLanguage));
                _elementsProvider.Load(path);
            }

            _dataSourcesProvider.SmartRefresh();

            if (updateCodeBehind)
            {
                DiscoverCodeFiles();
            }

            return newTests;
        }

        public void AddLightTestToSrcControl(LightTest lightTest)
        {
            var paths = new List<string> { lightTest.Path };
            paths.AddRange(new[] { _lightTestsProvider.GetTestResxPath(lightTest), _lightTestsProvider.GetTestImageStorePath(lightTest) }.Where(File.Exists));
            SourceControl.AddItems(paths.ToArray());
        }

        public void AddLightCodeFileToSrcControl(LightCodeFile lightCodeFile)
        {
            SourceControl.AddItems(new[] { lightCodeFile.Path });
        }

        #endregion

        #region Folders and code files

        public void CreateFolder(string path, bool folderCreated)
        {
            _lightTestsProvider.CreateFolderItem(path, folderCreated);
        }

        /// <summary>
        /// Removes the folder with all it holds, from the project and from disk.
        /// </summary>
        public void DeleteFolder(LightFolder lFolder)
        {
            foreach (var lightTest in ElementsUnder(lFolder).OfType<LightTest>().ToList())
            {
                DeleteTest(lightTest, true);
            }

            RemoveFromProject(lFolder);
            if (Directory.Exists(lFolder.Path))
            {
                Directory.Delete(lFolder.Path, true);
            }
        }

        public void RenameFolder(LightFolder lFolder, string newName)
        {
            MoveFolder(lFolder, Path.Combine(lFolder.ParentFolderPath, newName));
        }

        /// <summary>
        /// Moves the folder on disk; the folder and everything under it take the new path.
        /// </summary>
        public void MoveFolder(LightFolder lFolder, string newFolderPath)
        {
            var oldPath = lFolder.Path.TrimEnd('\\', '/');
            if (SourceControl != null && SourceControl.IsConnected)
            {
                SourceControl.MoveItem(oldPath, newFolderPath);
            }
            else
            {
                Directory.Move(oldPath, newFolderPath);
            }

            var moved = new List<LightProjectElement> { lFolder };
            moved.AddRange(ElementsUnder(lFolder));
            foreach (var element in moved)
            {
                var oldElementPath = element.Path;
                element.Path = newFolderPath + oldElementPath.Substring(oldPath.Length);

                var lightTest = element as LightTest;
                if (lightTest != null)
                {
                    var index = _lightTestsProvider.TestsFilePaths.IndexOf(oldElementPath);
                    if (index >= 0)
                    {
                        _lightTestsProvider.TestsFilePaths[index] = lightTest.Path;
                    }
                    lightTest.OverrideOriginalFilePath();
                    UpdateTestAsStepReferences(oldElementPath, lightTest);
                    if (LightTestMoved != null)
                    {
                        LightTestMoved(new LightTestMovedArgs(lightTest, oldElementPath));
                    }
                }
                else if (element is LightCodeFile && LightCodeFileMoved != null)
                {
                    LightCodeFileMoved((LightCodeFile)element, oldElementPath);
                }
            }

            lFolder.FriendlyName = Path.GetFileName(newFolderPath);
            Reparent(lFolder, Path.GetDirectoryName(newFolderPath));
        }

        /// <summary>
        /// A relative path is taken from the project folder; a taken name gets "(1)", "(2)"... The host's code
        /// service writes the new class when there is one, else the file starts empty.
        /// </summary>
        public LightCodeFile CreateCodeFile(string path)
        {
            var fullPath = NextAvailableFileName(Path.Combine(ProjectFolder, path));
            if (CodeService != null)
            {
                CodeService.CreateNewClass(fullPath);
            }
            if (!File.Exists(fullPath))
            {
                File.WriteAllText(fullPath, string.Empty);
            }

            return AddCodeFile(fullPath);
        }

        public LightCodeFile ImportCodeFile(ImportCodeFileArgs args)
        {
            if (!string.Equals(args.FromPath, args.ToPath, StringComparison.OrdinalIgnoreCase))
            {
                File.Copy(args.FromPath, args.ToPath);
            }

            return AddCodeFile(args.ToPath);
        }

        /// <summary>
        /// Deletes the test's code-behind file; the test no longer has code behind.
        /// </summary>
        public void DeleteCodeFile(LightTest lTest)
        {
            var codeBehind = _lightTestsProvider.GetCodeBehindPath(lTest);
            if (!string.IsNullOrEmpty(codeBehind))
            {
                SafeFileOperations.DeleteFile(codeBehind, false);
            }

            if (lTest.LightCodeFile != null)
            {
                _lightProjectElements.Remove(lTest.LightCodeFile);
                lTest.LightCodeFile = null;
            }
            lTest.HasCodeBehind = false;
        }

        public void DeleteCodeFile(LightCodeFile lCodeFile)
        {
            SafeFileOperations.DeleteFile(lCodeFile.Path, false);
            RemoveFromProject(lCodeFile);
        }

        public void RenameCodeFile(LightCodeFile lCodeFile, string newName)
        {
            var newPath = Path.Combine(Path.GetDirectoryName(lCodeFile.Path), newName);
            if (!Path.HasExtension(newName))
            {
                newPath += Path.GetExtension(lCodeFile.Path);
            }
            MoveCodeFile(lCodeFile, newPath);
        }

        public void MoveCodeFile(LightCodeFile lCodeFile, string newCodeFilePath)
        {
            var oldPath = lCodeFile.Path;
            MoveFile(oldPath, newCodeFilePath);
            lCodeFile.Path = newCodeFilePath;
            Reparent(lCodeFile, Path.GetDirectoryName(newCodeFilePath));

            if (LightCodeFileMoved != null)
            {
                LightCodeFileMoved(lCodeFile, oldPath);
            }
        }

        /// <summary>
        /// Copies tests, code files and folders (with all they hold) into the folder; taken names get "(1)"...
        /// </summary>
        public void CopyElements(LightFolder parentFolder, params LightProjectElement[] projectElements)
        {
            foreach (var element in projectElements)
            {
                if (element is LightTest)
                {
                    CopyTest(parentFolder, (LightTest)element, Path.GetFileName(element.Path));
                }
                else if (element is LightCodeFile)
                {
                    var copyPath = NextAvailableFileName(Path.Combine(parentFolder.Path, Path.GetFileName(element.Path)));
                    File.Copy(element.Path, copyPath);
                    AddCodeFile(copyPath);
                }
                else if (element is LightFolder)
                {
                    var folder = (LightFolder)element;
                    var copyPath = NextAvailableFileName(Path.Combine(parentFolder.Path, Path.GetFileName(folder.Path.TrimEnd('\\', '/'))));
                    bool created = SafeFileOperations.CreateFolder(ref copyPath);
                    var newFolder = _lightTestsProvider.CreateFolderItem(copyPath, created);
                    if (newFolder != null)
                    {
                        CopyElements(newFolder, folder.Children.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Leaves the elements out of the project (their files stay): their paths join the settings' excluded
        /// files and they leave the providers and the element list.
        /// </summary>
        public void ExcludeProjectElements(IList<LightProjectElement> elements)
        {
            foreach (var element in elements.ToList())
            {
                if (!OwnerProject.UserSettings.ExcludedFiles.Contains(element.RelativePath))
                {
                    OwnerProject.UserSettings.ExcludedFiles.Add(element.RelativePath);
                }

                var excluded = new List<LightProjectElement> { element };
                excluded.AddRange(ElementsUnder(element));
                foreach (var lightTest in excluded.OfType<LightTest>())
                {
                    _lightTestsProvider.ExcludeLightTest(lightTest);
                    _elementsProvider.ExcludeElementsByTestPath(lightTest.Path);
                    _testsProvider.CachedTests.RemoveAll(t => t.UniqueId == lightTest.Id);
                }
                RemoveFromProject(element);
            }

            SaveProjectElements(new List<LightProjectElement> { _lightProjectElements[0] });
        }

        #endregion

        #region Elements

        public void AddElementDescriptor(ElementDescriptor desc, string filePath)
        {
            _elementsProvider.AddElementDescriptor(desc, filePath);
        }

        /// <summary>
        /// Drops the loaded elements and loads those of every test again.
        /// </summary>
        public void RefreshElements()
        {
            _elementsProvider.RefreshElements();
            _elementsProvider.Project = OwnerProject;
            OnBeforeElementsLoad();
            _elementsProvider.LoadAsync(new List<string>(_lightTestsProvider.TestsFilePaths));
        }

        /// <summary>
        /// Reads the given tests from disk again: their loaded copies are dropped and their elements reloaded.
        /// </summary>
        public void ReloadElements(LightProjectElement[] elements)
        {
            foreach (var lightTest in elements.OfType<LightTest>())
            {
                _testsProvider.CachedTests.RemoveAll(t => t.UniqueId == lightTest.Id);
                _elementsProvider.ExcludeElementsByTestPath(lightTest.Path);
                _elementsProvider.Load(lightTest.Path);
                lightTest.IsDirty = false;
            }
        }

        public void GenerateElementsCode()
        {
            OwnerProject.RegenerateElementsCode();
        }

        #endregion

        #region Data sources

        public void AddDataSource(string path)
        {
            _dataSourcesProvider.AddItem(path);
        }

        public void DeleteDataSourceItem(LightDataSourceElement lDataSource)
        {
            _dataSourcesProvider.DeleteItem(lDataSource);
            _lightProjectElements.Remove(lDataSource);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Outside Visual Studio (no orchestrator, or the standalone edition) there is one provider of each
        /// kind; inside it, one per project file.
        /// </summary>
        private void SetupProviders(string vsProjectPath)
        {
            if (_lightTestsProvider != null)
            {
                UnhookProviders();
            }

            if (Orchestrator.Current == null || Orchestrator.Current.SKU == DesignSKU.Standalone)
            {
                _lightTestsProvider = AppContainer.Resolve<LightTestsProvider>();
                _testsProvider = AppContainer.Resolve<TestsProvider>();
                _elementsProvider = AppContainer.Resolve<ElementsProvider>();
                _dataSourcesProvider = AppContainer.Resolve<DataSourcesProvider>();
            }
            else
            {
                _lightTestsProvider = AppContainer.ResolveKeyed<LightTestsProvider>(vsProjectPath);
                _testsProvider = AppContainer.ResolveKeyed<TestsProvider>(vsProjectPath);
                _elementsProvider = AppContainer.ResolveKeyed<ElementsProvider>(vsProjectPath);
                _dataSourcesProvider = AppContainer.ResolveKeyed<DataSourcesProvider>(vsProjectPath);
            }

            _lightTestsProvider.AppContainer = AppContainer;
            _testsProvider.AppContainer = AppContainer;
            _elementsProvider.AppContainer = AppContainer;
            _dataSourcesProvider.AppContainer = AppContainer;

            _lightProjectElements.Clear();

            _lightTestsProvider.BeforeLightProjectLoad += OnBeforeLightProjectLoad;
            _lightTestsProvider.FolderDiscovered += OnFolderDiscovered;
            _lightTestsProvider.ItemLoaded += OnLightTestLoaded;
            _lightTestsProvider.RequestTestConversion += TestUpgrader.ConvertTestToJson;
            _dataSourcesProvider.ItemLoaded += OnDataSourceItemLoaded;
            _elementsProvider.ItemLoaded += OnElementLoaded;
            _elementsProvider.LoadCompleted += OnElementsLoaded;
            _elementsProvider.ElementsReplacementStarted += OnElementsReplacementStarted;
            _elementsProvider.ElementsReplacementEnded += OnElementsReplacementEnded;
        }

        private void UnhookProviders()
        {
            _lightTestsProvider.BeforeLightProjectLoad -= OnBeforeLightProjectLoad;
            _lightTestsProvider.FolderDiscovered -= OnFolderDiscovered;
            _lightTestsProvider.ItemLoaded -= OnLightTestLoaded;
            _lightTestsProvider.RequestTestConversion -= TestUpgrader.ConvertTestToJson;
            _dataSourcesProvider.ItemLoaded -= OnDataSourceItemLoaded;
            _elementsProvider.ItemLoaded -= OnElementLoaded;
            _elementsProvider.LoadCompleted -= OnElementsLoaded;
            _elementsProvider.ElementsReplacementStarted -= OnElementsReplacementStarted;
            _elementsProvider.ElementsReplacementEnded -= OnElementsReplacementEnded;
        }

        /// <summary>
        /// The project's code files (of its language) outside the hidden and excluded folders; a test's
        /// code-behind (Name.tstest.cs) hangs under its test, the others under their folder.
        /// </summary>
        private void DiscoverCodeFiles()
        {
            foreach (var file in OwnerProject.GetCodeFiles(false))
            {
                if (_lightProjectElements.OfType<LightCodeFile>().Any(c => string.Equals(c.Path, file, StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }

                AddCodeFile(file);
            }
        }

        private LightCodeFile AddCodeFile(string path)
        {
            var codeFile = new LightCodeFile(_lightTestsProvider.Key, path, ProjectFolder);
            var owner = FindLightTest(path.Substring(0, path.Length - Path.GetExtension(path).Length));
            if (owner != null)
            {
                codeFile.Parent = owner;
                owner.LightCodeFile = codeFile;
            }
            else
            {
                Reparent(codeFile, Path.GetDirectoryName(path));
            }

            _lightProjectElements.Add(codeFile);
            if (LightCodeLoaded != null)
            {
                LightCodeLoaded(codeFile);
            }
            return codeFile;
        }

        private void Reparent(LightProjectElement element, string folderPath)
        {
            var oldParent = element.Parent as LightFolder;
            if (oldParent != null)
            {
                oldParent.Children.Remove(element);
            }

            var newParent = _lightTestsProvider.ProjectFolders.FirstOrDefault(f => string.Equals(f.Path.TrimEnd('\\', '/'), folderPath.TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase));
            element.Parent = newParent;
            if (newParent != null)
            {
                newParent.Children.Add(element);
            }
        }

        /// <summary>
        /// Everything under the folder (or under a test: its code-behind), at any depth.
        /// </summary>
        private IEnumerable<LightProjectElement> ElementsUnder(LightProjectElement element)
        {
            var folder = element as LightFolder;
            if (folder == null)
            {
                var lightTest = element as LightTest;
                return lightTest != null && lightTest.LightCodeFile != null ? new LightProjectElement[] { lightTest.LightCodeFile } : new LightProjectElement[0];
            }

            var prefix = folder.Path.TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            return _lightProjectElements.Where(e => e != folder && e.Path != null && e.Path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        private void RemoveFromProject(LightProjectElement element)
        {
            foreach (var child in ElementsUnder(element).ToList())
            {
                _lightProjectElements.Remove(child);
                if (child is LightFolder)
                {
                    _lightTestsProvider.ProjectFolders.Remove((LightFolder)child);
                }
            }

            var parent = element.Parent as LightFolder;
            if (parent != null)
            {
                parent.Children.Remove(element);
            }
            if (element is LightFolder)
            {
                _lightTestsProvider.ProjectFolders.Remove((LightFolder)element);
            }
            _lightProjectElements.Remove(element);
        }

        /// <summary>
        /// References that the moved test holds are taken over to its new path; references to it take its
        /// new relative path.
        /// </summary>
        private void UpdateTestAsStepReferences(string oldPath, LightTest lightTest)
        {
            var references = TestAsStepReferences;
            foreach (var reference in references.Where(r => r.ExtractedFrom == oldPath).ToList())
            {
                references.Remove(reference);
                references.Add(new LightTestAsStepReference(lightTest.Path)
                {
                    RefId = reference.RefId,
                    RefPath = reference.RefPath,
                    RefName = reference.RefName,
                    StepId = reference.StepId,
                    StepOrder = reference.StepOrder
                });
            }

            foreach (var reference in references.Where(r => r.RefId == lightTest.Id))
            {
                reference.RefPath = lightTest.RelativePath;
            }
        }

        private void MoveFile(string oldPath, string newPath)
        {
            if (SourceControl == null || !SourceControl.IsConnected || !SourceControl.MoveItem(oldPath, newPath))
            {
                File.Move(oldPath, newPath);
            }
        }

        private static void CopyIfExists(string source, string destination)
        {
            if (File.Exists(source))
            {
                File.Copy(source, destination);
            }
        }

        /// <summary>
        /// The path itself when free, else with "(1)", "(2)"... before the extension.
        /// </summary>
        private static string NextAvailableFileName(string path)
        {
            var candidate = path;
            for (int i = 1; File.Exists(candidate) || Directory.Exists(candidate); i++)
            {
                candidate = Path.Combine(Path.GetDirectoryName(path), string.Format("{0}({1}){2}", Path.GetFileNameWithoutExtension(path), i, Path.GetExtension(path)));
            }
            return candidate;
        }

        #endregion

        #region Forwarded provider events

        private void OnBeforeLightProjectLoad(BeforeProjectLoadArgs args)
        {
            if (BeforeProjectLoad != null)
            {
                BeforeProjectLoad(args);
            }
        }

        private void OnFolderDiscovered(LightFolder folder)
        {
            _lightProjectElements.Add(folder);
            if (FolderDiscovered != null)
            {
                FolderDiscovered(folder);
            }
        }

        private void OnLightTestLoaded(LightTest lightTest)
        {
            if (!_lightProjectElements.Contains(lightTest))
            {
                _lightProjectElements.Add(lightTest);
            }
            if (LightTestLoaded != null)
            {
                LightTestLoaded(lightTest);
            }
        }

        private void OnLightTestsLoaded()
        {
            if (LightTestsLoaded != null)
            {
                LightTestsLoaded();
            }
        }

        private void OnDataSourceItemLoaded(LightDataSourceElement dataSource)
        {
            _lightProjectElements.Add(dataSource);
            if (DataSourceItemLoaded != null)
            {
                DataSourceItemLoaded(dataSource);
            }
        }

        private void OnBeforeElementsLoad()
        {
            if (BeforeElementsLoad != null)
            {
                BeforeElementsLoad();
            }
        }

        private void OnElementLoaded(LightElementNode node)
        {
            if (ElementLoaded != null)
            {
                ElementLoaded(node);
            }
        }

        private void OnElementsLoaded()
        {
            if (ElementsLoaded != null)
            {
                ElementsLoaded();
            }
        }

        private void OnElementsReplacementStarted()
        {
            if (ElementsReplacementStarted != null)
            {
                ElementsReplacementStarted();
            }
        }

        private void OnElementsReplacementEnded()
        {
            if (ElementsReplacementEnded != null)
            {
                ElementsReplacementEnded();
            }
        }

        private void OnTestOpened(TestBase test)
        {
            if (TestOpened != null)
            {
                TestOpened(test);
            }
        }

        #endregion
    }
}
