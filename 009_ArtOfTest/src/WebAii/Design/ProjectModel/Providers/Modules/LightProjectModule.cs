/*
 * Wraps a FileSystemProvider so callers can work with lightweight tests, code files and folders:
 * the public methods forward create, delete, rename, move, save and refresh calls straight to the
 * provider, and the constructor subscribes to the provider's events so this module can re-raise
 * them as its own. Each loaded test and code file also gets a dirty-state handler, recorded in two
 * lists so it can be removed later. Once the tests have finished loading and source control is
 * connected, newly loaded elements and discovered folders are brought under source control, and
 * elements that become dirty are checked out. CleanUp must run last, because it drops the provider
 * reference that almost every member reads through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;

using ArtOfTest.WebAii.Design.ProjectModel.Providers.SourceControl;
using ArtOfTest.Common.SourceControl;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers.Modules
{
    /// <summary>
    /// Exposes access to the project from lighter classes
    /// created for non-design available Projects and Tests
    /// </summary>
    public class LightProjectModule : ModuleBase
    {
        /// <summary>
        /// Set once by the constructor and nulled by CleanUp; after that, every property and
        /// forwarding method that goes through FileSystemProvider throws a NullReferenceException.
        /// </summary>
        FileSystemProvider _fileSystemProvider;

        /// <summary>
        /// Elements whose dirty handlers this module attached, so CleanUp can detach them even
        /// after the provider's refresh copy has been cleared. Both lists are guarded by a lock on
        /// _hookedLightTests.
        /// </summary>
        readonly List<LightTest> _hookedLightTests = new List<LightTest>();
        readonly List<LightCodeFile> _hookedLightCodeFiles = new List<LightCodeFile>();

        /// <summary>
        /// LightTestDeleting, LightTestMoved and LightCodeFileMoved are marshalled synchronously to
        /// the UI thread; the other events are raised on whatever thread the provider raised its
        /// own event.
        /// </summary>
        public event Action<LightTest> LightTestLoaded;
        public event Action<LightCodeFile> LightCodeFileLoaded;
        public event Action LightTestsLoaded;
        public event Action<Project> LightProjectLoaded;
        public event Action<LightTest> LightTestDeleting;
        public event Action<LightTestMovedArgs> LightTestMoved;
        public event Action<LightCodeFile, string> LightCodeFileMoved;
        public event Action<LightFolder> FolderDiscovered;
        public event Action<LightProjectElement> ProjectElementManuallyDeleted;

        /// <summary>
        /// Raised for every dirty-state change of a hooked test, after any checkout has been done;
        /// code files have no matching event.
        /// </summary>
        public event Action<LightTest, bool> LightTestDirtyStateChanged;

        /// <summary>
        /// Set to true only by OnLightTestsLoaded and never reset here; tests, code files and
        /// folders that arrive before then skip the source control steps.
        /// </summary>
        bool _isProjectLoaded;

        public bool IsProjectLoaded
        {
            get
            {
                return _isProjectLoaded;
            }
        }

        /// <summary>
        /// Get the owner File System provider
        /// </summary>
        protected FileSystemProvider FileSystemProvider
        {
            get
            {
                return _fileSystemProvider;
            }
        }

        /// <summary>
        /// Can be null, which is why every handler checks it before use.
        /// </summary>
        protected SourceControlProviderBase SourceControlProvider
        {
            get
            {
                return FileSystemProvider.SourceControl;
            }
        }

        /// <summary>
        /// Only the getter is overridden, so the null assignment in ModuleBase.CleanUp goes to the
        /// base backing field and does not change what this returns.
        /// </summary>
        protected override Project Project
        {
            get
            {
                return FileSystemProvider.OwnerProject;
            }
        }

        /// <summary>
        /// Lightweight copy of all project elements as they are being refreshed from disk. This 
        /// collection gets cleared when refresh is complete and previous project
        /// light elements are available
        /// </summary>
        public List<LightProjectElement> LightProjectElements
        {
            get
            {
                return FileSystemProvider.LightProjectElements;
            }
        }

        public System.Collections.Generic.IList<LightTestAsStepReference> TestAsStepReferences
        {
            get
            {
                return FileSystemProvider.TestAsStepReferences;
            }
        }

        /// <summary>
        /// Events are hooked immediately, so provider must not be null, or the constructor throws.
        /// </summary>
        internal LightProjectModule(FileSystemProvider provider)
            : base()
        {
            _fileSystemProvider = provider;
            // This virtual call runs before the constructor body of any derived class, so an
            // override must not depend on fields that class initializes in its constructor.
            HookUpFileSystemProviderEvents();
        }

        public void CreateFolder(string path, bool folderCreated)
        {
            FileSystemProvider.CreateFolder(path, folderCreated);
        }

        public LightCodeFile CreateCodeFile(string path)
        {
            return FileSystemProvider.CreateCodeFile(path);
        }

        public LightTest CreateTest(TestType type, string parentFolder)
        {
            return FileSystemProvider.CreateTest(type, parentFolder);
        }

        public void DeleteTest(LightTest lTest, bool deleteFromDisk)
        {
            FileSystemProvider.DeleteTest(lTest, deleteFromDisk);
        }

        public void DeleteCodeBehindFile(LightTest lTest)
        {
            FileSystemProvider.DeleteCodeFile(lTest);
        }

        public void DeleteExternalCodeFile(LightCodeFile lCodeFile)
        {
            FileSystemProvider.DeleteCodeFile(lCodeFile);
        }

        public void DeleteFolder(LightFolder lFolder)
        {
            FileSystemProvider.DeleteFolder(lFolder);
        }

        public LightTest ImportTest(ImportTestArgs args)
        {
           return FileSystemProvider.ImportTest(args, true);
        }

        public LightCodeFile ImportCodeFile(ImportCodeFileArgs args)
        {
            return FileSystemProvider.ImportCodeFile(args);
        }

        public void SaveProject()
        {
            FileSystemProvider.SaveProject();
        }

        /// <summary>
        /// Task.Run puts the save on a thread-pool thread, so the provider's SaveProject runs off
        /// the caller's thread.
        /// </summary>
        public async Task SaveProjectAsync()
        {
            await TriggerAsyncAction(() =>
            {
                SaveProject();
            });
        }

        public void SaveProjectElements(IList<LightProjectElement> elements)
        {
            FileSystemProvider.SaveProjectElements(elements);
        }

        public async Task SaveProjectElementsAsync(IList<LightProjectElement> elements)
        {
            // The lambda captures the list reference, so changes made to elements before the task
            // runs are seen by the save.
            await TriggerAsyncAction(() =>
            {
                SaveProjectElements(elements);
            });
        }

        public LightTest FindLightTest(string path)
        {
            return FileSystemProvider.FindLightTest(path);
        }

        public void RenameTest(LightTest lTest, string newName)
        {
            FileSystemProvider.RenameTest(lTest, newName);
        }

        public void RenameCodeFile(LightCodeFile lCodeFile, string newName)
        {
            FileSystemProvider.RenameCodeFile(lCodeFile, newName);
        }

        public void MoveTest(LightTest lTest, string newTestPath)
        {
            FileSystemProvider.MoveTest(lTest, newTestPath);
        }

        public void MoveCodeFile(LightCodeFile lCodeFile, string newCodeFilePath)
        {
            FileSystemProvider.MoveCodeFile(lCodeFile, newCodeFilePath);
        }

        public void RenameFolder(LightFolder lFolder, string newName)
        {
            FileSystemProvider.RenameFolder(lFolder, newName);
        }

        public void MoveFolder(LightFolder lFolder, string newFolderPath)
        {
            FileSystemProvider.MoveFolder(lFolder, newFolderPath);
        }

        public void CopyElements(LightFolder parentFolder, params LightProjectElement[] projectElements)
        {
            FileSystemProvider.CopyElements(parentFolder, projectElements);
        }

        public void ExcludeProjectElements(IList<LightProjectElement> elements)
        {
            FileSystemProvider.ExcludeProjectElements(elements);
        }

        /// <summary>
        /// Returns the provider's list unchanged; updateCodeBehind defaults to true.
        /// </summary>
        public IList<string> SmartRefresh(bool updateCodeBehind = true)
        {
            return FileSystemProvider.SmartRefresh(updateCodeBehind);
        }

        /// <summary>
        /// Resolve all test as step relative paths and references based on the provided light test and update related tests
        /// NOTE: When calling this method, project indexes should be suspended and active dialogs which may use the
        /// TestAsStep RelativePath feature should be evaluated or simply closed.
        /// </summary>
        public void FixTestAsStepByLightTest(LightTest lightTest, HashSet<LightProjectElement> dirtyTestsSet)
        {
            FileSystemProvider.FixTestAsStepByLightTest(lightTest, dirtyTestsSet);
        }   

        #region PrivateMethods
        /// <summary>
        /// The hooked lists are copied and cleared under the lock, and the handlers are detached
        /// outside it. Provider events are unhooked before the field is nulled, because
        /// UnHookUpFileSystemProviderEvents reads FileSystemProvider.
        /// </summary>
        internal override void CleanUp()
        {
            List<LightTest> hookedTests;
            List<LightCodeFile> hookedCodeFiles;
            lock (_hookedLightTests)
            {
                hookedTests = new List<LightTest>(_hookedLightTests);
                hookedCodeFiles = new List<LightCodeFile>(_hookedLightCodeFiles);
                _hookedLightTests.Clear();
                _hookedLightCodeFiles.Clear();
            }
            foreach (var item in hookedTests)
            {
                item.DirtyStateChanged -= OnLightTestDirtyStateChanged;
            }
            foreach (var item in hookedCodeFiles)
            {
                item.DirtyStateChanged -= OnLightCodeFileDirtyStateChanged;
            }

            UnHookUpFileSystemProviderEvents();
            base.CleanUp();
            _fileSystemProvider = null;
        }

        /// <summary>
        /// Any handler added here must also be removed in UnHookUpFileSystemProviderEvents, or the
        /// provider keeps this module alive after CleanUp.
        /// </summary>
        protected virtual void HookUpFileSystemProviderEvents()
        {
            FileSystemProvider.LightProjectLoaded += OnProjectLoaded;
            FileSystemProvider.LightTestLoaded += OnLightTestLoaded;
            FileSystemProvider.LightCodeLoaded += OnLightCodeFileLoaded;
            FileSystemProvider.LightTestsLoaded += OnLightTestsLoaded;
            FileSystemProvider.LightTestMoved += OnLightTestMoved;
            FileSystemProvider.LightTestDeleting += OnLightTestDeleting;
            FileSystemProvider.FolderDiscovered += OnFolderDiscovered;
            FileSystemProvider.ProjectElementManuallyDeleted += OnProjectElementManuallyDeleted;
            FileSystemProvider.LightCodeFileMoved += OnLightCodeFileMoved;
        }

        protected virtual void UnHookUpFileSystemProviderEvents()
        {
            FileSystemProvider.LightProjectLoaded -= OnProjectLoaded;
            FileSystemProvider.LightTestLoaded -= OnLightTestLoaded;
            FileSystemProvider.LightCodeLoaded -= OnLightCodeFileLoaded;
            FileSystemProvider.LightTestsLoaded -= OnLightTestsLoaded;
            FileSystemProvider.LightTestMoved -= OnLightTestMoved;
            FileSystemProvider.LightTestDeleting -= OnLightTestDeleting;
            FileSystemProvider.FolderDiscovered -= OnFolderDiscovered;
            FileSystemProvider.ProjectElementManuallyDeleted -= OnProjectElementManuallyDeleted;
            FileSystemProvider.LightCodeFileMoved -= OnLightCodeFileMoved;
        }

        protected virtual void OnProjectLoaded(Project project)
        {
            if (LightProjectLoaded != null)
            {
                LightProjectLoaded(project);
            }
        }

        /// <summary>
        /// The flag is set before the event is raised, so subscribers already see IsProjectLoaded
        /// as true. Tests loaded after this point take the source control path in
        /// OnLightTestLoaded.
        /// </summary>
        protected virtual void OnLightTestsLoaded()
        {
            _isProjectLoaded = true;
            if (LightTestsLoaded != null)
            {
                LightTestsLoaded();
            }
        }

        /// <summary>
        /// The handler is attached once per call, and one list entry is added for it. A test loaded
        /// twice gets two handlers and two entries, so CleanUp still removes both.
        /// </summary>
        protected virtual void OnLightTestLoaded(LightTest lightTest)
        {
            lightTest.DirtyStateChanged += OnLightTestDirtyStateChanged;
            lock (_hookedLightTests)
            {
                _hookedLightTests.Add(lightTest);
            }

            // The parent folder's path is checked out, its state is queried and then the test is
            // added, so lightTest.Parent must not be null here.
            if (_isProjectLoaded && SourceControlProvider != null && SourceControlProvider.IsConnected)
            {
                SourceControlProvider.CheckOutFile(lightTest.Parent.Path);
                SourceControlProvider.QueryLightProjectElementsState(new LightProjectElement[] {lightTest.Parent});

                FileSystemProvider.AddLightTestToSrcControl(lightTest);
            }

            // Subscribers are notified only after the source control work has finished.
            if (LightTestLoaded != null)
            {
                LightTestLoaded(lightTest);
            }
        }

        protected virtual void OnLightCodeFileLoaded(LightCodeFile lightCodeFile)
        {
            lightCodeFile.DirtyStateChanged += OnLightCodeFileDirtyStateChanged;
            // The code file list is guarded by the lock on _hookedLightTests, as CleanUp expects.
            lock (_hookedLightTests)
            {
                _hookedLightCodeFiles.Add(lightCodeFile);
            }
            if (_isProjectLoaded && SourceControlProvider != null && SourceControlProvider.IsConnected)
            {
                SourceControlProvider.CheckOutFile(lightCodeFile.Parent.Path);
                SourceControlProvider.QueryLightProjectElementsState(new LightProjectElement[] { lightCodeFile.Parent });
                FileSystemProvider.AddLightCodeFileToSrcControl(lightCodeFile);
            }

            if (LightCodeFileLoaded != null)
            {
                LightCodeFileLoaded(lightCodeFile);
            }
        }

        protected void OnLightTestDeleting(LightTest lTest)
        {
            if (LightTestDeleting != null)
            {
                // With sync set to true, the provider's thread blocks until the UI-thread handlers
                // finish. When no Application exists or the caller is already on the UI thread,
                // the handlers run inline.
                InvokeOnUIThread(() =>
                {
                    LightTestDeleting(lTest);
                }, true);
            }
        }

        protected void OnLightTestMoved(LightTestMovedArgs args)
        {
            if (LightTestMoved != null)
            {
                InvokeOnUIThread(() =>
                {
                    LightTestMoved(args);
                }, true);
            }
        }

        void OnLightCodeFileMoved(LightCodeFile lightCodeFile, string oldPath)
        {
            if (LightCodeFileMoved != null)
            {
                InvokeOnUIThread(() =>
                {
                    LightCodeFileMoved(lightCodeFile, oldPath);
                }, true);
            }
        }

        /// <summary>
        /// Unlike tests, a discovered folder is added by its own path rather than by checking out
        /// its parent.
        /// </summary>
        protected virtual void OnFolderDiscovered(LightFolder lightFolder)
        {
            if (IsProjectLoaded && SourceControlProvider != null && SourceControlProvider.IsConnected)
            {
                SourceControlProvider.AddItems(new string[] { lightFolder.Path });
                SourceControlProvider.QueryLightProjectElementsState(new LightProjectElement[] { lightFolder });
            }

            if (FolderDiscovered != null)
            {
                FolderDiscovered(lightFolder);
            }
        }

        protected virtual void OnProjectElementManuallyDeleted(LightProjectElement element)
        {
            if (ProjectElementManuallyDeleted != null)
            {
                ProjectElementManuallyDeleted(element);
            }
        }

        /// <summary>
        /// The checkout runs only when the test becomes dirty (state is true) and is included in
        /// source control. A test with a loaded code-behind file has both elements checked out in
        /// one call; if LightCodeFile is null, only the test is checked out.
        /// </summary>
        private void OnLightTestDirtyStateChanged(LightTest ltest, bool state)
        {
            // Check Out the test file only if it was under src control and we mark the dirty flag
            if (SourceControlProvider != null && SourceControlProvider.IsConnected && ltest.SourceControlStatus == SourceControlStatus.Included && state)
            {
                var lpes  = ltest.HasCodeBehind && ltest.LightCodeFile != null
                     ? new List<LightProjectElement> {ltest, ltest.LightCodeFile}
                    : new List<LightProjectElement> {ltest};
                Project.DataManager.TFSCheckOutElements(lpes);
            }
            if (LightTestDirtyStateChanged != null)
            {
                LightTestDirtyStateChanged(ltest, state);
            }
        }

        /// <summary>
        /// Follows the same checkout rule as tests, but raises no event.
        /// </summary>
        private void OnLightCodeFileDirtyStateChanged(LightCodeFile lCodeFile, bool state)
        {
            if (SourceControlProvider != null && SourceControlProvider.IsConnected && lCodeFile.SourceControlStatus == SourceControlStatus.Included && state)
            {
                Project.DataManager.TFSCheckOutElements(new List<LightProjectElement> { lCodeFile });
            }
        }
        #endregion
    }
}
