/*
 * Builds and keeps up to date the tree of view-model nodes shown in the project explorer, driven
 * by events the data manager's light project raises while it loads. The constructor subscribes to
 * those events. A discovered folder becomes either the root node or a nested folder node. Each
 * loaded test or code file is placed under the folder node that matches its relative path, and any
 * missing intermediate folders are created on the way. The tests-loaded event ends the loading
 * phase; after that, inserted nodes expand their parents and new folders are selected. The current
 * ProjectViewModel sits in a static field that every instance shares, and CleanUp clears it. The
 * file also builds the source-control submenu and defines the project-root node together with its
 * context menu.
 */
using System;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using ArtOfTest.WebAii.Design.ProjectModel;
using System.Windows.Media.Imaging;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.SourceControl;
using Telerik.Licensing;
using System.IO;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.Licensing;
using ArtOfTest.Common.Design.UI;
using System.IO;
using System.Windows.Media.Imaging;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using System.ComponentModel;
using ArtOfTest.Common.SourceControl;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using ArtOfTest.Common.Design.UI;

namespace ArtOfTest.WebAii.Design.UI
{
    public class ProjectViewModelsFactory
    {
        /// <summary>
        /// Shared by all instances: each constructor overwrites it and CleanUp sets it to null, so
        /// the static ProjectViewModel property always reflects the most recently created factory.
        /// </summary>
        static ProjectViewModel projectViewModel;
        ProjectDataManager manager;
        /// <summary>
        /// Root of the tree. It is created lazily by RootFolder from the owner project's path, or
        /// replaced when FolderDiscovered delivers the LightProject itself.
        /// </summary>
        ProjectViewFolderItemModel rootFolder;
        public ProjectViewFolderItemModel RootFolder
        {
            get
            {
                // When the root is built here from a path string, its LightProject stays null,
                // because only the LightProject constructor sets it. ProjectDirtied checks for
                // that case.
                if (rootFolder == null)
                {
                    rootFolder = new ProjectViewProjectItemModel(manager.OwnerProject.ProjectFullPath);
                    rootFolder.IsDirty = manager.OwnerProject.IsDirty;

                    // ItemViewModelCreated is raised only when a root node is created, here and in
                    // the FolderDiscovered handler. Folder, test and code-file nodes do not raise
                    // it.
                    if (ItemViewModelCreated != null)
                        ItemViewModelCreated(rootFolder);
                }

                return rootFolder;
            }
        }

        public static ProjectViewModel ProjectViewModel
        {
            get { return projectViewModel; }
            private set { projectViewModel = value; }
        }

        /// <summary>
        /// Stays false until LightTestsLoaded fires. While it is false, BuildFolderModel and
        /// InsertLightItemModel neither expand nor select anything, so the initial load builds a
        /// collapsed tree.
        /// </summary>
        bool areTestsLoaded = false;
        public event Action<ProjectViewItemModelBase> ItemViewModelCreated;
        public event Action<ProjectViewItemModelBase> LightTestItemViewModelCreated;

        public ProjectViewModelsFactory(ArtOfTest.WebAii.Design.ProjectModel.Providers.ProjectDataManager manager, ProjectViewModel projectModel)
        {
            // Subscribes to the global orchestrator. CleanUp detaches it again; a new delegate for
            // the same instance method and target compares equal, so the removal matches this
            // subscription.
            Orchestrator.Current.ProjectDirtied += new EventHandler<ArtOfTest.Common.GenericEventArgs<string>>(ProjectDirtied);
            
            projectViewModel = projectModel;

            this.manager = manager;
            // Runs once all tests are loaded: it selects the root, switches on auto-expansion,
            // clears the loading indicator and allows filtering.
            manager.LightProject.LightTestsLoaded += () =>
                {
                    
                    projectModel.LastSelectedItem = RootFolder;
                    areTestsLoaded = true;
                    projectModel.IsProjectLoading = false;
                    projectModel.FilterModel.IsFilteringAllowed = true;
                };

            
            manager.LightProject.LightTestLoaded += (lTest) =>
                {
                    BuildLightTestModel(lTest);
                };
            manager.LightProject.LightCodeFileLoaded += (lightCodeFile) =>
                {
                    BuildLightCodeFileModel(lightCodeFile);
                };

            // The project itself replaces the root, discarding any root created lazily from the
            // path. Every other folder is merged into the tree by BuildFolderModel.
            manager.LightProject.FolderDiscovered += (folder) =>
                {
                    if (folder is LightProject)
                    {
                        rootFolder = new ProjectViewProjectItemModel(folder as LightProject);
                        rootFolder.IsDirty = this.manager.OwnerProject.IsDirty;

                        if (ItemViewModelCreated != null)
                            ItemViewModelCreated(rootFolder);
                    }
                    else
                        BuildFolderModel(folder);
                };
        }

