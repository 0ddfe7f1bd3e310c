// Stands in for the IDE's host of the project tree (StandaloneHost, declared in no file of the first commit): a plain
// host that lets the project nodes and the providers run without the IDE. It does on disk what the IDE does through
// source control (a move, an edit, a delete), keeps the code service and the interaction service it is given, and
// writes its status and log lines to the trace log instead of a status bar; it raises the events of tests (deleted,
// selected, saving), of test lists (selected, deleted) and of the project's closing that its views follow, and hands on the window (UIInteraction) the IDE gives it.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.SourceControl;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Reporting;
using Telerik.TestStudio.Shared.Storage.Cloud;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// The host of the project tree: the nodes move, edit and delete their files through it.
    /// </summary>
    public class StandaloneHost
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
        /// Raised when a run result node deleted its result.
        /// </summary>
        public event EventHandler<LightRunResultEventArgs> RunResultDeleted;

        public void FireRunResultDeleted(LightRunResultEventArgs e)
        {
            RunResultDeleted?.Invoke(this, e);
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
    }
}
