/*
 * Models one folder node in the project tree view. It tracks the folder's path and display name,
 * sends renames to the project data manager, and carries path changes down to child folders and
 * tests. A folder built from a LightFolder takes its path from that folder and mirrors its
 * source-control status through an event subscription. One built from a plain path keeps the path
 * in a field. Setting DisplayName validates the name first, then renames through the data manager,
 * and puts the old name back if that call throws. BuildContextMenu assembles the right-click menu
 * and adds test-creation entries only for test types the active SKU allows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;

using ArtOfTest.Common.SourceControl;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using ArtOfTest.Common.Design.UI;
using System.Xml.Linq;
using ArtOfTest.Common;
using Telerik.TestStudio.BaseUI.Common;
using ArtOfTest.WebAii.Design.UI;
using System.Windows.Media.Imaging;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.Licensing;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The project root also uses this type, with IsProjectRoot set. _path and _lightFolder are the
    /// two possible sources of Path, with the folder taking precedence.
    /// </summary>
    public class ProjectViewFolderItemModel : ProjectViewItemModelBase
    {
		/// <summary>
		/// Fallback path, read only while no LightFolder is attached. The Path setter writes here
		/// even when a Folder exists, so in that case the getter keeps returning Folder.Path.
		/// </summary>
		private string 		_path;
		/// <summary>
		/// Starts as the last segment of the constructor's path and afterwards changes only through
		/// the DisplayName setter.
		/// </summary>
		private string _displayName;
        /// <summary>
        /// Marks the top folder of the tree, where GetFullPath stops walking up. Only this class
        /// and derived types can set it, through the protected setter.
        /// </summary>
        private bool _isProjectRoot;
        private LightFolder _lightFolder;

        public LightFolder Folder
        {
            get
            {
                return _lightFolder;
            }
            protected set { _lightFolder = value; }
        }

        public bool IsProjectRoot
        {
            get { return _isProjectRoot; }
            protected set { _isProjectRoot = value; }
        }

		/// <summary>
		/// An attached LightFolder's own path wins over the stored _path.
		/// </summary>
		public string 	Path
		{
			get
			{
                if (Folder != null)
                    return Folder.Path;
                else
				    return _path;
			}
			set
			{
				// Children are re-pathed only when the value actually differs, so assigning the
				// same path does no recursive work.
				if(_path != value)
				{
					_path = value;
					// After path is set, we want to make sure that all
					// children paths are up to date
					UpdateChildrenPaths();
				}
			}
		}

        /// <summary>
        /// Returns an empty string for a folder built from a plain path with no LightFolder;
        /// otherwise defers to the folder.
        /// </summary>
        public string RelateivePath
        {
            get
            {
                if (_lightFolder == null)
                    return string.Empty;

                return _lightFolder.RelativePath;
            }
        }

        public override string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                // Order matters here. Validation runs before anything changes, so an invalid name
                // throws with the state untouched. The field is set before RenameFolder runs and
                // is restored if RenameFolder throws, after which the same exception propagates to
                // the caller.
                if (_displayName != value)
                {
                    string oldValue = _displayName;
                    ValidateDisplayName(value);
                    _displayName = value;
                    try
                    {
                        DataManager.LightProject.RenameFolder(_lightFolder, value);
                    }
                    catch
                    {
                        _displayName = oldValue;
                        throw;
                    }
                }
            }
        }


        /// <summary>
        /// Folders never report unsaved changes, and writes are ignored, so the base's change
        /// notification for IsDirty never fires for folders.
        /// </summary>
        public override bool IsDirty
        {
            get {  return false; }
            set { /* do nothing */ }
        }

        /// <summary>
        /// Always int.MinValue, and writes are ignored, so every folder reports the lowest possible
        /// priority.
        /// </summary>
        public override int Priority
        {
            get
            {
                return int.MinValue;
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// The getter falls back to the base. The setter stores nothing on the folder itself; it
        /// pushes the value to each direct child, and child folders push it further down the tree.
        /// </summary>
        public override bool InDevelopment
        {
            get
            {
                return base.InDevelopment;
            }
            set
            {
                foreach (ProjectViewItemModelBase item in this.Children)
                {
                    item.InDevelopment = value;
                }
            }
        }


        /// <summary>
        /// Chains to the path constructor with the folder's path, so _path and _displayName are
        /// filled in before the LightFolder is attached.
        /// </summary>
        public ProjectViewFolderItemModel(LightFolder ligthFolder)
            : this(ligthFolder.Path)
        {
            _lightFolder = ligthFolder;
            this.SourceControlStatus = ligthFolder.SourceControlStatus;
            // The lambda re-reads _lightFolder's status on every change, which keeps this node's
            // status and its visual status current. Through the lambda, the folder's event holds a
            // reference to this model.
            ligthFolder.SourceControlStateChanged += () =>
            {
                this.SourceControlStatus = _lightFolder.SourceControlStatus;
            };
        }

		public ProjectViewFolderItemModel(string path)
			: this(path, ProjectViewItemKind.Folder)
        {
        }

        /// <summary>
        /// _displayName is the last path segment. For example, C:\Proj\Tests\Login gives Login,
        /// while a path ending in a separator gives an empty name.
        /// </summary>
        protected ProjectViewFolderItemModel(string path, ProjectViewItemKind kind)
            : base(kind)
        {
			_path = path;
            _displayName = System.IO.Path.GetFileName(path);
		}
        
        /// <summary>
        /// Calculates the fullpath for the folder.
        /// </summary>
        /// <returns></returns>
        public string GetFullPath()
        {
            // A root folder returns its own path unchanged.
            if (IsProjectRoot)
            {
                return Path;
            }

            // Otherwise walks up the Parent links, skipping non-root folders, to reach the nearest
            // root.
            ProjectViewFolderItemModel parentFolder = 
                this.Parent as ProjectViewFolderItemModel;
            while (parentFolder != null && !parentFolder.IsProjectRoot)
            {
                parentFolder = parentFolder.Parent as ProjectViewFolderItemModel;
            }

            // Path.Combine returns its second argument when that argument is rooted, so an
            // absolute Path comes back as is. For example, root C:\Proj with Path Tests\Login
            // gives C:\Proj\Tests\Login.
            return System.IO.Path.Combine(parentFolder.Path, this.Path);
        }

		/// <summary>
		/// Takes the current path, and updates the paths for all
		/// children.
		/// </summary>
		public void UpdateChildrenPaths()
		{
			// Only direct children are visited here. The recursion comes from assigning a child
			// folder's Path, which re-enters this method on that child whenever its path changes.
			foreach(ProjectViewItemModelBase item in this.Children)
			{
				// A child folder's path is rebuilt from this folder's current Path plus the
				// child's display name. For example, C:\Proj\Tests with child Login gives
				// C:\Proj\Tests\Login. Test children are only notified through ParentChanged.
				if(item.ItemKind == ProjectViewItemKind.Folder)
				{
					// Update the folder path
					// and resursive children folders
                    (item as ProjectViewFolderItemModel).Path = 
                        System.IO.Path.Combine(Path, item.DisplayName);
				}
                else if(item.ItemKind == ProjectViewItemKind.LightTest)
                {
                    (item as ProjectViewLightTestItemModel).ParentChanged();
                }
			}
		}


        /// <summary>
        /// Runs on every read of ContextMenu. It starts from the base menu, which is empty, and
        /// appends items in display order, with separator entries between groups.
        /// </summary>
        protected override ProjectViewItemContextMenuModel BuildContextMenu()
        {
            ProjectViewItemContextMenuModel rootContextMenuModel = base.BuildContextMenu();

            #region Add test

            // Each test-type entry appears only when the active SKU allows that type. All four
            // entries share the AddTest command and differ only in header, icon and CommandParam.
            if( SkuLicenseManager.Instnace.IsTestTypeAllowedByActiveSku("web") )
            {
                ProjectViewItemContextMenuModel webTest = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.AddTest);
                webTest.Header = "Add Web Test";
                webTest.CommandParam = ArtOfTest.Common.Design.Extensibility.TestType.Web;
                webTest.Icon = new BitmapImage(new Uri("/Telerik.TestStudio.Theme;component/Icons/File-WebTest-16.png", UriKind.RelativeOrAbsolute));
                rootContextMenuModel.SubItems.Add(webTest);
            }

            if( SkuLicenseManager.Instnace.IsTestTypeAllowedByActiveSku("wpf") )
            {
                ProjectViewItemContextMenuModel wpfTest = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.AddTest);
                wpfTest.Header = "Add Wpf Test";
                wpfTest.CommandParam = ArtOfTest.Common.Design.Extensibility.TestType.Wpf;
                wpfTest.Icon = new BitmapImage(new Uri("/Telerik.TestStudio.Theme;component/Icons/File-WpfTest-16.png", UriKind.RelativeOrAbsolute));
                rootContextMenuModel.SubItems.Add(wpfTest);
            }

            if( SkuLicenseManager.Instnace.IsTestTypeAllowedByActiveSku("load") )
            {
                ProjectViewItemContextMenuModel loadTest = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.AddTest);
                loadTest.Header = "Add Load Test";
                loadTest.CommandParam =  ArtOfTest.Common.Design.Extensibility.TestType.Load;
                loadTest.Icon = new BitmapImage(new Uri("/Telerik.TestStudio.Theme;component/Icons/File-LoadTest-16.png", UriKind.RelativeOrAbsolute));
                rootContextMenuModel.SubItems.Add(loadTest);
            }

            if( SkuLicenseManager.Instnace.IsTestTypeAllowedByActiveSku("manual") )
            {
                ProjectViewItemContextMenuModel manualTest = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.AddTest);
                manualTest.Header = "Add Manual Test";
                manualTest.CommandParam = ArtOfTest.Common.Design.Extensibility.TestType.Manual;
                manualTest.Icon = new BitmapImage(new Uri("/Telerik.TestStudio.Theme;component/Icons/File-ManualTest-16.png", UriKind.RelativeOrAbsolute));
                rootContextMenuModel.SubItems.Add(manualTest);
            }

            // This separator is added even when no test entry was allowed, so the menu can begin
            // with it.
            rootContextMenuModel.SubItems.Add(new ProjectViewItemContextMenuModel() { IsSeparator = true });

            #endregion

            // Bound to CreateCodeFile. Like the other entries without an explicit Header, it takes
            // its header from the command's Text through the constructor.
            ProjectViewItemContextMenuModel addExistingCodeFile = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.CreateCodeFile);
            addExistingCodeFile.Icon = new BitmapImage(new Uri("/Telerik.TestStudio.Theme;component/Icons/code-behind.png", UriKind.RelativeOrAbsolute));
            rootContextMenuModel.SubItems.Add(addExistingCodeFile);

            ProjectViewItemContextMenuModel addExistingTest = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.AddExistingTest);
            rootContextMenuModel.SubItems.Add(addExistingTest);

            ProjectViewItemContextMenuModel addExistingCodeFiles = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.AddExistingCodeFile);
            rootContextMenuModel.SubItems.Add(addExistingCodeFiles);

            ProjectViewItemContextMenuModel createFolder = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.CreateFolder);
            createFolder.Icon = new BitmapImage(new Uri("/Telerik.TestStudio.Theme;component/Icons/folder-16.png", UriKind.RelativeOrAbsolute));
            rootContextMenuModel.SubItems.Add(createFolder);

            rootContextMenuModel.SubItems.Add(new ProjectViewItemContextMenuModel() { IsSeparator = true });

            ProjectViewItemContextMenuModel cut = new ProjectViewItemContextMenuModel(ArtOfTest.Common.Design.UI.RibbonCommands.Cut);
            cut.Icon = new BitmapImage(new Uri("/Telerik.TestStudio.Theme;component/Icons/cut-16.png", UriKind.RelativeOrAbsolute));
            rootContextMenuModel.SubItems.Add(cut);

            ProjectViewItemContextMenuModel copy = new ProjectViewItemContextMenuModel(ArtOfTest.Common.Design.UI.RibbonCommands.Copy);
            copy.Icon = new BitmapImage(new Uri("/Telerik.TestStudio.Theme;component/Icons/copy-16.png", UriKind.RelativeOrAbsolute));
            rootContextMenuModel.SubItems.Add(copy);

            ProjectViewItemContextMenuModel paste = new ProjectViewItemContextMenuModel(ArtOfTest.Common.Design.UI.RibbonCommands.Paste);
            paste.Icon = new BitmapImage(new Uri("/Telerik.TestStudio.Theme;component/Icons/paste-16.png", UriKind.RelativeOrAbsolute));
            rootContextMenuModel.SubItems.Add(paste);

            rootContextMenuModel.SubItems.Add(new ProjectViewItemContextMenuModel() { IsSeparator = true });

            ProjectViewItemContextMenuModel renameFolder = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.RenameFolder);
            rootContextMenuModel.SubItems.Add(renameFolder);

            ProjectViewItemContextMenuModel deleteFolder = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.DeleteFolder);
            rootContextMenuModel.SubItems.Add(deleteFolder);

            rootContextMenuModel.SubItems.Add(new ProjectViewItemContextMenuModel() { IsSeparator = true });

            // BuildSourceControlSubMenu fills the ref variable and reports whether it produced a
            // submenu. The submenu and its separator are added only when it returns true.
            ProjectViewItemContextMenuModel sourceControlMenu = null;
            if (BuildSourceControlSubMenu(ref sourceControlMenu))
            {
                rootContextMenuModel.SubItems.Add(sourceControlMenu);
                rootContextMenuModel.SubItems.Add(new ProjectViewItemContextMenuModel() { IsSeparator = true });
            }

            // Both the mark and the unmark entries are always listed, whatever the folder's
            // current state.
            rootContextMenuModel.SubItems.Add(new ProjectViewItemContextMenuModel(ProjectExplorerCommands.InDevelopment));
            rootContextMenuModel.SubItems.Add(new ProjectViewItemContextMenuModel(ProjectExplorerCommands.RemoveInDevelopment));
            rootContextMenuModel.SubItems.Add(new ProjectViewItemContextMenuModel() { IsSeparator = true });
            
            
            ProjectViewItemContextMenuModel excludeFromSource = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.ExcludeFromProject);
            rootContextMenuModel.SubItems.Add(excludeFromSource);

            rootContextMenuModel.SubItems.Add(new ProjectViewItemContextMenuModel() { IsSeparator = true });

            ProjectViewItemContextMenuModel openInWinExplorer = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.OpenFolderInWindowsExplorer);
            rootContextMenuModel.SubItems.Add(openInWinExplorer);

            return rootContextMenuModel;
        }

        /// <summary>
        /// Removes the matching view node first (the base searches the subtree recursively), then
        /// removes the element from the underlying folder's own children.
        /// </summary>
        public override void RemoveChild(LightProjectElement element)
        {
            base.RemoveChild(element);

            // Runs whether or not the base found a match, and needs an attached LightFolder.
            Folder.Children.Remove(element);
        }

        /// <summary>
        /// Adds a disk check and a reserved-name check on top of the base rules, which run first.
        /// </summary>
        protected override void ValidateDisplayName(string newName)
        {
            base.ValidateDisplayName(newName);

            // The candidate is a sibling of the current path. For example, Path C:\Proj\Tests with
            // the name Smoke checks C:\Proj\Smoke.
            string newFullPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(this.Path), newName);

            // Any existing directory with that name blocks the rename, whether or not it belongs
            // to the project.
            if (Directory.Exists(newFullPath))
            {
                throw new Exception(
                    string.Format("'{0}' already exists!",
                    newFullPath));
            }


            // The name is lower-cased before lookup in the provider's hidden-folder list, so case
            // variants of a reserved name are rejected too.
            if (LightTestsProvider.HIDDEN_FOLDERS_LOWER.Contains(newName.ToLower()))
            {
                throw new Exception(
                    string.Format("'{0}' is reserved name in Test Studio.",
                    newName));
            }

        }
    }
}