        /// <summary>
        /// Dereferences projectViewModel first, so it must run before that field is nulled. It then
        /// detaches from ProjectDirtied, drops the references and resets the loaded flag.
        /// </summary>
        public void CleanUp()
        {
             projectViewModel.FilterModel.ClearFilter();
             Orchestrator.Current.ProjectDirtied -= new EventHandler<ArtOfTest.Common.GenericEventArgs<string>>(ProjectDirtied);
             projectViewModel = null;
            rootFolder = null;
            manager = null;
            areTestsLoaded = false;
        }

        /// <summary>
        /// Strips the root path and the leading separator to get a relative path, then walks its
        /// segments and reuses existing child folders matched by DisplayName. Example: root C:\P
        /// and folder C:\P\A\B give "A\B"; if A is missing it is created from its name with path
        /// C:\P\A, and B is then built from lightFolder.
        /// </summary>
        private void BuildFolderModel(LightFolder lightFolder)
        {
            string relativePath = lightFolder.Path.Replace(RootFolder.Path, string.Empty)
                                            .TrimStart(Path.DirectorySeparatorChar);
            string[] pathSegments = relativePath.Split(Path.DirectorySeparatorChar);

            ProjectViewFolderItemModel parent = RootFolder;
            string cummulativePath = string.Empty;

            foreach (string segment in pathSegments)
            {
                cummulativePath = Path.Combine(cummulativePath, segment);
                // Matching is by display name among folder children only, so a folder that already
                // exists is not duplicated when it is discovered again.
                ProjectViewFolderItemModel child = parent.Children.OfType<ProjectViewFolderItemModel>().FirstOrDefault(f => f.DisplayName == segment);

                if (child != null)
                {
                    parent = child;
                    continue;
                }

                // Only the last level is built from lightFolder. Intermediate levels get their
                // own segment name and a path under their parent.
                bool isLeaf = cummulativePath == relativePath;
                child = isLeaf ? new ProjectViewFolderItemModel(lightFolder) : new ProjectViewFolderItemModel(segment);
                if (!isLeaf)
                    child.Path = Path.Combine(parent.Path, segment);
                child.Parent = parent;
                parent.Children.Add(child);
                // After loading, each new folder expands its parent, is added to the selection and
                // is expanded itself, which makes a newly created folder visible.
                if (areTestsLoaded)
                    parent.IsExpanded = true;
                parent = child;

                if (areTestsLoaded)
                {

                    projectViewModel.SelectedItems.Add(child);
                    child.IsExpanded = true;
                }


            }
        }

        /// <summary>
        /// Depth-first search for the node whose LightCodeFile is the same object. It checks
        /// code-behind nodes directly, recurses into folders and scans the children of test nodes.
        /// It returns null when nothing matches.
        /// </summary>
        private ProjectViewLightCodeFileItemModel GetLightCodeItemModel(LightCodeFile lightCodeFile, ProjectViewFolderItemModel parent)
        {
            foreach (ProjectViewItemModelBase child in parent.Children)
            {
                if (child.ItemKind == ProjectViewItemKind.CodeBehind)
                {
                    var codeFileItemModel = child as ProjectViewLightCodeFileItemModel;
                    if (codeFileItemModel.LightCodeFile == lightCodeFile)
                        return codeFileItemModel;
                }
                else if (child.ItemKind == ProjectViewItemKind.Folder)
                {
                    var itemModel = GetLightCodeItemModel(lightCodeFile, child as ProjectViewFolderItemModel);
                    if (itemModel != null)
                        return itemModel;
                }
                else if (child.ItemKind == ProjectViewItemKind.LightTest)
                {
                    var testItemModel = child as ProjectViewLightTestItemModel;
                    foreach (ProjectViewItemModelBase codeFileItemModel in testItemModel.Children)
                    {
                        var cui = codeFileItemModel as ProjectViewLightCodeFileItemModel;
                        if (cui.LightCodeFile == lightCodeFile)
                            return cui;
                    }
                }
            }
            return null;
        }

