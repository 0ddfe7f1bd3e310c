// Stands in for the IDE's host of the project tree (StandaloneHost, declared in no file of the first commit): a plain
// host that lets the project nodes and the providers run without the IDE. It does on disk what the IDE does through
// source control (a move, an edit, a delete), keeps the code service and the interaction service it is given, and
// writes its status and log lines to the trace log instead of a status bar; once it starts it answers its interaction
// service's errors, prompts and notices with message boxes; it raises the events of tests (deleted,
// selected, saving), of test lists (selected, deleted) and of the project's closing that its views follow, and hands on the window (UIInteraction) the IDE gives it.
// It is the IDE's IUIProject (the project explorer's controller finds it as Orchestrator.Current.UIProject): it opens,
// creates, saves and closes projects through the project's data manager (ProjectDataManager, resolved from the
// project's scope of the container), builds them through Project.Compile, hands code work to its code service, and
// raises the project, test, code file and folder events the views follow. It has no source control client: binding a
// project to a repository writes the binding into the project settings, and a project is taken from a server folder
// only when it is already in the local folder.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.SourceControl;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Reporting;
using Telerik.TestStudio.Shared.Storage.Cloud;
using CodeGenerationLanguage = ArtOfTest.Common.Design.CodeGeneration.CodeGenerationLanguage;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// The host of the project tree: the nodes move, edit and delete their files through it.
    /// </summary>
    public class StandaloneHost : IUIProject
    {
        private readonly IUserInteractionService _interactionService = new GenericUserInteractionService();

        /// <summary>
        /// The code service of the open project's code files.
        /// </summary>
        public ICodeService CodeService { get; set; }

        /// <summary>
        /// Raises errors, prompts and notifications to whoever listens.
        /// </summary>
        public IUserInteractionService InteractionService
        {
            get { return _interactionService; }
        }

        /// <summary>
        /// Moves a file; false (with an empty message) when the target already exists.
        /// </summary>
        public bool MoveControlledFile(IRepositoryInfo repository, string oldPath, string newPath, out string message)
        {
            message = string.Empty;
            if (File.Exists(newPath))
                return false;
            try
            {
                File.Move(oldPath, newPath);
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Moves a folder; false (with an empty message) when the target already exists.
        /// </summary>
        public bool MoveControlledDirectory(IRepositoryInfo repository, string oldPath, string newPath, out string message)
        {
            message = string.Empty;
            if (Directory.Exists(newPath) || File.Exists(newPath))
                return false;
            try
            {
                Directory.Move(oldPath, newPath);
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Makes a file ready for editing: a read-only file is made writable.
        /// </summary>
        public void EditControlledFile(IRepositoryInfo repository, string path, bool promptOnError)
        {
            EditControlledFiles(repository, new[] { path }, promptOnError, false);
        }

        public void EditControlledFiles(IRepositoryInfo repository, string[] paths, bool promptOnError, bool recursive)
        {
            foreach (string path in paths.Where(File.Exists))
            {
                FileInfo info = new FileInfo(path);
                if (info.IsReadOnly)
                    info.IsReadOnly = false;
            }
        }

        /// <summary>
        /// Makes all files of a node ready for editing.
        /// </summary>
        public void EditControlledNode(FileBasedNode node, bool promptOnError, bool recursive)
        {
            EditControlledFiles(node.Repository, node.GetAllFiles(recursive).ToArray(), promptOnError, recursive);
        }

        public bool DeleteControlledFile(IRepositoryInfo repository, string path, bool promptOnError)
        {
            return SafeFileOperations.DeleteFile(path, promptOnError);
        }

        public void SetHostStatus(string status)
        {
            TraceInfo.TestStudio.WriteLine(status);
        }

        public void LogMessage(string message, bool includeTimestamp)
        {
            TraceInfo.TestStudio.WriteLine(includeTimestamp ? string.Format("{0:G} {1}", DateTime.Now, message) : message);
        }

        /// <summary>
        /// The scheduled jobs of the project's test lists live on a scheduling server; this host has none, so there
        /// are none to update.
        /// </summary>
        public Task UpdateScheduledJobsToStorageAsync(Project project, CloudStorageCredentials credentials)
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// Gives each node under the folder the source control status of its project element.
        /// </summary>
        public void UpdateSourceControlStatusRecursive(FileBasedNodeCollection folder)
        {
            var elements = folder.ContainingProject.Project.DataManager.LightProject.LightProjectElements;
            foreach (FileBasedNode node in folder.Children)
            {
                var element = elements.FirstOrDefault(e => string.Equals(e.Path, node.FilePath, StringComparison.OrdinalIgnoreCase));
                if (element != null)
                    node.SourceControlStatus = element.SourceControlStatus;
                if (node is FileBasedNodeCollection)
                    UpdateSourceControlStatusRecursive((FileBasedNodeCollection)node);
            }
        }

        /// <summary>
        /// The endings of the files in a project's folders that belong to one user and not to the project, so are
        /// not uploaded with it: the user's own settings (UserSettings' per-user files) and Visual Studio's per-user
        /// options.
        /// </summary>
        public static string[] GetKnownProjectFolderFileTypesToIgnore()
        {
            return new string[] { "PerUserSettings.xml", "PerUserSettings.json", ".suo", ".user" };
        }

        /// <summary>
        /// The host's window (the IDE): switches its views and shows its status. Null when no window hosts the
        /// project.
        /// </summary>
        public IHostInteraction UIInteraction { get; set; }

        /// <summary>
        /// Whether the results view holds the project's latest results; a run started from a dialog clears it so that
        /// the results are read again.
        /// </summary>
        public bool AreResultsInitialized { get; set; }

        /// <summary>
        /// Raised when a test is deleted from the project.
        /// </summary>
        public event EventHandler<DeleteTestEventArg> TestDeleted;

        /// <summary>
        /// Raised when the user selects a test.
        /// </summary>
        public event EventHandler<TestEventArg> TestSelected;

        /// <summary>
        /// Raised before a test is saved.
        /// </summary>
        public event EventHandler<TestEventArg> TestSaving;

        public void FireTestDeleted(DeleteTestEventArg e)
        {
            TestDeleted?.Invoke(this, e);
        }

        public void FireTestSelected(TestEventArg e)
        {
            TestSelected?.Invoke(this, e);
        }

        public void FireTestSaving(TestEventArg e)
        {
            TestSaving?.Invoke(this, e);
        }

        /// <summary>
        /// Raises TestSaving for each test about to be saved: the loaded tests (those the save writes) of the light tests
        /// among the elements.
        /// </summary>
        private void FireTestSaving(Project project, IList<LightProjectElement> elements)
        {
            foreach (Test test in project.DataManager.ProjectModule.CachedTests.OfType<Test>().Where(t => elements.OfType<LightTest>().Any(lt => lt.Id == t.UniqueId)))
                FireTestSaving(new TestEventArg(test));
        }

        /// <summary>
        /// Gets a test ready to run. This host keeps no unsaved editors and builds no code, so a test is ready when
        /// it is given; without one, the error is raised (when doDisplayErrors is set) and false returned.
        /// </summary>
        public bool PrepareToExecuteTest(Test test, bool doDisplayErrors = true)
        {
            if (test == null)
            {
                if (doDisplayErrors)
                {
                    InteractionService.TriggerErrorRequest(new Error { Message = "No test is selected to run." });
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Raised when the user selects test lists, and when the lists manager selects the lists it made.
        /// </summary>
        public event EventHandler<TestListNodeEventArg> TestListSelectionChanged;

        /// <summary>
        /// Raised after test lists were deleted.
        /// </summary>
        public event EventHandler<TestListNodeEventArg> TestListDeleted;

        /// <summary>
        /// Raised after the open project was closed.
        /// </summary>
        public event EventHandler<ProjectClosedEventArg> ProjectClosed;

        public void FireTestListSelectionChanged(System.Collections.Generic.List<TestListNode> nodes)
        {
            TestListSelectionChanged?.Invoke(this, new TestListNodeEventArg(nodes));
        }

        public void FireTestListDeleted(System.Collections.Generic.List<TestListNode> nodes)
        {
            TestListDeleted?.Invoke(this, new TestListNodeEventArg(nodes));
        }

        public void FireProjectClosed(ProjectClosedEventArg e)
        {
            ProjectClosed?.Invoke(this, e);
        }

        /// <summary>
        /// The controller of the test lists tab (it sets itself here as it is created). Kept in an object field, so that
        /// the host's own type loads where the controller's WPF view can't (the model's tests under Mono).
        /// </summary>
        public ArtOfTest.WebAii.Design.UI.TestLists.TestListsExplorerController TestListsController
        {
            get { return (ArtOfTest.WebAii.Design.UI.TestLists.TestListsExplorerController)testListsController; }
            set { testListsController = value; }
        }

        private object testListsController;

        /// <summary>
        /// Raised when the open project's test lists were read (the test lists tab shows them).
        /// </summary>
        public event EventHandler<TestListNodeCollectionEventArgs> TestListsLoaded;

        /// <summary>
        /// Raised when a test of the open project was renamed or moved: its old and new full paths.
        /// </summary>
        public event EventHandler<RenameEventArg> TestRenamed;

        /// <summary>
        /// Raised when a local run of test lists starts, and when it ends.
        /// </summary>
        public event EventHandler TestListExecutionStarted;
        public event EventHandler TestListExecutionCompleted;

        public void FireTestListsLoaded(System.Collections.ObjectModel.ObservableCollection<TestListNode> nodes)
        {
            TestListsLoaded?.Invoke(this, new TestListNodeCollectionEventArgs(nodes));
        }

        public void FireTestListExecutionStarted()
        {
            TestListExecutionStarted?.Invoke(this, EventArgs.Empty);
        }

        public void FireTestListExecutionCompleted()
        {
            TestListExecutionCompleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Takes a new test list into the open project's test lists folder.
        /// </summary>
        public void AddTestList(TestListNode testList)
        {
            TestListFolderNode folder = SelectedProject.RootNode.TestLists;
            if (!folder.Children.Contains(testList))
                folder.Children.Add(testList);
            if (!folder.TestListNodes.Contains(testList))
                folder.TestListNodes.Add(testList);
        }

        /// <summary>
        /// Deletes a test list: its file, and its node from the project's test lists folder; then raises TestListDeleted.
        /// </summary>
        public void DeleteTestList(TestListNode testList)
        {
            if (File.Exists(testList.FilePath))
                File.Delete(testList.FilePath);
            if (testList.Parent != null)
                testList.Parent.Children.Remove(testList);
            if (SelectedProject != null)
                SelectedProject.RootNode.TestLists.TestListNodes.Remove(testList);
            FireTestListDeleted(new List<TestListNode> { testList });
        }

        /// <summary>
        /// The source control status of a file of the open project (a test list's): what the project's connected source
        /// control reports for it; Uncontrolled when the project has no repository or is not connected, or the query fails.
        /// </summary>
        public SourceControlStatus UpdateSourceControlStatus(IRepositoryInfo repository, string filePath)
        {
            var provider = SelectedProject?.DataManager?.SourceControlProvider;
            if (repository == null || provider == null || !provider.IsConnected)
                return SourceControlStatus.Uncontrolled;
            Dictionary<string, SourceControlStatus> states = provider.QueryFilesStates(filePath);
            SourceControlStatus status;
            return states != null && states.TryGetValue(filePath, out status) ? status : SourceControlStatus.Uncontrolled;
        }

        /// <summary>
        /// Raised when a run result node deleted its result.
        /// </summary>
        public event EventHandler<LightRunResultEventArgs> RunResultDeleted;

        public void FireRunResultDeleted(LightRunResultEventArgs e)
        {
            RunResultDeleted?.Invoke(this, e);
        }

        /// <summary>
        /// The runs a host without a project shows in its results viewer (the results viewer program's result files);
        /// null on a host that shows its project's results.
        /// </summary>
        public IList<RunResultNode> ResultViewerNodes { get; set; }

        /// <summary>
        /// The results view's calendar of the project's runs (set as it is initialized on this host); null until then.
        /// Kept in an object field, so that the host loads where WPF does not (the field's type is checked as the host
        /// loads, the property's only where it is used).
        /// </summary>
        public ArtOfTest.WebAii.Design.UI.ResultsViewerControl ResultViewer
        {
            get { return (ArtOfTest.WebAii.Design.UI.ResultsViewerControl)_resultViewer; }
            set { _resultViewer = value; }
        }

        private object _resultViewer;

        /// <summary>
        /// Raised when a run's result changed elsewhere (a manual test's result added to it), for the results view.
        /// </summary>
        public event EventHandler<RunResultNodeEventArgs> RunResultChanged;

        public void FireRunResultChanged(RunResultNode node)
        {
            RunResultChanged?.Invoke(this, new RunResultNodeEventArgs(node));
        }

        /// <summary>
        /// Raised when the results viewer has read the project's runs.
        /// </summary>
        public event EventHandler<ResultsLoadedEventArgs> ResultsLoaded;

        public void FireResultsLoaded(ResultsLoadedEventArgs e)
        {
            ResultsLoaded?.Invoke(this, e);
        }

        /// <summary>
        /// Works on the project without source control from now on.
        /// </summary>
        public void TakeProjectOffline(Project project)
        {
            project.UserSettings.IsOnline = false;
            OnlineChanged?.Invoke(this, new ArtOfTest.Common.GenericEventArgs<bool>(false));
        }

        /// <summary>
        /// The design host's root object (the orchestrator the host set as current).
        /// </summary>
        public Orchestrator Orchestrator
        {
            get { return Orchestrator.Current; }
        }

        /// <summary>
        /// The project open in the host.
        /// </summary>
        public Project SelectedProject
        {
            get { return Orchestrator.Current == null ? null : Orchestrator.Current.Project; }
        }

        /// <summary>
        /// Whether the open project works with its source control (not taken offline).
        /// </summary>
        public bool IsOnline
        {
            get { return SelectedProject != null && SelectedProject.UserSettings.IsOnline; }
        }

        /// <summary>
        /// Raised with the new state when the open project goes offline.
        /// </summary>
        public event EventHandler<ArtOfTest.Common.GenericEventArgs<bool>> OnlineChanged;

        /// <summary>
        /// Raised by the host before it loads a project's files (the project explorer sets itself up for them).
        /// </summary>
        public event Action BeforeLightProjectLoad;

        private SchedulingManager schedulingManager;

        /// <summary>
        /// The host's view of the scheduling server (made on first use).
        /// </summary>
        public SchedulingManager SchedulingManager
        {
            get { return schedulingManager ?? (schedulingManager = new SchedulingManager()); }
        }

        /// <summary>
        /// The application's container (the services registered once for the host).
        /// </summary>
        public Autofac.ILifetimeScope AppContainer { get; set; }

        /// <summary>
        /// The open project's scope of the container (its providers).
        /// </summary>
        public Autofac.ILifetimeScope ScopedContainer { get; set; }

        #region IUIProject: services, status and code

        /// <summary>
        /// The host's window hands itself to the host.
        /// </summary>
        public void AssignHostInteraction(IHostInteraction hostInteraction)
        {
            UIInteraction = hostInteraction;
        }

        public void AssignCodeService(ICodeService codeService)
        {
            CodeService = codeService;
        }

        /// <summary>
        /// The project's language: known already, or chosen through the code service (false when no language is chosen).
        /// </summary>
        public bool DisplayLanguageSelector(Project project)
        {
            if (project.ProjectLanguage != CodeGenerationLanguage.NotSet)
                return true;
            return CodeService != null && CodeService.DisplayLanguageSelector(project);
        }

        public void SetHostStatus(string text, bool showProgressBar)
        {
            if (UIInteraction != null)
                UIInteraction.SetHostStatus(text, showProgressBar);
            else
                SetHostStatus(text);
        }

        /// <summary>
        /// The light test of a test of the open project (by its id), or null.
        /// </summary>
        private LightTest FindLightTest(ArtOfTest.Common.Design.ProjectModel.TestBase test)
        {
            if (test == null || SelectedProject == null || SelectedProject.DataManager == null)
                return null;
            return SelectedProject.DataManager.LightProject.LightProjectElements.OfType<LightTest>().FirstOrDefault(t => t.Id == test.UniqueId);
        }

        public void ShowTestCodeFile(Test test, ArtOfTest.Common.Design.Extensibility.IStepViewModel step)
        {
            LightTest lightTest = FindLightTest(test);
            if (lightTest == null || lightTest.LightCodeFile == null || CodeService == null)
                return;
            CodeService.ShowTestCodeFile(lightTest.LightCodeFile, step == null || step.AutomationStep == null ? null : step.AutomationStep.Id);
        }

        public void AddCodedFunction(Test test, AutomationStep step, string functionContent, bool positionCodedStep)
        {
            LightTest lightTest = FindLightTest(test);
            if (lightTest == null || CodeService == null)
                return;
            if (lightTest.LightCodeFile == null)
                CodeService.CreateCodeBehindFile(lightTest);
            CodeService.AddCodedFunction(lightTest, lightTest.LightCodeFile, step, functionContent, positionCodedStep);
        }

        public void DeleteCodedFunction(Test test, AutomationStep step)
        {
            if (CodeService != null)
                CodeService.DeleteCodedFunction(test, step);
        }

        public void UpdateCodedStepContent(AutomationStep automationStep)
        {
            LightTest lightTest = FindLightTest(automationStep.OwnerTest);
            if (lightTest != null && lightTest.LightCodeFile != null && CodeService != null)
                CodeService.UpdateScriptStepContent(lightTest.LightCodeFile, automationStep);
        }

        public List<string> GetCodedFunctions(Test test, out string parsingError)
        {
            parsingError = null;
            LightTest lightTest = FindLightTest(test);
            if (lightTest == null || lightTest.LightCodeFile == null || CodeService == null)
                return new List<string>();
            return CodeService.GetCodedFunctions(lightTest.LightCodeFile, out parsingError);
        }

        /// <summary>
        /// A reference of the project's code: kept in the project settings, and given to the code service.
        /// </summary>
        public void AddProjectReference(Project project, string assemblyFullName)
        {
            if (!project.UserSettings.ProjectReferences.Contains(assemblyFullName))
            {
                project.UserSettings.ProjectReferences.Add(assemblyFullName);
                OnProjectDirtied(project.ProjectFileFullPath);
            }
            if (CodeService != null)
                CodeService.SetProjectReference(project, assemblyFullName);
        }

        /// <summary>
        /// A reference's assembly name without its file extension (.dll or .exe), as it is loaded by name.
        /// </summary>
        public string RemoveAssemblyExtension(string assemblyName)
        {
            if (assemblyName.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) || assemblyName.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                return assemblyName.Substring(0, assemblyName.Length - 4);
            return assemblyName;
        }

        public void RemoveProjectReference(Project project, string assemblyFullName)
        {
            if (project.UserSettings.ProjectReferences.Remove(assemblyFullName))
                OnProjectDirtied(project.ProjectFileFullPath);
            if (CodeService != null)
                CodeService.RemoveProjectReference(project, assemblyFullName);
        }

        /// <summary>
        /// The folder the open project's code is built into (the settings' output folder, else bin), as Project.Compile
        /// writes it; a test of the project runs from there.
        /// </summary>
        public string GetOutputFolder(string testPath)
        {
            Project project = SelectedProject;
            return project == null ? Path.GetDirectoryName(testPath) : ArtOfTest.WebAii.Design.Execution.CommandLineHelper.GetBinaryFolder(project, project.ProjectFullPath);
        }

        public string GetOutputFileName(string testPath)
        {
            Project project = SelectedProject;
            return project == null ? null : project.UserSettings.AssemblyName + ".dll";
        }

        /// <summary>
        /// The names of the project's tests (its loaded light tests; the test files in its folder when it is not loaded).
        /// </summary>
        public List<string> GetTestNames(Project proj)
        {
            if (proj.DataManager != null)
                return proj.DataManager.LightProject.LightProjectElements.OfType<LightTest>().Select(t => t.Name).ToList();
            return Directory.GetFiles(proj.ProjectFullPath, "*.tstest", SearchOption.AllDirectories).Select(Path.GetFileNameWithoutExtension).ToList();
        }

        /// <summary>
        /// Adds an existing file to the open project: it is copied into the project folder unless it is there already,
        /// and the project's files are read again.
        /// </summary>
        public void AddFile(string location)
        {
            Project project = SelectedProject;
            if (project == null || !File.Exists(location))
                return;
            string target = Path.Combine(project.ProjectFullPath, Path.GetFileName(location));
            if (!Path.GetFullPath(location).StartsWith(Path.GetFullPath(project.ProjectFullPath), StringComparison.OrdinalIgnoreCase) && !File.Exists(target))
                File.Copy(location, target);
            if (project.DataManager != null)
                project.DataManager.LightProject.SmartRefresh();
        }

        public CompilerResults BuildProject(Project project, bool skipInDevelopment)
        {
            SetHostStatus("Building project...", true);
            CompilerResults results = project.Compile(skipInDevelopment);
            foreach (CompilerError error in results.Errors)
                LogMessage(error.ToString(), true);
            SetHostStatus(results.Errors.HasErrors ? "Build failed." : "Build succeeded.", false);
            return results;
        }

        /// <summary>
        /// The open project's (or the given project's) data sources, test lists or run results folder.
        /// </summary>
        public string GetSpecialFolder(Project project, SpecialFolders folder)
        {
            project = project ?? SelectedProject;
            if (project == null)
                return null;
            switch (folder)
            {
                case SpecialFolders.Data:
                    return Path.Combine(project.ProjectFullPath, "Data");
                case SpecialFolders.TestLists:
                    return Path.Combine(project.ProjectFullPath, "TestLists");
                default:
                    return Path.Combine(project.ProjectFullPath, ArtOfTest.WebAii.Design.Execution.RunResult.ResultsFolderName);
            }
        }

        public void OnProjectDirtied(string projectPath)
        {
            if (SelectedProject != null && string.Equals(projectPath, SelectedProject.ProjectFileFullPath, StringComparison.OrdinalIgnoreCase))
                SelectedProject.IsDirty = true;
            if (Orchestrator != null)
                Orchestrator.OnProjectDirtied(projectPath);
        }

        /// <summary>
        /// A new test at path (its folder and name) of the source test's kind, saved in the open project.
        /// </summary>
        public Test CreateTest(string path, Test sourceTest)
        {
            Project project = SelectedProject;
            if (project == null)
                return null;
            string fullPath = Path.ChangeExtension(path, ".tstest");
            string relative = fullPath.StartsWith(project.ProjectFullPath, StringComparison.OrdinalIgnoreCase)
                ? fullPath.Substring(project.ProjectFullPath.Length).TrimStart('\\', '/') : fullPath;
            var test = new Test(Path.GetFileNameWithoutExtension(fullPath), relative);
            // The project's id goes into the test (ProjectId): a test of another project's id is read as copied and given a new id.
            test.Project = project;
            if (sourceTest != null)
                test.TestType = sourceTest.TestType;
            string warning;
            if (!TestFileHandler.SaveToDisk(test, out warning, project))
            {
                InteractionService.TriggerErrorRequest(new Error { Message = warning ?? string.Format("Unable to save the test '{0}'.", fullPath) });
                return null;
            }
            if (project.DataManager != null)
            {
                // The tests provider keeps the new test, as its CreateItem keeps one, so it opens and saves as the test
                // its caller goes on to fill.
                project.DataManager.FileSystemProvider.TestsBaseProvider.CachedTests.Add(test);
                project.DataManager.LightProject.SmartRefresh();
            }
            return test;
        }

        /// <summary>
        /// The element explorer the host shows (set by the host).
        /// </summary>
        public ArtOfTest.WebAii.Design.UI.IElementsExplorer ElementsExplorer { get; set; }

        /// <summary>
        /// The scope of the project at projectPath: the open project's, or none.
        /// </summary>
        public Autofac.ILifetimeScope GetProjectScope(string projectPath)
        {
            Project project = SelectedProject;
            if (project != null && string.Equals(Path.GetFullPath(projectPath).TrimEnd('\\', '/'), Path.GetFullPath(project.ProjectFullPath).TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase))
                return ScopedContainer;
            return null;
        }

        #endregion

        #region Projects: open, create, save, close

        public event EventHandler<TestEventArg> TestSaved;
        public event EventHandler<TestEventArg> TestClosed;
        public event EventHandler<ProjectEventArgs> ProjectCreated;
        public event EventHandler<ProjectEventArgs> ProjectOpened;
        public event EventHandler<RenameEventArg> ProjectRenamed;
        public event EventHandler<ProjectClosedEventArg> ProjectClosing;
        public event EventHandler<ProjectEventArgs> ProjectSelected;
        public event EventHandler<ProjectEventArgs> ProjectSaved;

        // The project's scope was begun by this host (OpenProject), so closing the project ends it.
        private bool ownsProjectScope;

        /// <summary>
        /// Loads the project in the folder through a data manager of a new project scope of the application's container
        /// (the project explorer sets itself up for it on BeforeLightProjectLoad; the light elements' extensions resolve
        /// from that scope) and makes it the open project.
        /// </summary>
        public Project OpenProject(string projectFolder, string vsProjectPath, bool isNew)
        {
            return OpenProject(projectFolder, vsProjectPath, isNew, CodeGenerationLanguage.NotSet);
        }

        private Project OpenProject(string projectFolder, string vsProjectPath, bool isNew, CodeGenerationLanguage language)
        {
            if (SelectedProject != null)
                CloseProject(SelectedProject, true);

            if (AppContainer != null)
            {
                ScopedContainer = AppContainer.BeginLifetimeScope();
                ownsProjectScope = true;
                LightTestExtensions.ScopedContainer = LightTestAsStepExtensions.ScopedContainer = LightElementNodeExtensions.ScopedContainer = ScopedContainer;
            }
            ProjectDataManager manager = ScopedContainer != null && Autofac.ResolutionExtensions.IsRegistered<ProjectDataManager>(ScopedContainer)
                ? Autofac.ResolutionExtensions.Resolve<ProjectDataManager>(ScopedContainer) : new ProjectDataManager();
            // The manager's providers come from the project's scope (the application's container without one).
            if (manager.AppContainer == null)
                manager.AppContainer = ScopedContainer ?? AppContainer;
            BeforeLightProjectLoad?.Invoke();

            if (isNew)
                manager.CreateProject(projectFolder, string.Empty, vsProjectPath ?? string.Empty, language);
            else
                manager.LoadProject(projectFolder, string.Empty, vsProjectPath ?? string.Empty);
            Project project = manager.OwnerProject;
            if (project == null)
            {
                InteractionService.TriggerErrorRequest(new Error { Message = string.Format("Unable to open the project in '{0}'.", projectFolder) });
                return null;
            }
            project.DataManager = manager;
            project.RootNode = new ProjectNode(this, projectFolder, project);
            manager.LightProject.LightTestMoved += moved => TestRenamed?.Invoke(this, new RenameEventArg(moved.OldPath, moved.Test.Path));
            if (Orchestrator != null)
                Orchestrator.Project = project;
            RecentProjects.Remove(projectFolder);
            RecentProjects.Insert(0, projectFolder);

            var args = new ProjectEventArgs(project);
            if (isNew)
                ProjectCreated?.Invoke(this, args);
            ProjectOpened?.Invoke(this, args);
            FireProjectSelected(args);
            return project;
        }

        /// <summary>
        /// The folders of the projects this host opened, the latest first (the IDE's application menu and its welcome
        /// view list them, and open one when it is clicked). Written from those callers.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<string> RecentProjects { get; } = new System.Collections.ObjectModel.ObservableCollection<string>();

        /// <summary>
        /// Creates a project (its folder and settings, in the language given unless NotSet) and opens it.
        /// </summary>
        public Project CreateNewProject(string projectFolder, CodeGenerationLanguage language)
        {
            return OpenProject(projectFolder, null, true, language);
        }

        /// <summary>
        /// Closes the project: its data manager lets go of its files, the project scope this host began ends and no
        /// project is open.
        /// </summary>
        public void CloseProject(Project project, bool closeTests)
        {
            if (project == null)
                return;
            ProjectClosing?.Invoke(this, new ProjectClosedEventArg(project));
            if (closeTests && Orchestrator != null && Orchestrator.ActiveTest is Test)
            {
                FireTestClosed(new TestEventArg((Test)Orchestrator.ActiveTest));
                Orchestrator.ActiveTest = null;
            }
            ProjectDataManager dataManager = project.DataManager;
            if (dataManager != null)
                dataManager.CloseProject();
            if (CodeService != null)
                CodeService.UnloadProject(project);
            if (Orchestrator != null && Orchestrator.Project == project)
                Orchestrator.Project = null;
            if (ownsProjectScope && ScopedContainer != null)
            {
                ScopedContainer.Dispose();
                ScopedContainer = null;
                ownsProjectScope = false;
                LightTestExtensions.ScopedContainer = LightTestAsStepExtensions.ScopedContainer = LightElementNodeExtensions.ScopedContainer = null;
            }
            // The closed event's handlers still reach the project's data, which then goes.
            FireProjectClosed(new ProjectClosedEventArg(project));
            project.DataManager = null;
        }

        /// <summary>
        /// Saves the open project's settings and its dirty tests and code files.
        /// </summary>
        public Task SaveAllFilesAsync(bool includeProjectSettings)
        {
            Project project = SelectedProject;
            if (project == null || project.DataManager == null)
                return Task.FromResult(0);
            List<LightProjectElement> dirty = GetDirtyElements(project.DataManager.LightProject.LightProjectElements);
            if (!includeProjectSettings)
                dirty.RemoveAll(e => e is LightProject);
            FireTestSaving(project, dirty);
            return project.DataManager.LightProject.SaveProjectElementsAsync(dirty).ContinueWith(t =>
            {
                if (t.Exception == null)
                    ProjectSaved?.Invoke(this, new ProjectEventArgs(project));
            });
        }

        /// <summary>
        /// The IDE's own settings for this run (the main window's quick start dialog on a new project).
        /// </summary>
        public AppSettings AppSettings { get; } = new AppSettings();

        /// <summary>
        /// Whether the IDE's project view shows its test lists and results beside the project (the dashboard).
        /// </summary>
        public bool IsDashboardView { get; set; }

        /// <summary>
        /// Before the IDE closes: the open project's unsaved files are offered for saving (Cancel, or a failed save,
        /// keeps the IDE open: false) and the project is closed.
        /// </summary>
        public bool PrepareForExit()
        {
            Project project = SelectedProject;
            if (project == null)
                return true;
            if (project.DataManager != null && !PromptAndSaveFiles(GetDirtyElements(project.DataManager.LightProject.LightProjectElements)))
                return false;
            CloseProject(project, true);
            return true;
        }

        /// <summary>
        /// The IDE's end, after PrepareForExit: the orchestrator Startup made current is let go, so no design-time code
        /// reaches this host any more, the recorder host Startup opened is closed, and the host stops answering its
        /// interaction service.
        /// </summary>
        public void ShutDown()
        {
            if (Orchestrator.Current != null && Orchestrator.Current.UIProject == this)
                Orchestrator.Current = null;
            if (RecorderServiceHost != null)
            {
                ((RecorderHost)RecorderServiceHost.SingletonInstance).Close();
                RecorderServiceHost.Abort();
            }
            RecorderServiceHost = null;
            InteractionService.ErrorRequest -= ShowError;
            InteractionService.PromptRequest -= ShowPrompt;
            InteractionService.NotifyRequest -= ShowNotification;
        }

        /// <summary>
        /// Copies the open project's folder to a new folder and opens the copy.
        /// </summary>
        public void SaveAsProject(string newProjectFolder)
        {
            Project project = SelectedProject;
            if (project == null)
                return;
            string source = Path.GetFullPath(project.ProjectFullPath);
            foreach (string dir in Directory.GetDirectories(source, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(Path.Combine(newProjectFolder, dir.Substring(source.Length).TrimStart('\\', '/')));
            Directory.CreateDirectory(newProjectFolder);
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
                File.Copy(file, Path.Combine(newProjectFolder, file.Substring(source.Length).TrimStart('\\', '/')), true);
            // The copy is a project of its own, with its own guid as a new project gets one (the storage and the
            // scheduling server know a project by it); its load then gives the copied tests new ids of that project.
            string settingsPath = Path.Combine(newProjectFolder, UserSettings.SETTINGS_FILENAME);
            var settingsHandler = new FileHandler<UserSettings>();
            UserSettings settings = settingsHandler.LoadFromDisk(settingsPath, true);
            settings.ProjectGuid = Guid.NewGuid();
            settingsHandler.SaveToDisk(settingsPath, settings);
            string oldPath = project.ProjectFileFullPath;
            Project copy = OpenProject(newProjectFolder, null, false);
            if (copy != null)
                ProjectRenamed?.Invoke(this, new RenameEventArg(oldPath, copy.ProjectFileFullPath));
        }

        /// <summary>
        /// The folder a new project goes in: beside the open project, else the user's documents.
        /// </summary>
        public string GetDefaultProjectLocation()
        {
            if (SelectedProject != null)
                return Path.GetDirectoryName(Path.GetFullPath(SelectedProject.ProjectFullPath).TrimEnd('\\', '/'));
            return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }

        /// <summary>
        /// The path of a new project's folder in the default location: TestProject1, or the first number not taken.
        /// </summary>
        public string GetDefaultNewProjectName()
        {
            string location = GetDefaultProjectLocation();
            int number = 1;
            while (Directory.Exists(Path.Combine(location, "TestProject" + number)))
                number++;
            return Path.Combine(location, "TestProject" + number);
        }

        /// <summary>
        /// The tests and code files with unsaved changes, and the project itself when its settings have them.
        /// </summary>
        public List<LightProjectElement> GetDirtyElements(IEnumerable<LightProjectElement> elements)
        {
            return elements.Where(e => (e is LightTest && ((LightTest)e).IsDirty) || (e is LightCodeFile && ((LightCodeFile)e).IsDirty)
                                       || (e is LightProject && ((LightProject)e).IsDirty)).ToList();
        }

        /// <summary>
        /// Asks whether to save the dirty files (without asking when saveWithoutPrompt is set): Yes puts them in
        /// itemsToBeSaved, No leaves them; Cancel (when the project is not closing) stops the caller (false).
        /// </summary>
        public bool PromptForDirtyFiles(IList<LightProjectElement> dirtyElements, List<LightProjectElement> itemsToBeSaved, bool saveWithoutPrompt, bool closingProject)
        {
            if (dirtyElements == null || dirtyElements.Count == 0)
                return true;
            if (!saveWithoutPrompt)
            {
                var prompt = new Prompt { Message = string.Format("Save changes to the following files?{0}{1}", Environment.NewLine,
                    string.Join(Environment.NewLine, dirtyElements.Select(e => e.FriendlyName))) };
                InteractionService.TriggerPromptRequest(prompt);
                if (prompt.Option == InteractionOptions.Cancel)
                    return closingProject;
                if (prompt.Option == InteractionOptions.No)
                    return true;
            }
            itemsToBeSaved.AddRange(dirtyElements);
            return true;
        }

        public bool PromptAndSaveFiles(object files)
        {
            return PromptAndSaveFiles(files, true);
        }

        /// <summary>
        /// Saves the given project elements, asking first when prompt is set; false when the user cancels or a save
        /// fails.
        /// </summary>
        public bool PromptAndSaveFiles(object files, bool prompt)
        {
            var elements = (files as IEnumerable<LightProjectElement> ?? Enumerable.Empty<LightProjectElement>()).ToList();
            Project project = SelectedProject;
            if (elements.Count == 0 || project == null || project.DataManager == null)
                return true;
            var toSave = new List<LightProjectElement>();
            if (!PromptForDirtyFiles(elements, toSave, !prompt, false))
                return false;
            try
            {
                FireTestSaving(project, toSave);
                project.DataManager.LightProject.SaveProjectElements(toSave);
                return true;
            }
            catch (Exception ex)
            {
                InteractionService.TriggerErrorRequest(new Error { Message = ex.Message });
                return false;
            }
        }

        /// <summary>
        /// Makes the test the one the designer shows.
        /// </summary>
        public void OpenTest(ArtOfTest.Common.Design.ProjectModel.TestBase test)
        {
            if (Orchestrator != null)
                Orchestrator.ActiveTest = test;
            if (test is Test)
                FireTestSelected(new TestEventArg((Test)test));
        }

        #endregion

        #region Source control

        /// <summary>
        /// The open project is no longer bound to a repository.
        /// </summary>
        public void RemoveSourceControlBinding()
        {
            Project project = SelectedProject;
            if (project == null)
                return;
            project.UserSettings.SourceControlRepository = null;
            project.UserSettings.IsOnline = false;
            SaveProjectSettings(project);
            OnlineChanged?.Invoke(this, new ArtOfTest.Common.GenericEventArgs<bool>(false));
        }

        /// <summary>
        /// Binds the open project to the repository's folder: the binding is kept in the project settings.
        /// </summary>
        public void AddProjectToSourceControl(IRepositoryInfo repository, string serverPath)
        {
            Project project = SelectedProject;
            if (project == null)
                return;
            project.UserSettings.SourceControlRepository = repository;
            project.UserSettings.IsOnline = true;
            SaveProjectSettings(project);
            OnlineChanged?.Invoke(this, new ArtOfTest.Common.GenericEventArgs<bool>(true));
        }

        /// <summary>
        /// Works with the project's repository again and reads its files' states anew.
        /// </summary>
        public void ReconnectToSourceControl(ProjectNode rootNode)
        {
            Project project = SelectedProject;
            if (project == null)
                return;
            project.UserSettings.IsOnline = true;
            OnlineChanged?.Invoke(this, new ArtOfTest.Common.GenericEventArgs<bool>(true));
            if (rootNode != null)
                UpdateSourceControlStatusRecursive(rootNode);
        }

        /// <summary>
        /// Opens the project of a server folder from its local folder; this host has no source control client to get
        /// it, so a local folder without the project is reported.
        /// </summary>
        internal void OpenProjectFromSourceControl(ArtOfTest.WebAii.Design.UI.SourceControl.ServerItem serverFolder, string localPath)
        {
            if (!File.Exists(Path.Combine(localPath, UserSettings.SETTINGS_FILENAME)))
            {
                InteractionService.TriggerErrorRequest(new Error { Message = string.Format("No project of '{0}' is found in '{1}'.", serverFolder.Path, localPath) });
                return;
            }
            OpenProject(localPath, null, false);
        }

        private static void SaveProjectSettings(Project project)
        {
            new FileHandler<UserSettings>().SaveToDisk(Path.Combine(project.ProjectFullPath, UserSettings.SETTINGS_FILENAME), project.UserSettings);
        }

        /// <summary>
        /// Raised with the branch the project's repository works on after it changed.
        /// </summary>
        public event EventHandler<ArtOfTest.Common.GenericEventArgs<string>> BranchChanged;

        public void FireBranchChanged(string branch)
        {
            BranchChanged?.Invoke(this, new ArtOfTest.Common.GenericEventArgs<string>(branch));
        }

        #endregion

        #region Events of tests, code files and folders

        public event EventHandler<TestPropertyChangedEventArgs> TestPropertyChanged;
        public event EventHandler<ArtOfTest.Common.GenericEventArgs<LightTest>> TestReloaded;
        public event EventHandler<ArtOfTest.Common.GenericEventArgs<LightTest>> TestExcluded;
        public event EventHandler<ArtOfTest.Common.GenericEventArgs<LightCodeFile>> CodeFileExcluded;
        public event EventHandler<ArtOfTest.Common.GenericEventArgs<LightCodeFile>> CodeFileDeleted;
        public event EventHandler<ArtOfTest.Common.GenericEventArgs<LightFolder>> FolderExcluded;
        public event EventHandler CodeFilesReverted;

        public void FireTestPropertyChanged(TestPropertyChangedEventArgs e)
        {
            TestPropertyChanged?.Invoke(this, e);
        }

        public void FireTestReloaded(LightTest test)
        {
            TestReloaded?.Invoke(this, new ArtOfTest.Common.GenericEventArgs<LightTest>(test));
        }

        public void FireTestExcluded(LightTest test)
        {
            TestExcluded?.Invoke(this, new ArtOfTest.Common.GenericEventArgs<LightTest>(test));
        }

        public void FireCodeFileExcluded(LightCodeFile codeFile)
        {
            CodeFileExcluded?.Invoke(this, new ArtOfTest.Common.GenericEventArgs<LightCodeFile>(codeFile));
        }

        public void FireCodeFileDeleted(LightCodeFile codeFile)
        {
            CodeFileDeleted?.Invoke(this, new ArtOfTest.Common.GenericEventArgs<LightCodeFile>(codeFile));
        }

        public void FireFolderExcluded(LightFolder folder)
        {
            FolderExcluded?.Invoke(this, new ArtOfTest.Common.GenericEventArgs<LightFolder>(folder));
        }

        public void FireCodeFilesReverted()
        {
            CodeFilesReverted?.Invoke(this, EventArgs.Empty);
        }

        public void FireTestClosed(TestEventArg e)
        {
            TestClosed?.Invoke(this, e);
        }

        public void FireTestSaved(TestEventArg e)
        {
            TestSaved?.Invoke(this, e);
        }

        public void FireProjectSelected(ProjectEventArgs e)
        {
            ProjectSelected?.Invoke(this, e);
        }

        #endregion

        /// <summary>
        /// The IDE's start (its main window calls it first): the standalone edition's orchestrator becomes current, with
        /// this host as its project side, and the test packages in the Packages folder beside the host's assembly are
        /// loaded into Orchestrator.Packages. Each package then gives its recorder window (CreateRecorderWindowManager),
        /// kept in Orchestrator.Recorders under its type of test; a type that has one already (a host that starts up
        /// again on the same orchestrator) keeps it, and a package whose recorder fails is traced and has none. Last the
        /// recorder host (RecorderHost) that the recorders these windows connect call is opened, once per host. A host
        /// given no application container builds its own (DesignModule). The host answers its interaction service's
        /// errors, prompts and notices (the service calls it on the UI thread) with message boxes.
        /// </summary>
        public void Startup()
        {
            if (Orchestrator.Current == null)
                Orchestrator.Current = new Orchestrator { SKU = ArtOfTest.Common.Design.DesignSKU.Standalone };
            Orchestrator.Current.UIProject = this;
            StepCodeRequests.Subscribe(Orchestrator.Current);
            LoadPackages(Path.Combine(Path.GetDirectoryName(typeof(StandaloneHost).Assembly.Location), "Packages"));
            foreach (var pkg in Orchestrator.Current.Packages.Values.Where(p => !Orchestrator.Current.Recorders.ContainsKey(p.TestType)).ToList())
            {
                try
                {
                    var recorder = pkg.CreateRecorderWindowManager(this);
                    if (recorder != null)
                        Orchestrator.Current.Recorders[pkg.TestType] = recorder;
                }
                catch (Exception ex)
                {
                    TraceInfo.TestStudio.ReportException(ex);
                }
            }
            if (RecorderServiceHost == null)
                RecorderServiceHost = RecorderHost.Open(this);
            if (AppContainer == null)
            {
                var builder = new Autofac.ContainerBuilder();
                Autofac.ModuleRegistrationExtensions.RegisterModule(builder, new DesignModule(this));
                AppContainer = builder.Build();
            }
            InteractionService.ErrorRequest += ShowError;
            InteractionService.PromptRequest += ShowPrompt;
            InteractionService.NotifyRequest += ShowNotification;
        }

        private void ShowError(ErrorReportingArgs args)
        {
            ArtOfTest.Common.Design.UI.MessageBoxes.ShowErrorDialog(args.Message);
            args.Handled = true;
        }

        /// <summary>
        /// Asks the prompt's question with Yes, No and Cancel (the answers a prompt takes); the button chosen goes back
        /// into the prompt, and closing the box is Cancel.
        /// </summary>
        private void ShowPrompt(PromptReportingArgs args)
        {
            var result = ArtOfTest.Common.Design.UI.MessageBoxes.ShowDialog(args.Message,
                System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question);
            args.ChosenOption = result == System.Windows.Forms.DialogResult.Yes ? InteractionOptions.Yes
                : result == System.Windows.Forms.DialogResult.No ? InteractionOptions.No : InteractionOptions.Cancel;
            args.Handled = true;
        }

        private void ShowNotification(NotificationReportingArgs args)
        {
            ArtOfTest.Common.Design.UI.MessageBoxes.ShowDialog(args.Message, System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Information);
            args.Handled = true;
        }

        /// <summary>
        /// The service the connected recorders call (RecorderHost), which Startup opens once and ShutDown closes; null
        /// while it isn't open.
        /// </summary>
        internal System.ServiceModel.ServiceHost RecorderServiceHost { get; private set; }

        /// <summary>
        /// Loads each assembly of the folder and creates its first type implementing ITestStudioPkg, as the remote
        /// recorders load theirs; a package that supports the orchestrator's edition is initialized and registered by the
        /// type of test it creates. A folder that is missing or an assembly that fails is traced and skipped.
        /// </summary>
        internal void LoadPackages(string packagesPath)
        {
            if (!Directory.Exists(packagesPath))
            {
                TraceInfo.TestStudio.WriteLine(string.Format("Unable to locate the Packages directory ({0}). No Packages will be loaded.", packagesPath));
                return;
            }
            foreach (string file in Directory.GetFiles(packagesPath, "*.dll"))
            {
                try
                {
                    Type pkgType = System.Reflection.Assembly.LoadFile(file).GetTypes()
                        .FirstOrDefault(t => t.GetInterface(typeof(ArtOfTest.WebAii.Design.Extensibility.ITestStudioPkg).ToString()) != null);
                    if (pkgType == null)
                        continue;
                    var pkg = (ArtOfTest.WebAii.Design.Extensibility.ITestStudioPkg)Activator.CreateInstance(pkgType);
                    if (!pkg.SupportsSKU(Orchestrator.SKU))
                        continue;
                    pkg.Initialize(Orchestrator.SKU);
                    Orchestrator.Packages[pkg.TestType] = pkg;
                }
                catch (Exception ex)
                {
                    TraceInfo.TestStudio.ReportException(ex);
                }
            }
        }
    }
}
