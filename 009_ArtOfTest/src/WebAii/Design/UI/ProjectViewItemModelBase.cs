/*
 * Base view model for every node in the project tree. It holds the node kind, the parent link and
 * an observable child list, and exposes state the tree binds to. It raises change notifications
 * for visibility, enablement, dirtiness, expansion, parent and source-control status. Enablement
 * cascades down to children, and RemoveChild searches the subtree for the node wrapping a given
 * project element. Source-control flags are reduced to one visual status, and CompareTo orders
 * nodes first by kind, then by case-insensitive name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;

using Telerik.TestStudio.BaseUI.Base;
using Telerik.TestStudio.BaseUI.Common;
using ArtOfTest.Common.SourceControl;
using ArtOfTest.WebAii.Design.UI;

namespace ArtOfTest.WebAii.Design.UI
{
    [DebuggerDisplay("{ItemKind} {DisplayName}")]
    public abstract class ProjectViewItemModelBase : SkuDependantViewModel, IComparable
    {
        /// <summary>
        /// Fixed at construction. It drives ItemKindValue, the matching in RemoveChild, name-clash
        /// checks and the ordering in CompareTo.
        /// </summary>
        private readonly ProjectViewItemKind itemKind;
        private ProjectViewItemModelBase parent;
        /// <summary>
        /// Readonly instance: callers change its contents but can never replace the list, so
        /// bindings to Children stay attached to the same object.
        /// </summary>
        private readonly ObservableList<ProjectViewItemModelBase> children = new ObservableList<ProjectViewItemModelBase>();
        private bool isExpanded;
        private bool isDirty = false;

		public override string SkuDisabledFeatureText
		{
			get
			{
				// Enabled nodes show a usage hint; disabled ones fall back to the base text.
				if ( this.IsEnabled )
				{
					return "Double-click to Open/Expand";
				}
				else
				{
					return base.SkuDisabledFeatureText;
				}
			}
		}

        public virtual string Owner { get; set; }

        public virtual int Priority { get; set; }

        public virtual string Description { get; set; }

        public virtual bool IsCodeChanged
        {
            get { return false; }
            set { /* do nothing */ }
        }

        public bool IsOnline
        {
            get
            {
                // Reads the host's online flag, not this node's status; the SourceControlStatus
                // setter still raises a notification for it so bindings re-read it.
                return (Orchestrator.Current.UIProject as StandaloneHost).IsOnline;
            }
        }

        public bool CanReconnect
        {
            get
            {
                // True only when the host exists, has a selected project, and that project's root
                // node has a repository; any missing link yields false.
                StandaloneHost host = Orchestrator.Current.UIProject as StandaloneHost;
                return (host != null
                        && host.SelectedProject != null
                        && host.SelectedProject.RootNode.Repository != null);
            }
        }

        public virtual bool IsDataDriven
        {
            get
            {
                return false;
            }
        }

        public ProjectViewItemContextMenuModel ContextMenu
        {
            get
            {
                // Builds a fresh menu on every read, so its contents reflect current SKU and
                // source-control state at the moment it is read.
                return BuildContextMenu();
            }
        }

        /// <summary>
        /// Nodes start as Offline until a subclass or caller assigns a status.
        /// </summary>
        SourceControlStatus sourceControlStatus = SourceControlStatus.Offline;
        public SourceControlStatus SourceControlStatus
        {
            get
            {
                return sourceControlStatus;
            }
            set
            {
                // Also raises notifications for IsOnline and VisualSourceControlStatus, so
                // bindings to those values re-read them when the status changes.
                if (sourceControlStatus != value)
                {
                    sourceControlStatus = value;
                    OnPropertyChanged(() => IsOnline);
                    OnPropertyChanged(() => SourceControlStatus);
                    OnPropertyChanged(() => VisualSourceControlStatus);
                }
            }
        }

        /// <summary>
        /// Base nodes are never in development and ignore writes; folders override the setter to
        /// push the value to their children.
        /// </summary>
        public virtual bool InDevelopment 
        { 
            get
            {
                return false;
            }
            set
            {
                // do nothing
            }
        }

        public virtual string TestTypeStr
        {
            get
            {
                return "NotSet";

            }
        }

        public virtual string TestAsStepStr
        {
            get
            {
                return string.Empty;
            }
        }

        public virtual string InDevelopmentStr
        {
            get
            {
                return string.Empty;
            }
        }

        bool isVisible = true;
        public virtual bool IsVisible
        {
            get
            {
                return isVisible;
            }
            set
            {
                if(isVisible != value)
                {
                    isVisible = value;
                    OnPropertyChanged(() => IsVisible);
                }
            }
        }

        bool isEnabled = true;
        public virtual bool IsEnabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                // The new value is pushed to each direct child, whose own setter recurses. A child
                // that already holds the value stops the cascade there, so its descendants are not
                // visited.
                if (isEnabled != value)
                {
                    isEnabled = value;
                    UpdateChildrenEnableStep();
                    OnPropertyChanged(() => IsEnabled);
                }
            }
        }

        private void UpdateChildrenEnableStep()
        {
            foreach (ProjectViewItemModelBase child in this.Children)
            {
                child.IsEnabled = this.IsEnabled;
            }
        }

        public ProjectDataManager DataManager
        {
            get
            {
                // Resolved through the factory's static project view model on every access, so
                // nodes keep no reference of their own.
                return ProjectViewModelsFactory.ProjectViewModel.DataManager;
            }
        }

        public virtual bool IsDirty
        {
            get { return isDirty; }
            set
            {
                if (isDirty != value)
                {
                    isDirty = value;
                    OnPropertyChanged(() => IsDirty);
                }
            }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            // Unlike the other setters, this one raises a notification even when the value is
            // unchanged.
            set
            {
                isExpanded = value;
                OnPropertyChanged(() => IsExpanded);
            }
        }

        public ProjectViewItemKind ItemKind
        {
            get
            {
                return itemKind;
            }
        }

        /// <summary>
        /// Used for binding to the Default value style in the resource dictionary.
        /// It is basically casting the enum value to an integer which
        /// the defalt style can work with as opposed to the typed value
        /// that the converter in the default style cannot handle.
        /// </summary>
        public int ItemKindValue
        {
            get
            {
                // Tests and code-behind files share value 2, and any other kind falls through to
                // 0, the same as Project.
                switch (itemKind)
                {
                    case ProjectViewItemKind.Project:
                        return 0;

                    case ProjectViewItemKind.Folder:
                        return 1;
                    
                    case ProjectViewItemKind.LightTest:
                    case ProjectViewItemKind.CodeBehind:
                        return 2;
                    
                    default:
                        return 0;
                }
                    
            }
        }

        public ObservableList<ProjectViewItemModelBase> Children
        {
            get { return children; }
        }

        public virtual ProjectViewItemModelBase Parent
        {
            get { return parent; }
            // Only the link is stored; setting it neither adds this node to the new parent's
            // Children nor removes it from the old one.
            set
            {
                if (parent != value)
                {
                    parent = value;
                    OnPropertyChanged(() => Parent);
                }
            }
        }

        /// <summary>
        /// A plain auto-property here; folders override it to validate the name and rename through
        /// the data manager.
        /// </summary>
        public virtual string DisplayName { get; set; }

        public VisualSourceControlStatus VisualSourceControlStatus
        {
            // Checks run in priority order and the first match wins. For example, LocallyModified
            // plus RemotelyModified gives CheckedOutAndRemotelyModified rather than CheckedOut,
            // and CheckedOutForAdd outranks every modification flag. Any value matching none of
            // the checks ends as Offline.
            get
            {
                if (this.SourceControlStatus == SourceControlStatus.None || 
                    this.SourceControlStatus == SourceControlStatus.Uncontrolled)
                {
                    return ArtOfTest.WebAii.Design.UI.VisualSourceControlStatus.Uncontrolled;
                }
                else if (this.SourceControlStatus == SourceControlStatus.Offline)
                {
                    return VisualSourceControlStatus.Offline;
                }
                else if (this.SourceControlStatus == SourceControlStatus.Unmodified)
                {
                    return VisualSourceControlStatus.Unmodified;
                }
                else if((this.SourceControlStatus & SourceControlStatus.CheckedOutForAdd) == SourceControlStatus.CheckedOutForAdd)
                {
                    return VisualSourceControlStatus.LocallyAdded;
                }
                else if ((this.SourceControlStatus & (SourceControlStatus.LocallyModified | SourceControlStatus.RemotelyModified)) ==
                    (SourceControlStatus.LocallyModified | SourceControlStatus.RemotelyModified))
                {
                    return VisualSourceControlStatus.CheckedOutAndRemotelyModified;
                }
                else if ((this.SourceControlStatus & (SourceControlStatus.LocallyModified | SourceControlStatus.RemotelyDeleted)) ==
                    (SourceControlStatus.LocallyModified | SourceControlStatus.RemotelyDeleted))
                {
                    return VisualSourceControlStatus.CheckedOutAndRemotelyDeleted;
                }
                else if((this.SourceControlStatus & SourceControlStatus.LocallyModified) == SourceControlStatus.LocallyModified)
                {
                    return VisualSourceControlStatus.CheckedOut;
                }
                else if ((this.SourceControlStatus & SourceControlStatus.RemotelyDeleted) == SourceControlStatus.RemotelyDeleted)
                {
                    return VisualSourceControlStatus.RemotelyDeleted;
                }
                else if((this.SourceControlStatus & SourceControlStatus.RemotelyModified) == SourceControlStatus.RemotelyModified)
                {
                    return VisualSourceControlStatus.RemotelyModified;
                }
                return VisualSourceControlStatus.Offline;
            }
        }


        public ProjectViewItemModelBase(ProjectViewItemKind kind)
        {
            itemKind = kind;
        }

        /// <summary>
        /// Hook with no base behavior; folders call it on test children after the folder's path
        /// changes.
        /// </summary>
        public virtual void ParentChanged()
        {
        }

        /// <summary>
        /// Depth-first search for the node wrapping element. Folder and project nodes match by
        /// Folder, tests by Test, and code files by LightCodeFile. A direct match is removed from
        /// this node's Children and ends the search at this level; a match found deeper does not
        /// stop the loop here.
        /// </summary>
        public virtual void RemoveChild(LightProjectElement element)
        {
            foreach (ProjectViewItemModelBase item in this.Children)
            {
                if (item.ItemKind == ProjectViewItemKind.Folder || item.ItemKind == ProjectViewItemKind.Project)
                {
                    if ((item as ProjectViewFolderItemModel).Folder == element)
                    {
                        this.Children.Remove(item);
                        return;
                    }
                }
                else if (item.ItemKind == ProjectViewItemKind.LightTest)
                {
                    if ((item as ProjectViewLightTestItemModel).Test == element)
                    {
                        this.Children.Remove(item);
                        return;
                    }
                }
                else if (item.ItemKind == ProjectViewItemKind.CodeBehind)
                {
                    if ((item as ProjectViewLightCodeFileItemModel).LightCodeFile == element)
                    {
                        this.Children.Remove(item);
                        return;
                    }
                }
                
                // Reached by every non-matching child of any kind, so the search descends into all
                // subtrees.
                item.RemoveChild(element);
            }
        }

        protected virtual ProjectViewItemContextMenuModel BuildContextMenu()
        {
            return new ProjectViewItemContextMenuModel();
        }

        /// <summary>
        /// By default delegates to the factory's shared builder and returns whether it produced a
        /// submenu.
        /// </summary>
        protected virtual bool BuildSourceControlSubMenu(ref ProjectViewItemContextMenuModel sourceControlMenu)
        {
            return ProjectViewModelsFactory.BuildCommonSourceControlSubMenu(ref sourceControlMenu);
        }

        /// <summary>
        /// Throws on the first failing rule, in this order: the reserved '.' or '*', an invalid
        /// file name per FileHelper, then a sibling of the same kind already using the name. A node
        /// with no parent skips the sibling check.
        /// </summary>
        protected virtual void ValidateDisplayName(string newName)
        {
            if (newName == "*" ||
                newName == ".")
            {
                throw new Exception("Name cannot be '.' or '*'!");
            }

            string error = string.Empty;
            if (!FileHelper.IsValidFileName(newName, out error))
            {
                throw new Exception(error);
            }

            if (this.Parent == null)
            {
                return;
            }

            // Exact, case-sensitive comparison that includes this node itself. For example,
            // renaming Login to Login is rejected, but renaming it to login passes here.
            if (this.Parent.Children.Any(c => c.ItemKind == this.ItemKind && c.DisplayName == newName))
            {
                throw new Exception("Item with the same name already exists!");
            }
        }

        /// <summary>
        /// Nodes of the same kind sort by display name, ignoring case. Across kinds, a Folder or
        /// LightTest returns 1 against a Project, and a LightTest returns 1 against a Folder. Every
        /// other pairing, including any involving CodeBehind, returns -1.
        /// </summary>
        public int CompareTo(object obj)
        {
            ProjectViewItemModelBase other = obj as ProjectViewItemModelBase;

            {
                if (other.ItemKind == this.ItemKind)
                {
                    return string.Compare(this.DisplayName, other.DisplayName, ignoreCase: true);
                }
                else
                {
                    if (other.ItemKind == ProjectViewItemKind.Project
                        && this.ItemKind == ProjectViewItemKind.Folder)
                    {
                        return 1;
                    }
                    else if (other.ItemKind == ProjectViewItemKind.Project
                        && this.ItemKind == ProjectViewItemKind.LightTest)
                    {
                        return 1;
                    }
                    else if (other.ItemKind == ProjectViewItemKind.Folder
                        && this.ItemKind == ProjectViewItemKind.LightTest)
                    {
                        return 1;
                    }
                    else
                    {
                        return -1;
                    }
                }
            }
        }
    }
}