        private void BuildLightCodeFileModel(LightCodeFile lightCodeFile)
        {
            // A code file sits either directly in a folder or under a test. In the second case the
            // folder is the grandparent.
            LightFolder lightFolderTest = lightCodeFile.Parent as LightFolder;
            if (lightFolderTest == null)
                lightFolderTest = lightCodeFile.Parent.Parent as LightFolder;

            // The relative path is split on backslashes. Empty segments, such as those from an
            // empty path or a leading separator, are skipped below.
            string[] pathSegments = lightFolderTest.RelativePath.Split('\\');

            ProjectViewFolderItemModel viewFolder = RootFolder;
            string cummulativePath = string.Empty;

            foreach (string segment in pathSegments)
            {
                if (segment == string.Empty) continue;
                cummulativePath += segment;

                ProjectViewFolderItemModel child = viewFolder.Children.OfType<ProjectViewFolderItemModel>().FirstOrDefault(f => f.DisplayName == segment);
                if (child == null)
                {
                    // A new intermediate folder is constructed from the accumulated relative path,
                    // for example "A\B" for segment B, while its Path is the parent's Path joined
                    // with the segment.
                    child = new ProjectViewFolderItemModel(cummulativePath);
                    child.Parent = viewFolder;
                    viewFolder.Children.Add(child);
                    child.Path = Path.Combine(viewFolder.Path, segment);
                }

                cummulativePath += '\\';
                viewFolder = child;
            }

            // Any existing node for the same code file is detached wherever it sits, so that
            // reloading a file moves its node instead of duplicating it.
            ProjectViewLightCodeFileItemModel childCI = GetLightCodeItemModel(lightCodeFile, RootFolder);

            if (childCI != null)
            {
                childCI.Parent.Children.Remove(childCI);
                childCI.Parent = null;
            }

            childCI = new ProjectViewLightCodeFileItemModel(lightCodeFile);

            var test = lightCodeFile.Parent as LightTest;
            if (test != null)
            {
                test.LightCodeFile = lightCodeFile;

                // The test's node is looked up among the folder's direct children by reference to
                // the LightTest. It is expected to have been placed there already by
                // BuildLightTestModel.
                var containingViewFolder = viewFolder.Children.OfType<ProjectViewLightTestItemModel>()
                                                    .FirstOrDefault(p => p.Test == lightCodeFile.Parent);
                InsertLightItemModel(containingViewFolder, childCI);
            }
            else
            {
                InsertLightItemModel(viewFolder, childCI);
            }

        }

        /// <summary>
        /// A test whose parent has no parent sits directly in the project and goes under the root.
        /// Otherwise the folder chain named by the parent's RelativePath is found or created,
        /// segment by segment as in BuildLightCodeFileModel, and the test is inserted in sorted
        /// position. LightTestItemViewModelCreated fires after the insertion in both cases.
        /// </summary>
        private void BuildLightTestModel(LightTest test)
        {
            ProjectViewLightTestItemModel childTestItemModel = new ProjectViewLightTestItemModel(test);


            if (test.Parent.Parent == null)
                InsertLightItemModel(RootFolder, childTestItemModel);
            else
            {
                string[] pathSegments = test.Parent.RelativePath.Split('\\');

                ProjectViewFolderItemModel viewFolder = RootFolder;
                string cummulativePath = string.Empty;

                foreach (string segment in pathSegments)
                {
                    cummulativePath += segment;

                    var lightSegmentedFolder = viewFolder.Children.OfType<ProjectViewFolderItemModel>().FirstOrDefault(f => f.DisplayName == segment);
                    if (lightSegmentedFolder == null)
                    {
                        lightSegmentedFolder = new ProjectViewFolderItemModel(cummulativePath);
                        lightSegmentedFolder.Parent = viewFolder;
                        viewFolder.Children.Add(lightSegmentedFolder);
                        lightSegmentedFolder.Path = Path.Combine(viewFolder.Path, segment);
                    }

                    cummulativePath += '\\';
                    viewFolder = lightSegmentedFolder;
                }

                InsertLightItemModel(viewFolder, childTestItemModel);
            }

            if (LightTestItemViewModelCreated != null)
                LightTestItemViewModelCreated(childTestItemModel);
        }

