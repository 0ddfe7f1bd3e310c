/*
 * Coordinates a test project's on-disk data with its source control connection. A
 * FileSystemProvider is created on first use and acts as the hub: the elements, data source, light
 * project and project modules are each built around it on first access, and CloseProject and
 * CleanUp drop them so the next access rebuilds them. Each source control operation (add, connect,
 * check out, revert, get latest) first gathers the files that belong to each element, such as a
 * test's own file plus its resx, code-behind and image store paths. It then passes them to the
 * SourceControlProvider and re-queries element states. Completion of asynchronous get-latest work
 * is handled by one-shot handlers that unsubscribe themselves, and a provider disconnect marks
 * every element offline and takes the project offline through its host.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ArtOfTest.WebAii.Design.CodeGeneration;
using System.IO;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Modules;
using ArtOfTest.WebAii.Design.Repository;    
using System.Windows;
using System.Runtime.Serialization.Json;
using System.Xml;
using System.Xml.Serialization;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.CodeGeneration;
using CodeGenerationLanguage = ArtOfTest.Common.Design.CodeGeneration.CodeGenerationLanguage;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.SourceControl;
using ArtOfTest.Common.SourceControl;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;
using Autofac;
using Telerik.TestStudio.Core.Common;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Reporting;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers
{
    /// <summary>
    /// Its CleanUp override tears down the four lazily built modules on top of the base cleanup.
    /// </summary>
    public class ProjectDataManager: ModuleBase
    {
        #region Private Members

        /// <summary>
        /// Filled by SetupFileSystemProvider on the first read of the FileSystemProvider property.
        /// CloseProject resets it to null, so later reads build a new provider.
        /// </summary>
        private FileSystemProvider fileSystemProvider = null;
        /// <summary>
        /// Set by InitializeSourceControl. CloseProject, DisconnectProject and failed add or
        /// connect attempts set it back to null; null means no source control is in use.
        /// </summary>
        private SourceControlProviderBase sourceControlProvider = null;
        /// <summary>
        /// When set, InitializeSourceControl resolves the provider from it and
        /// SetupFileSystemProvider copies it into a new FileSystemProvider. It only reaches a
        /// provider built after it was assigned.
        /// </summary>
        private ILifetimeScope appContainer = null;
        #endregion

        #region Public Members

        /// <summary>
        /// Each of these four modules is built by its property around the FileSystemProvider
        /// current at that moment, and each is set back to null by CleanUp.
        /// </summary>
        private LightProjectModule lightProjectModule = null;
        private ProjectModule projectModule = null;
        private DataSourceModule dataModule = null;
        private ElementsModule elementModule = null;

        public ElementsModule Elements
        {
            get
            {
                // The first read wraps the current FileSystemProvider and creates that provider
                // too if it is null. Later reads return the same module until CleanUp clears it.
                if (this.elementModule == null)
                {
                    this.elementModule = new ElementsModule(this.FileSystemProvider);
                }
                return this.elementModule;
            }
        }

        public DataSourceModule Data
        {
            get
            {
                if (this.dataModule == null)
                {
                    this.dataModule = new DataSourceModule(this.FileSystemProvider);
                }
                return this.dataModule;
            }
        }

        public LightProjectModule LightProject
        {
            get
            {
                if (this.lightProjectModule == null)
                {
                    this.lightProjectModule = new LightProjectModule(this.FileSystemProvider);
                }
                return this.lightProjectModule;
            }
        }

        public ProjectModule ProjectModule
        {
            get
            {
                if (this.projectModule == null)
                {
                    this.projectModule = new ProjectModule(this.FileSystemProvider);
                }
                return this.projectModule;
            }
        }

        /// <summary>
        /// Read-only; it stays null until InitializeSourceControl has run.
        /// </summary>
        public SourceControlProviderBase SourceControlProvider
        {
            get
            {
                return this.sourceControlProvider;
            }
        }

        #region Autofac configuration
        /// <summary>
        /// Gets the app level autofac container.
        /// </summary>
        public ILifetimeScope AppContainer 
        { 
            get
            {
                return this.appContainer;
            }
            set
            {
                this.appContainer = value;
            }
        }
        #endregion Autofac configuration


        /// <summary>
        /// Reading this creates a FileSystemProvider if none exists. The owner project it returns
        /// can still be null before a project is created or loaded, which is why several methods
        /// test it.
        /// </summary>
        public Project OwnerProject
        {
            get
            {
                return this.FileSystemProvider.OwnerProject;
            }
        }

        /// <summary>
        /// False when no provider has been set up, so callers can test connection state without a
        /// null check of their own.
        /// </summary>
        public bool IsSourceControlConnected
        {
            get { return this.SourceControlProvider != null && this.SourceControlProvider.IsConnected; }
        }

        /// <summary>
        /// Raised through OnSourceControlConnected with the outcome of a load, add or connect
        /// attempt.
        /// </summary>
        public event Action<bool> SourceControlConnected;

        #endregion

        #region Internals/Protected

        /// <summary>
        /// Any read creates the provider when it is missing. After CloseProject, the next access
        /// therefore yields a new provider with no project loaded.
        /// </summary>
        protected internal FileSystemProvider FileSystemProvider
        {
            get
            {
                if (this.fileSystemProvider == null)
                {
                    this.SetupFileSystemProvider();
                }

                return this.fileSystemProvider;
            }
        }

        /// <summary>
        /// Reading this also creates the FileSystemProvider if none exists yet.
        /// </summary>
        public ICodeService CodeService
        {
            get
            {
                return this.FileSystemProvider.CodeService;
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Subscribes to project-dirty notifications only when an Orchestrator exists; CloseProject
        /// removes the same handler.
        /// </summary>
        public ProjectDataManager()
        {
            if (Orchestrator.Current != null)
            {
                Orchestrator.Current.ProjectDirtied += LightProject_DirtyStateChanged;
            }
        }
        #endregion Constructor

        #region Public Project related calls

        
        /// <summary>
        /// Delegates unchanged; empty paths and NotSet are passed straight through to the provider.
        /// </summary>
        public void CreateProject(string location, string vsSolutionPath = "", 
                                  string vsProjectPath = "", 
                                  CodeGenerationLanguage vsProjectLanguage = CodeGenerationLanguage.NotSet)
        {
             this.FileSystemProvider.CreateProject(location, vsSolutionPath, vsProjectPath, vsProjectLanguage);
        }

        public void LoadProject(string location, string vsSolutionPath = "", string vsProjectPath = "")
        {
            this.FileSystemProvider.LoadProject(location, vsSolutionPath, vsProjectPath);
        }

        /// <summary>
        /// Order matters: the handler is removed first, then the modules are cleaned while the
        /// current provider still exists. The provider then closes the project, and both references
        /// are dropped so the next access starts fresh.
        /// </summary>
        public void CloseProject()
        {
            if (Orchestrator.Current != null)
            {
                Orchestrator.Current.ProjectDirtied -= LightProject_DirtyStateChanged;
            }

            // CleanUp reads the module properties, so it runs while the old provider is still
            // assigned.
            this.CleanUp();
            this.FileSystemProvider.CloseProject();
            this.fileSystemProvider = null;
            this.sourceControlProvider = null;
        }

        /// <summary>
        /// With no repository info, the project loads at once. With info, source control is set up
        /// if needed, and the load waits until a get-latest of the whole workspace completes, so
        /// the project is read from the fetched files.
        /// </summary>
        internal void LoadProject(string location, IRepositoryInfo info)
        {
            // Skipped when a provider already exists; the bool returned by InitializeSourceControl
            // is not checked here.
            if (this.SourceControlProvider == null && info != null)
            {
                this.InitializeSourceControl(info);
            }

            if (info == null)
            {
                this.FileSystemProvider.LoadProject(location, string.Empty, string.Empty);
                return;
            }

            // Declared as null first so the lambda can refer to itself and unsubscribe. Otherwise
            // every later GetLatestCompleted event would load the project again.
            Action<bool> latestHandler = null;
            latestHandler = (isConnected) =>
            {
                this.SourceControlProvider.GetLatestCompleted -= latestHandler;

                // Only the connected notification is marshalled to the UI thread; the project load
                // after it runs on whichever thread raised GetLatestCompleted.
                this.InvokeOnUIThread(() => this.OnSourceControlConnected(isConnected), false);
                this.FileSystemProvider.LoadProject(location, string.Empty, string.Empty);
            };

            this.SourceControlProvider.GetLatestCompleted += latestHandler;
            this.SourceControlProvider.GetLatestAsync(false, null);    //preload all items (null: the whole workspace, tests and data sources included)

        }

        /// <summary>
        /// Returns true only when the provider initializes and, if an owner project exists, its
        /// folder matches the local path. Only on that full success is the repository stored in
        /// user settings and the disconnect handler attached.
        /// </summary>
        internal bool InitializeSourceControl(IRepositoryInfo scInfo)
        {
            // Resolves the provider from the app container when one was set; otherwise constructs
            // it directly.
            if (appContainer != null)
            {
                this.sourceControlProvider = appContainer.Resolve<TestStudioSourceControlProvider>();
            }
            else
            {
                this.sourceControlProvider = new TestStudioSourceControlProvider();
            }

            // An empty local path defaults to the project folder, which then passes the path
            // comparison below.
            if (string.IsNullOrEmpty(scInfo.LocalPath))
            {
                scInfo.LocalPath = this.OwnerProject.ProjectFullPath;
            }

            // With no owner project, GetValueOrDefault yields Guid.Empty.
            Guid projectId = (OwnerProject?.Id).GetValueOrDefault();
            // A remote path already stored in the project's user settings takes precedence;
            // scInfo's remote path is used only when none is stored.
            string currentRemotePath = OwnerProject != null && OwnerProject.UserSettings.SourceControlRepository != null ? OwnerProject.UserSettings.SourceControlRepository.RemotePath : null;
            if (currentRemotePath == null)
            {
                currentRemotePath = scInfo.RemotePath;
            }
            if (this.SourceControlProvider.Initialize(scInfo, projectId, currentRemotePath))
			{
				// This assignment runs before the path check below, so it is in place whichever
				// way that check goes.
				this.FileSystemProvider.SourceControl = this.SourceControlProvider;

				if (this.OwnerProject != null)
				{
					// The comparison ignores case through ToLower: "C:\Proj" matches "c:\proj",
					// but a trailing separator on only one side does not.
					if (this.OwnerProject.ProjectFullPath.ToLower() != scInfo.LocalPath.ToLower())
					{
						// The mismatch is reported through the provider's LastError and the
						// project is marked offline, rather than by throwing an exception.
						this.SourceControlProvider.LastError = "The TFS Local path does not match the actual project path!";

						this.OwnerProject.UserSettings.IsOnline = false;

                        return false;
					}

                    // Stored only after the path check passes, so on a mismatch the settings keep
                    // their previous repository.
                    this.OwnerProject.UserSettings.SourceControlRepository = scInfo;
				}

                // Attached only on success; SourceControlProviderDisconnected then marks all
                // elements offline when the provider drops.
                this.SourceControlProvider.Disconnected += SourceControlProviderDisconnected;

				return true;
			}
			else
			{
                // Like the success branch, this branch only touches OwnerProject when it is set.
                if (this.OwnerProject != null)
                {
                    // A failed initialization leaves the project marked offline in its user
                    // settings.
                    this.OwnerProject.UserSettings.IsOnline = false;
                }

                return false;
			}

        }

        /// <summary>
        /// async void means callers cannot await it and learn the outcome only through
        /// SourceControlConnected. An existing provider is reused; otherwise one is initialized,
        /// and a failure clears both provider references.
        /// </summary>
        internal async void AddProjectToSourceControlAsync(IRepositoryInfo info = null)
        {
            // Short-circuit evaluation: InitializeSourceControl is attempted only when no provider
            // exists yet.
            if (this.SourceControlProvider == null && !this.InitializeSourceControl(info))
            {
                OnSourceControlConnected(false);
                this.sourceControlProvider = null;
                this.FileSystemProvider.SourceControl = null;
                return;
            }

            // Runs through TriggerAsyncFunc. The work adds every source-controllable path and
            // reports success as the result of re-querying all element states.
            var success = await this.TriggerAsyncFunc(() =>
            {
                // When the provider is not connected, nothing is added and the attempt reports
                // false.
                if (!this.SourceControlProvider.IsConnected)
                    return false;

                //let's get all the files that we want to have in the source control
                var addedItems = GetAllSourceControllableProjectElements();
                this.SourceControlProvider.AddItems(addedItems);

                return this.SourceControlProvider.QueryLightProjectElementsState(this.FileSystemProvider.LightProjectElements.ToArray());
            });

            this.OnSourceControlConnected(success);

            // IsOnline is only switched when it was false, and the test lists then refresh their
            // source control status. The host is cast with as to StandaloneHost.
            if (success && !this.OwnerProject.UserSettings.IsOnline)
            {
                this.OwnerProject.UserSettings.IsOnline = true;

                (this.OwnerProject.ProjectHost as StandaloneHost).UpdateSourceControlStatusRecursive(this.OwnerProject.RootNode.TestLists);
            }
        }

        /// <summary>
        /// Unlike the add path, this adds no items. If the provider is not connected, it is
        /// re-initialized with the given info before element states are refreshed.
        /// </summary>
        internal async void ConnectProjectToSourceControlAsync(IRepositoryInfo info = null)
        {
            if (this.SourceControlProvider == null && !this.InitializeSourceControl(info))
            {
                OnSourceControlConnected(false);

                this.sourceControlProvider = null;
                this.FileSystemProvider.SourceControl = null;
                return;
            }

            var success = await this.TriggerAsyncFunc(() =>
            {
                if (!this.SourceControlProvider.IsConnected)
                {
                    Guid projectId = (OwnerProject?.Id).GetValueOrDefault();
                    string currentRemotePath = OwnerProject != null && OwnerProject.UserSettings.SourceControlRepository != null ? OwnerProject.UserSettings.SourceControlRepository.RemotePath : null;
                    // The stored remote path is passed as it is, possibly null, with no fallback
                    // to info's remote path as in InitializeSourceControl.
                    if (this.SourceControlProvider.Initialize(info, projectId, currentRemotePath))
                    {
                        var lightProjectElements = this.LightProject.LightProjectElements.ToArray();

                        // The first element stands for the whole project here: states are queried
                        // right after initialization only when it is still Offline.
                        if (lightProjectElements[0].SourceControlStatus == Common.SourceControl.SourceControlStatus.Offline)
                        {
                            this.SourceControlProvider.QueryLightProjectElementsState(lightProjectElements);
                        }
                    }
                    else
                    {
                        return false;
                    }
                }

                //Check if we need to check out the project settings and tests because 
                //this is an upgraded project from a local or standalone project
                if (OwnerProject.Upgraded)
                {
                    // For an upgraded project, every test is checked out before states are
                    // re-queried.
                    var tests = this.FileSystemProvider.LightProjectElements.OfType<LightTest>().Cast<LightProjectElement>().ToList();
                    this.TFSCheckOutElements(tests);
                }

                //All good now
                return this.SourceControlProvider.QueryLightProjectElementsState(this.FileSystemProvider.LightProjectElements.ToArray());
            });

            // Success notifies listeners, ensures IsOnline is set and, for an upgraded project,
            // marks the project dirty and its first element CheckedOutForAdd.
            if (success)
            {
                OnSourceControlConnected(true);

                if (!OwnerProject.UserSettings.IsOnline)
                {
                    OwnerProject.UserSettings.IsOnline = true;
                }

                if (OwnerProject.Upgraded)
                {
                    OwnerProject.IsDirty = true;
                    this.FileSystemProvider.LightProjectElements[0].SourceControlStatus = Common.SourceControl.SourceControlStatus.CheckedOutForAdd;
                }
            }
            else
            {
                OnSourceControlConnected(false);
            }
        }

        /// <summary>
        /// Does nothing when not connected; the paths go straight to AddItems without checks.
        /// </summary>
        internal void AddFilesToSourceControl(params string[] filePaths)
        {
            if (this.IsSourceControlConnected)
            {
                this.SourceControlProvider.AddItems(filePaths);
            }
        }

        /// <summary>
        /// For each element, gathers the files to check in. A test contributes its resx,
        /// code-behind and image store paths, the project contributes its settings file, and every
        /// element contributes its own path. Returns an empty list when not connected.
        /// </summary>
        public List<string> GetCheckInPathsByElements(IList<LightProjectElement> elements)
        {
            if (this.SourceControlProvider == null || !this.SourceControlProvider.IsConnected)
            {
                return new List<string>();
            }

            var pathCollection = new List<string>();

            foreach (var element in elements)
            {
                if (element is LightTest)
                {
                    var test = element as LightTest;

                    string testResxPath = this.FileSystemProvider.LightTestBaseProvider.GetTestResxPath(test);
                    if (!string.IsNullOrWhiteSpace(testResxPath))
                    {
                        pathCollection.Add(testResxPath);
                    }

                    if (test.HasCodeBehind)
                    {
                        pathCollection.Add(this.FileSystemProvider.LightTestBaseProvider.GetCodeBehindPath(test));
                    }

                    string testImageStorePath = this.FileSystemProvider.LightTestBaseProvider.GetTestImageStorePath(test);
                    if (!string.IsNullOrWhiteSpace(testImageStorePath))
                    {
                        pathCollection.Add(testImageStorePath);
                    }
                }
                else if (element is LightProject)
                {
                    pathCollection.Add((element as LightProject).SettingsPath);
                }

                // Only the element's own path is deduplicated; companion paths of two tests are
                // added as they come.
                if (!pathCollection.Contains(element.Path))
                {
                    pathCollection.Add(element.Path);
                }
            }

            // Resolvers may return null or empty paths; these are removed in one pass rather than
            // checked at each Add.
            pathCollection.RemoveAll(path => string.IsNullOrEmpty(path));

            return pathCollection;
        }

        /// <summary>
        /// Only tests, code files and data sources contribute paths here, and a test's resx and
        /// code-behind paths come from the test itself rather than the provider.
        /// </summary>
        public void TFSCheckOutElements(IList<LightProjectElement> elements)
        {
            if (this.SourceControlProvider == null || !this.SourceControlProvider.IsConnected)
            {
                return;
            }

            var pathCollection = new List<string>();

            foreach (var test in elements.OfType<LightTest>())
            {
                string testResxPath = test.GetTestResxPath();
                if (!string.IsNullOrWhiteSpace(testResxPath))
                {
                    pathCollection.Add(testResxPath);
                }

                if (test.HasCodeBehind)
                {
                    pathCollection.Add(test.GetCodeBehindPath());
                }

                string testImageStorePath = this.FileSystemProvider.LightTestBaseProvider.GetTestImageStorePath(test);
                if (!string.IsNullOrWhiteSpace(testImageStorePath))
                {
                    pathCollection.Add(testImageStorePath);
                }
                pathCollection.Add(test.Path);
            }

            foreach (var codeFile in elements.OfType<LightCodeFile>())
            {
                pathCollection.Add(codeFile.Path);
            }

            foreach (var dataFile in elements.OfType<LightDataSourceElement>())
            {
                pathCollection.Add(dataFile.Path);
            }

            pathCollection.RemoveAll(path => string.IsNullOrEmpty(path));

            // The checkout and state re-query run only when at least one path remains after empty
            // entries are removed.
            if (pathCollection.Count > 0)
            {
                this.SourceControlProvider.TFSCheckOutFiles(pathCollection.ToArray());
                this.SourceControlProvider.QueryLightProjectElementsState(elements.ToArray());
            }


            // Folders never reach the provider: a folder still marked ToCheckout is simply
            // switched to CheckedOutForAdd locally.
            foreach (LightFolder folder in elements.OfType<LightFolder>())
            {
                if (folder.SourceControlStatus == SourceControlStatus.ToCheckout)
                {
                    folder.SourceControlStatus = SourceControlStatus.CheckedOutForAdd;
                }
            }
        }

        /// <summary>
        /// Undoes pending changes for the elements' files, refreshes states and the project tree,
        /// and then reloads elements from disk unless skipRefresh is set. Does nothing when not
        /// connected or when no path remains.
        /// </summary>
        public void RevertElements(IList<LightProjectElement> elements, bool skipRefresh = false)
        {
            if (this.SourceControlProvider == null || !this.SourceControlProvider.IsConnected)
            {
                return;
            }

            var pathCollection = new List<string>();
            foreach (var element in elements)
            {
                var test = element as LightTest;
                if (test != null)
                {

                    string testResxPath = this.FileSystemProvider.LightTestBaseProvider.GetTestResxPath(test);
                    if (!string.IsNullOrWhiteSpace(testResxPath))
                    {
                        pathCollection.Add(testResxPath);
                    }

                    if (test.HasCodeBehind)
                    {
                        pathCollection.Add(this.FileSystemProvider.LightTestBaseProvider.GetCodeBehindPath(test));
                    }

                    string testImageStorePath = this.FileSystemProvider.LightTestBaseProvider.GetTestImageStorePath(test);
                    if (!string.IsNullOrWhiteSpace(testImageStorePath))
                    {
                        pathCollection.Add(testImageStorePath);
                    }
                }

                if (!pathCollection.Contains(element.Path))
                {
                    pathCollection.Add(element.Path);
                }
            }

            pathCollection.RemoveAll(path => string.IsNullOrEmpty(path));

            if (pathCollection.Count > 0)
            {
                //disable filesystem events while reverting so we don't trigger filesystem signals from SC
                CodeService.RaiseFileSystemEvents(false);
                // The finally block turns file system events back on even when the undo throws.
                try
                {
                    this.SourceControlProvider.UndoFilePendingChanges(pathCollection.ToArray());
                }
                finally
                {
                    //always enable
                    CodeService.RaiseFileSystemEvents(true);
                }

                // States are re-queried for the passed elements before the tree refresh, which may
                // change the element list.
                this.SourceControlProvider.QueryLightProjectElementsState(elements.ToArray());

                //folder change name, data file delete etc could alter the structure of the project tree
                //since we are just updating the source control status from the element dependency we 
                //might end up with stale folders
                var paths = this.LightProject.SmartRefresh();

                //this method does not clean up stale folders (for instance those due of a name change)
                var elementsToRefresh = this.LightProject.LightProjectElements.Where(e => e.SourceControlStatus == SourceControlStatus.Offline).ToArray();
                // Elements still Offline after the smart refresh get their state queried once
                // more.
                if (elementsToRefresh != null && elementsToRefresh.Count() > 0)
                {
                    this.SourceControlProvider.QueryLightProjectElementsState(elementsToRefresh);
                }

                // With skipRefresh, the states above are still updated; only the reload from disk
                // is skipped.
                if (skipRefresh)
                {
                    return;
                }

                // When the smart refresh reported changed paths, elements matched by those paths
                // are reloaded in place of the passed elements.
                if (paths.Count > 0)
                {
                    var testsToRevert = new List<LightProjectElement>();

                    foreach (string path in paths)
                    {
                        //remove .config !!
                        string newPath = System.IO.Path.ChangeExtension(path, string.Empty);

                        //all tests who start with this new path need to be reverted
                        var tests = this.LightProject.LightProjectElements.Where(e => e.Path.StartsWith(newPath)).ToList();
                        testsToRevert.AddRange(tests);
                    }

                    // The list can hold the same element more than once if it matches several
                    // refreshed paths.
                    this.FileSystemProvider.ReloadElements(testsToRevert.ToArray());
                }
                else
                {
                    this.FileSystemProvider.ReloadElements(elements.ToArray());
                }
            }
        }

        /// <summary>
        /// Returns an empty list when not connected. Otherwise it undoes pending deletes and
        /// smart-refreshes the tree before returning the paths the provider reports.
        /// </summary>
        internal IEnumerable<string> UndoPendingDeletes()
        {
            if (this.SourceControlProvider == null || !this.SourceControlProvider.IsConnected)
            {
                return new List<string>();
            }

            var undonePaths = this.SourceControlProvider.UndoPendingDeletes();
            this.LightProject.SmartRefresh();
            return undonePaths;
        }

        /// <summary>
        /// Collects the same per-element files as GetCheckInPathsByElements, without dedup, and
        /// requests their latest versions. Reloading and refreshing happen in a one-shot completion
        /// handler.
        /// </summary>
        public void GetLatestVersionElements(IList<LightProjectElement> elements)
        {
            List<string> pathCollection = new List<string>();

            foreach (var element in elements)
            {
                if (element is LightTest)
                {
                    LightTest test = element as LightTest;

                    string testResxPath = this.FileSystemProvider.LightTestBaseProvider.GetTestResxPath(test);
                    if (!string.IsNullOrWhiteSpace(testResxPath))
                    {
                        pathCollection.Add(testResxPath);
                    }

                    if (test.HasCodeBehind)
                    {
                        pathCollection.Add(this.FileSystemProvider.LightTestBaseProvider.GetCodeBehindPath(test));
                    }

                    string testImageStorePath = this.FileSystemProvider.LightTestBaseProvider.GetTestImageStorePath(test);
                    if (!string.IsNullOrWhiteSpace(testImageStorePath))
                    {
                        pathCollection.Add(testImageStorePath);
                    }
                    
                }
                pathCollection.Add(element.Path);
            }

            pathCollection.RemoveAll(path => string.IsNullOrEmpty(path));

            // With nothing to fetch, the method returns before subscribing, so no handler is left
            // attached.
            if (pathCollection.Count == 0)
            {
                return;
            }

            // The project's state is read before fetching. A Conflicted status is remembered so
            // the handler then applies project settings from the fetched copy.
            var lightProject = elements.FirstOrDefault(e => e is LightProject);
            var overrideConfig = false;
            if (lightProject != null)
            {
                this.SourceControlProvider.QueryLightProjectElementsState(new LightProjectElement[] {lightProject});
                overrideConfig = lightProject.SourceControlStatus ==  SourceControlStatus.Conflicted; 
            }

            Action<bool> latestHandler = null;
            latestHandler = (success) =>
                {
                    // Unsubscribes first so a later GetLatestCompleted event does not run this
                    // reload again.
                    this.SourceControlProvider.GetLatestCompleted -= latestHandler;

                    // Runs whatever success value arrives; the flag is not checked before states
                    // are queried and elements reloaded.
                    this.SourceControlProvider.QueryLightProjectElementsState(elements.ToArray());
                    this.FileSystemProvider.ReloadElements(elements.ToArray());

                    //if we have conflicted config and we did get config latest, lets apply project settings
                    if (overrideConfig)
                    {
                        //override config from source control
                        this.FileSystemProvider.OverrideProjectSettings();

                        //calling again to make sure VS 
                        //resets the config to valid state
                        this.SourceControlProvider.QueryLightProjectElementsState(new LightProjectElement[] { lightProject });
                    }

                    // The tree refresh runs last, after any settings override.
                    this.LightProject.SmartRefresh();
                }; 
            
            // The handler is attached before GetLatest is called, so it is in place even if
            // completion is raised during that call.
            this.SourceControlProvider.GetLatestCompleted += latestHandler;

            this.SourceControlProvider.GetLatest(true, pathCollection.ToArray());
        }

        /// <summary>
        /// Only tests are handled; any other element type returns null. The test file is copied
        /// under newName beside the source, and the copy's light element is found by exact path.
        /// </summary>
        internal LightProjectElement SaveAsElement(LightProjectElement element, string newName)
        {
            if (element is LightTest)
            {
                LightTest sourceTest = element as LightTest;
                var test = ProjectModule.GetTest(sourceTest.Id, false);

                string copyPath = FileSystemProvider.CopyTest(sourceTest.Parent as LightFolder, sourceTest, newName);
                LightTest destinationTest = this.FileSystemProvider.LightProjectElements.OfType<LightTest>().FirstOrDefault(lt => lt.Path == copyPath);

                // The loaded test object is retargeted to the copy's relative path and id before
                // the copy is saved.
                test.Path = destinationTest.RelativePath;
                test.UniqueId = destinationTest.Id;

                destinationTest.IsDirty = true;

                this.LightProject.SaveProjectElements(new List<LightProjectElement>{ destinationTest });
                // The source is then reloaded from disk and its dirty flag cleared, leaving it at
                // its stored content.
                this.FileSystemProvider.ReloadElements(new LightProjectElement[] { sourceTest});
                sourceTest.IsDirty = false;

                return destinationTest;
            }

            return null;
        }

        /// <summary>
        /// Does nothing when there are no subscribers; subscribers run on the calling thread.
        /// </summary>
        protected virtual void OnSourceControlConnected(bool isConnected)
        {
            if (this.SourceControlConnected != null)
            {
                this.SourceControlConnected(isConnected);
            }
        }

        #endregion Public Project related calls

        #region Private methods

        /// <summary>
        /// The guard keeps an existing provider. The container is copied only at creation, so
        /// setting AppContainer later does not reach a provider that already exists.
        /// </summary>
        private void SetupFileSystemProvider()
        {
            if (this.fileSystemProvider != null)
                return;

            this.fileSystemProvider = new FileSystemProvider();
            this.fileSystemProvider.AppContainer = this.AppContainer;
        }

        /// <summary>
        /// Builds the full add list: each test's file, resx and image store paths, code files and
        /// folders minus exclusions, the settings file, test list files, data sources and API
        /// testing files. Empty entries are dropped.
        /// </summary>
        private string[] GetAllSourceControllableProjectElements()
        {
            var excluded = this.GetSourceControlExclusions();

            List<string> paths = new List<string>();

            //tests
            foreach (LightTest test in this.FileSystemProvider.LightProjectElements.OfType<LightTest>())
            {
                // Tests contribute no code-behind path here, unlike the check-in and checkout path
                // builders.
                paths.Add(test.Path);

                string resxPath = test.GetTestResxPath();
                if (!string.IsNullOrWhiteSpace(resxPath))
                {
                    paths.Add(resxPath);
                }

                string testImageStorePath = this.FileSystemProvider.LightTestBaseProvider.GetTestImageStorePath(test);
                if (!string.IsNullOrWhiteSpace(testImageStorePath))
                {
                    paths.Add(testImageStorePath);
                }
            }

            //code files           
            paths.AddRange(this.FileSystemProvider.LightProjectElements.OfType<LightCodeFile>().Where(codeFile => !excluded.Contains(codeFile.Path)).Select(codeFile => codeFile.Path));

            //folders
            paths.AddRange(this.FileSystemProvider.LightProjectElements.OfType<LightFolder>().Where(f => !excluded.Contains(f.Path)).Select(f => f.Path));

            //settings
            paths.Add((this.FileSystemProvider.LightProjectElements[0] as LightProject).SettingsPath);


            //test lists
            this.OwnerProject.RootNode.TestLists.Refresh(null, true, () =>
            {
                // Test list paths are added inside the Refresh callback, so they are included only
                // if that callback has run when the array is built below.
                paths.AddRange(this.OwnerProject.RootNode.TestLists.Children.Select(l => l.FilePath));
            });


            //data sources
            paths.AddRange(this.FileSystemProvider.LightProjectElements.OfType<LightDataSourceElement>().Select(ds => ds.Path));

            //API tests
            paths.AddRange(this.GetAllSourceControllableApiTestingFiles());



            paths.RemoveAll(p => string.IsNullOrEmpty(p));

            return paths.ToArray();
        }
        /// <summary>
        /// Paths come from the API testing handler for the project folder.
        /// </summary>
        private IEnumerable<string> GetAllSourceControllableApiTestingFiles()
        {
            var apiPaths = ApiTestingFileHandler.GetApiTestingFilePaths(OwnerProject.ProjectFullPath);

            return apiPaths;
        }

        /// <summary>
        /// Returns null, not an empty sequence, when not connected. Otherwise it queries the states
        /// of all API testing files once and lazily yields the paths whose status is Offline.
        /// </summary>
        internal IEnumerable<string> GetApiFilesNotIncludedInSourceControl()
        {
            if (!IsSourceControlConnected)
                return null;

            var apiPaths = GetAllSourceControllableApiTestingFiles();

            return this.SourceControlProvider.QueryFilesStates(apiPaths.ToArray())
                .Where(f => f.Value == SourceControlStatus.Offline)
                .Select(f => f.Key);
        }

        /// <summary>
        /// Creates the API test folder, then its default settings file, and adds each to source
        /// control right after it is created. It stops at the first failed creation; the adds do
        /// nothing when not connected.
        /// </summary>
        internal void BootstrapApiProject()
        {
            var apiRootFolder = Path.Combine(OwnerProject.ProjectFullPath, ApiTestingConstants.ApiTestsFolder);
            if (!ApiTestingFileHandler.TryCreateApiProjectFolder(apiRootFolder))
                return;  

            AddFilesToSourceControl(apiRootFolder);

            var apiSettingsFile = Path.Combine(apiRootFolder, ApiTestingConstants.ApiProjectSettingsFileName);
            if (!ApiTestingFileHandler.TryCreateApiDefaultSettingsFile(apiSettingsFile))
                return;

            AddFilesToSourceControl(apiSettingsFile);

        }

        /// <summary>
        /// Returns the exclusion paths for certains files that we do not want to source control
        /// ie: Pages.g.cs that are created from the ORs
        /// </summary>
        /// <returns></returns>
        private string[] GetSourceControlExclusions()
        {
            // Full paths under the project folder, matched by exact string comparison, so a
            // generated file with different casing is not excluded.
            return new string[] { Path.Combine(OwnerProject.ProjectFullPath, "Pages.g.cs"),
                                  Path.Combine(OwnerProject.ProjectFullPath, "Pages.g.vb") };
        }

        /// <summary>
        /// Acts only when connected, an owner project exists and the dirtied path equals the
        /// project file path. The project element is then checked out if it is waiting for
        /// checkout.
        /// </summary>
        private void LightProject_DirtyStateChanged(object sender, GenericEventArgs<string> e)
        {
            if (this.SourceControlProvider != null && this.SourceControlProvider.IsConnected)
            {
                if (this.OwnerProject != null)
                {
                    if (e.Value == this.OwnerProject.ProjectFileFullPath)   //project file
                    {
                        var lightProject = this.FileSystemProvider.LightProjectElements.FirstOrDefault<LightProjectElement>(el => el is LightProject);
                        if (lightProject.SourceControlStatus == SourceControlStatus.ToCheckout)
                        {
                            this.TFSCheckOutElements(new List<LightProjectElement>(){ lightProject });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A non-empty message is shown through the host's interaction service and traced with the
        /// current stack. In every case all elements become Offline and the host takes the project
        /// offline.
        /// </summary>
        private void SourceControlProviderDisconnected(string message)
        {
            if (!string.IsNullOrWhiteSpace(message))
            {
                var host = this.OwnerProject.ProjectHost as StandaloneHost;
                host.InteractionService.TriggerErrorRequest(new Error{ Message = message});

                TraceInfo.TestStudio.WriteLine("Taking project offline.  Stack trace:\n\n" + Environment.StackTrace);
            }

            foreach (var element in this.FileSystemProvider.LightProjectElements)
            {
                element.SourceControlStatus = SourceControlStatus.Offline;
            }

            var projHost = this.OwnerProject.ProjectHost as StandaloneHost;
            projHost.TakeProjectOffline(this.OwnerProject);
        }

        /// <summary>
        /// Base cleanup runs first. The property reads create any module not yet built, so each
        /// cleanup call has an instance; the fields are then nulled so the next access rebuilds.
        /// </summary>
        internal override void CleanUp()
        {
            base.CleanUp();

            this.LightProject.CleanUp();
            this.Elements.CleanUp();
            this.Data.CleanUp();
            this.ProjectModule.CleanUp();

            this.lightProjectModule = null;
            this.elementModule = null;
            this.dataModule = null;
            this.projectModule = null;
        }

        /// <summary>
        /// Returns early when no provider exists. Otherwise it disconnects, drops the provider and
        /// clears the read-only attribute on the user settings file in the project folder.
        /// </summary>
        internal void DisconnectProject()
        {
            if (this.SourceControlProvider == null)
                return;

            this.SourceControlProvider.Disconnect();
            this.sourceControlProvider = null;

            var projectSettingsPath = Path.Combine(OwnerProject.ProjectFullPath, UserSettings.SETTINGS_FILENAME);
            FileSystemProvider.TestsBaseProvider.RemoveReadOnlyAttribute(projectSettingsPath);
        }
        #endregion Private methods
    }
}