        /// <summary>
        /// Keeps test nodes in case-insensitive name order. The new item goes before the first test
        /// child whose DisplayName compares greater or equal; folders and code files are not
        /// compared, and with no such test the item is appended. Example: with tests "alpha" and
        /// "Delta", inserting "beta" skips alpha (it sorts lower) and takes Delta's index.
        /// </summary>
        private void InsertLightItemModel(ProjectViewItemModelBase parentFolder, ProjectViewItemModelBase itemModel)
        {
            int index = -1;
            foreach (var lightTestItem in parentFolder.Children.OfType<ProjectViewLightTestItemModel>())
            {
                if (string.Compare(lightTestItem.DisplayName, itemModel.DisplayName, true) >= 0)
                {
                    index = parentFolder.Children.IndexOf(lightTestItem);
                    break;
                }
            }

            if (index < 0)
            {
                parentFolder.Children.Add(itemModel);
            }
            else
            {
                parentFolder.Children.Insert(index, itemModel);
            }

            if (areTestsLoaded)
                parentFolder.IsExpanded = true;
            // Parent is assigned only after the item has been added to the parent's Children.
            itemModel.Parent = parentFolder;
        }

        private void ProjectDirtied(object sender, ArtOfTest.Common.GenericEventArgs<string> e)
        {
            // Reacts only when the orchestrator's current project is this factory's owner, and
            // only when the root has a LightProject; a root built from a path alone is skipped.
            if (Orchestrator.Current.Project == manager.OwnerProject)
                if(this.RootFolder is ProjectViewProjectItemModel && (RootFolder as ProjectViewProjectItemModel).LightProject != null)
                    (RootFolder as ProjectViewProjectItemModel).LightProject.IsDirty = true;
        }

        /// <summary>
        /// Returns false and leaves sourceControl untouched when the UI project is offline or no
        /// repository is configured. Otherwise the header is the server type followed by a fixed
        /// text. Git gets commit, pull, push and discard, then a separator and branch. TFS gets
        /// check in, check out and add, a separator, get latest and revert. Every type ends with a
        /// separator, disconnect and remove binding.
        /// </summary>
        internal static bool BuildCommonSourceControlSubMenu(ref ProjectViewItemContextMenuModel sourceControl)
        {
            if (!(Orchestrator.Current.UIProject as StandaloneHost).IsOnline)
                return false;

            IRepositoryInfo repo = Orchestrator.Current.ActiveSettings.SourceControlRepository;
            if (repo == null)
                return false;

            SourceControlType type = repo.ServerType;

            sourceControl = new ProjectViewItemContextMenuModel();
            sourceControl.Header = type + " Source Control";

            if (type == SourceControlType.Git)
            {
                ProjectViewItemContextMenuModel ci = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.SourceControlGitCommit);
                sourceControl.SubItems.Add(ci);

                ProjectViewItemContextMenuModel gl = new ProjectViewItemContextMenuModel(RibbonCommands.SourceControlGitPull);
                sourceControl.SubItems.Add(gl);

                ProjectViewItemContextMenuModel gp = new ProjectViewItemContextMenuModel(RibbonCommands.SourceControlGitPush);
                sourceControl.SubItems.Add(gp);

                ProjectViewItemContextMenuModel rev = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.SourceControlGitDiscard);
                sourceControl.SubItems.Add(rev);
            }
            else if (type == SourceControlType.TFS)
            {
                ProjectViewItemContextMenuModel ci = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.SourceControlTFSCheckIn);
                sourceControl.SubItems.Add(ci);

                ProjectViewItemContextMenuModel co = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.SourceControlTFSCheckOut);
                sourceControl.SubItems.Add(co);

                ProjectViewItemContextMenuModel add = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.AddItemToSourceControl);
                sourceControl.SubItems.Add(add);
                sourceControl.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });

                ProjectViewItemContextMenuModel gl = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.SourceControlTFSGetLatest);
                sourceControl.SubItems.Add(gl);

                ProjectViewItemContextMenuModel rev = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.SourceControlRevert);
                sourceControl.SubItems.Add(rev);
            }

            if (type == SourceControlType.Git)
            {
                sourceControl.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });
                ProjectViewItemContextMenuModel branch = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.SourceControlGitBranch);
                sourceControl.SubItems.Add(branch);
            }

            sourceControl.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });
            ProjectViewItemContextMenuModel discon = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.SourceControlDisconnect);
            sourceControl.SubItems.Add(discon);
            ProjectViewItemContextMenuModel removeBind = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.SourceControlRemoveBinding);
            sourceControl.SubItems.Add(removeBind);

            return true;
        }
    }

    /// <summary>
    /// Root node of the explorer tree, representing the project itself rather than a folder.
    /// </summary>
    public class ProjectViewProjectItemModel : ProjectViewFolderItemModel
    {
        private readonly LightProject _lightProject;

        /// <summary>
        /// Renaming throws while the project is online. Afterwards the file watcher is pointed at
        /// this node's Path through _lightProject, which only the LightProject constructor sets.
        /// </summary>
        public override string DisplayName
        {
            get { return base.DisplayName; }
            set
            {
                if (this.IsOnline)
                    throw new System.Exception("Source Controlled projects cannot be renamed!");

                base.DisplayName = value;

                _lightProject.Project.ProjectHost.CodeService.UpdateFileWatcherPath(_lightProject.Project, this.Path);
            }
        }
        bool _isDirty;
        /// <summary>
        /// Raises the change notification only when the value actually changes, so repeated dirty
        /// events do not cause redundant UI updates.
        /// </summary>
        public override bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                if (_isDirty == value)
                    return;

                _isDirty = value;
                this.OnPropertyChanged("IsDirty");
            }
        }

        /// <summary>
        /// The project root always reports itself as enabled, and any value that is set is ignored.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                return true;
            }
            set
            {
                ;
            }
        }
        public LightProject LightProject { get { return _lightProject; } }

        public ProjectViewProjectItemModel(string path)
            : base(path, ProjectViewItemKind.Project)
        {
            // Marks this node as the project root. Nodes built with this constructor alone have no
            // LightProject.
            IsProjectRoot = true;
            Path = path;
        }

        /// <summary>
        /// Copies the source-control status and keeps it and IsDirty in sync through the light
        /// project's events, whose handlers keep a reference to this node.
        /// </summary>
        public ProjectViewProjectItemModel(LightProject lightProject)
            : this(lightProject.Path)
        {
            _lightProject = lightProject;
            Folder = lightProject;
            SourceControlStatus = lightProject.SourceControlStatus;
            lightProject.SourceControlStateChanged += () =>
            {
                SourceControlStatus = this._lightProject.SourceControlStatus;
            };
            lightProject.DirtyStateChanged += (state) =>
                {
                    this.IsDirty = state;
                };
        }

        /// <summary>
        /// Adds one add-test entry for each test type the active SKU allows, each carrying its
        /// TestType as the command parameter. Fixed groups separated by separators follow. The
        /// source-control submenu appears only when it is built. Connect or reconnect and rename
        /// appear only while offline, and CanReconnect picks the header text and adds the
        /// remove-binding entry.
        /// </summary>
        protected override ProjectViewItemContextMenuModel BuildContextMenu()
        {
            ProjectViewItemContextMenuModel model = new ProjectViewItemContextMenuModel();

            if (SkuLicenseManager.Instnace.IsTestTypeAllowedByActiveSku("web"))
            {
                ProjectViewItemContextMenuModel testItem = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.AddTest);
                testItem.Header = "Add Web Test";
                testItem.CommandParam = TestType.Web;
                testItem.Icon = new BitmapImage(new Uri("/Telerik.TestStudio.Theme;component/Icons/File-WebTest-16.png", UriKind.RelativeOrAbsolute));
                model.SubItems.Add(testItem);
            }


            if (SkuLicenseManager.Instnace.IsTestTypeAllowedByActiveSku("wpf"))
            {
                ProjectViewItemContextMenuModel wpfItem = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.AddTest);
                wpfItem.Header = "Add Wpf Test";
                wpfItem.CommandParam = TestType.Wpf;
                wpfItem.Icon = new BitmapImage(new Uri("/Telerik.TestStudio.Theme;component/Icons/File-WpfTest-16.png", UriKind.RelativeOrAbsolute));
                model.SubItems.Add(wpfItem);
            }

            if (SkuLicenseManager.Instnace.IsTestTypeAllowedByActiveSku("load"))
            {
                ProjectViewItemContextMenuModel loadTestsMenuItem = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.AddTest);
                loadTestsMenuItem.Header = "Add Load Test";
                loadTestsMenuItem.CommandParam = TestType.Load;
                loadTestsMenuItem.Icon = new BitmapImage(new Uri("/Telerik.TestStudio.Theme;component/Icons/File-LoadTest-16.png", UriKind.RelativeOrAbsolute));
                model.SubItems.Add(loadTestsMenuItem);
            }

            if (SkuLicenseManager.Instnace.IsTestTypeAllowedByActiveSku("manual"))
            {
                ProjectViewItemContextMenuModel manualTestItem = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.AddTest);
                manualTestItem.Header = "Add Manual Test";
                manualTestItem.CommandParam = TestType.Manual;
                manualTestItem.Icon = new BitmapImage(new Uri("/Telerik.TestStudio.Theme;component/Icons/File-ManualTest-16.png", UriKind.RelativeOrAbsolute));
                model.SubItems.Add(manualTestItem);
            }

            model.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });

            ProjectViewItemContextMenuModel codebehind = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.CreateCodeFile);
            codebehind.Icon = new BitmapImage(new Uri("/Telerik.TestStudio.Theme;component/Icons/code-behind.png", UriKind.RelativeOrAbsolute));
            model.SubItems.Add(codebehind);

            ProjectViewItemContextMenuModel addTestItem = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.AddExistingTest);
            model.SubItems.Add(addTestItem);

            ProjectViewItemContextMenuModel addCodeBehindItem = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.AddExistingCodeFile);
            model.SubItems.Add(addCodeBehindItem);

            ProjectViewItemContextMenuModel addFolderItem = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.CreateFolder);
            addFolderItem.Icon = new BitmapImage(new Uri("/Telerik.TestStudio.Theme;component/Icons/folder-16.png", UriKind.RelativeOrAbsolute));
            model.SubItems.Add(addFolderItem);

            model.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });


            ProjectViewItemContextMenuModel importSettingsItem = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.ImportProjectSettings);
            model.SubItems.Add(importSettingsItem);

            model.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });


            ProjectViewItemContextMenuModel b1 = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.BuildProject);
            b1.CommandParam = "True";
            model.SubItems.Add(b1);

            model.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });

            ProjectViewItemContextMenuModel pasteItem = new ProjectViewItemContextMenuModel(RibbonCommands.Paste);
            pasteItem.Icon = new BitmapImage(new Uri("/Telerik.TestStudio.Theme;component/Icons/paste-16.png", UriKind.RelativeOrAbsolute));
            model.SubItems.Add(pasteItem);

            model.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });

            ProjectViewItemContextMenuModel sourceControl = null;
            if (BuildSourceControlSubMenu(ref sourceControl))
            {
                model.SubItems.Add(sourceControl);
                model.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });
            }

            if (!IsOnline)
            {
                ProjectViewItemContextMenuModel cTfsSubItem = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.BindProjectToSourceControl);
                cTfsSubItem.Header = CanReconnect ? "Reconnect to Source Control" : "Connect to Source Control";
                model.SubItems.Add(cTfsSubItem);
                if (CanReconnect)
                {
                    ProjectViewItemContextMenuModel removeTFsSubItem = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.SourceControlRemoveBinding);
                    model.SubItems.Add(removeTFsSubItem);
                }

                model.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });

                ProjectViewItemContextMenuModel renameSubItem = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.RenameProject);
                renameSubItem.Header = "Rename";
                model.SubItems.Add(renameSubItem);
                model.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });

            }

            ProjectViewItemContextMenuModel closeSubItem = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.CloseProject);
            model.SubItems.Add(closeSubItem);

            model.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });

            ProjectViewItemContextMenuModel editApiProjectsSubItem = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.EditEmbeddedApiProject);
            model.SubItems.Add(editApiProjectsSubItem);

            model.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });

            ProjectViewItemContextMenuModel oew = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.OpenFolderInWindowsExplorer);
            model.SubItems.Add(oew);

            return model;
        }

    }
}
