/*
 * Keeps the state behind a project explorer view: a flat list of project item view models, the
 * loaded data source items, the current selection, and the context menu and test details that
 * follow from that selection. Initialize only stores the host and hooks its BeforeLightProjectLoad
 * event. Each time that event fires, the handler resolves a ProjectDataManager, subscribes to its
 * element, data-source and deletion events, and builds a ProjectViewModelsFactory whose created
 * items are appended to ProjectItems. Selection changes post an asynchronous refresh of the
 * context menu and test details, unless IsMoving is set. CleanUp unsubscribes those handlers and
 * resets the state, and it relies on Initialize having set the host first.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.SourceControl;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using ArtOfTest.WebAii.Design.UI.Filtering.Tests;
using ArtOfTest.WebAii.ObjectModel;
using Autofac;
using Telerik.TestStudio.BaseUI.Common;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace ArtOfTest.WebAii.Design.UI
{
    // ClassDiagram: [ProjectViewModelsFactory]constructs->[ProjectViewModel]
    // ClassDiagram: [ProjectViewModel]<-constructs-[ProjectViewModelsFactory]
    // ClassDiagram: [ProjectViewModel]creates->[ProjectViewItemModelBase]
    public class ProjectViewModel : ViewModelBase
    {
        /// <summary>
        /// One DataItemModel per loaded data source element. Items are added by
        /// DataManagerDataSourceItemLoaded and removed by DataManagerProjectElementDeleted.
        /// </summary>
        private readonly ObservableList<DataItemModel> dataItems;
        
        /// <summary>
        /// Readonly, so the CollectionChanged handler attached in the constructor stays attached
        /// for the lifetime of the object. CleanUp clears this list but never replaces it.
        /// </summary>
        private readonly ObservableList<ProjectViewItemModelBase> selectedItems;

        /// <summary>
        /// Not readonly because CleanUp sets it to null. The ProjectItems getter then recreates an
        /// empty list on the next read.
        /// </summary>
        private ObservableList<ProjectViewItemModelBase> projectItems;

        /// <summary>
        /// Null until Initialize runs. ActiveSourceControlType checks for null, but CleanUp and the
        /// load handler use it directly.
        /// </summary>
        private StandaloneHost host;

        private ProgressReporterViewModel progressReporter;

        private ProjectViewModelsFactory factory;

        private TestsFilterModel filterModel;

        private bool isOnline;

        private ProjectViewItemModelBase lastSelectedItem;

        private bool isProjectLoading;

        private TestDetailsViewModel testDetails;

        /// <summary>
        /// While true, selection changes do not trigger a refresh. This lets a move operation
        /// rearrange SelectedItems without one refresh per change.
        /// </summary>
        private bool isMoving;

        private bool isProjectPropertiesVisible;

        public ProjectViewModel()
        {
            this.projectItems = new ObservableList<ProjectViewItemModelBase>();
            this.dataItems = new ObservableList<DataItemModel>();
            this.selectedItems = new ObservableList<ProjectViewItemModelBase>();
            // Each add, remove or clear on SelectedItems queues a refresh through UpdateSelection,
            // unless a move is in progress.
            this.selectedItems.CollectionChanged += (s, a) =>
            {
                if (this.IsMoving == false)
                {
                    this.UpdateSelection();
                }
            };
        }
        #region public members
        public ProjectViewModelsFactory Factory { get { return this.factory; } }

        /// <summary>
        /// Raises no PropertyChanged. Setting it to false always queues one refresh, even if it was
        /// already false, so the final selection after a move is picked up.
        /// </summary>
        public bool IsMoving
        {
            get
            {
                return this.isMoving;
            }
            set
            {
                this.isMoving = value;
                if (value == false)
                {
                    this.UpdateSelection();
                }
            }
        }

        public TestDetailsViewModel TestDetails
        {
            // Created on first read and kept for the lifetime of the object. CleanUp does not
            // reset it.
            get { return this.testDetails ?? (this.testDetails = new TestDetailsViewModel()); }
        }

        public bool IsProjectPropertiesVisible
        {
            get { return this.isProjectPropertiesVisible; }
            set
            {
                if (this.isProjectPropertiesVisible == value)
                {
                    return;
                }
                this.isProjectPropertiesVisible = value;
                this.OnPropertyChanged(() => this.IsProjectPropertiesVisible);
            }
        }

        /// <summary>
        /// Unlike the neighbouring setters, this one has no equality check and raises
        /// PropertyChanged on every assignment.
        /// </summary>
        public bool IsProjectLoading
        {
            get
            {
                return this.isProjectLoading;
            }
            set
            {
                this.isProjectLoading = value;
                this.OnPropertyChanged(() => this.IsProjectLoading);
            }
        }

        public ProjectViewItemModelBase LastSelectedItem
        {
            get
            {
                return this.lastSelectedItem;
            }
            set
            {
                if (this.lastSelectedItem == value)
                {
                    return;
                }
                this.lastSelectedItem = value;
                this.OnPropertyChanged(() => this.LastSelectedItem);

                // Only a light test can change whether the browser drop-down is hidden, so only
                // then is that property re-announced. Assigning null raises only the
                // LastSelectedItem notification.
                if (value != null && value.ItemKind == ProjectViewItemKind.LightTest)
                {
                    this.OnPropertyChanged(() => this.HideBrowserSelectionDropDown);
                }
                
                if (value != null)
                {
                    this.OnPropertyChanged(() => this.ItemContextMenuModel);
                }
            }
        }

        /// <summary>
        /// Returns true when nothing is selected. For a light test it returns true unless the test
        /// type is Wpf. For example, a Wpf light test returns false, a non-Wpf light test returns
        /// true, and a folder returns false.
        /// </summary>
        public bool HideBrowserSelectionDropDown
        {
            get
            {
                if (this.LastSelectedItem == null)
                {
                    return true;
                }

                if (this.LastSelectedItem.ItemKind == ProjectViewItemKind.LightTest)
                {
                    return (this.LastSelectedItem as ProjectViewLightTestItemModel).TestType != ArtOfTest.Common.Design.Extensibility.TestType.Wpf;
                }

                return false;
            }
        }

        public bool IsOnline
        {
            get
            {
                return this.isOnline;
            }
            set
            {
                if (this.isOnline == value)
                {
                    return;
                }
                this.isOnline = value;
                this.OnPropertyChanged(() => this.IsOnline);
            }
        }

        public TestsFilterModel FilterModel
        {
            get { return this.filterModel ?? (this.filterModel = new TestsFilterModel()); }
        }

        /// <summary>
        /// With more than one selected item, a new multi-item menu is built on every read. With
        /// one, the last selected item's own menu is returned. The setter ignores the assigned
        /// value and only forces bindings to read the getter again.
        /// </summary>
        public ProjectViewItemContextMenuModel ItemContextMenuModel
        {
            get
            {
                if (this.LastSelectedItem == null)
                {
                    return null;
                }

                return this.SelectedItems.Count > 1 ? 
                    this.BuildMultipleItemContextMenu() : this.LastSelectedItem.ContextMenu;
            }

            set
            {
                this.OnPropertyChanged(() => this.ItemContextMenuModel);
            }
        }

        /// <summary>
        /// Reads the factory, which exists only between a BeforeLightProjectLoad event and the next
        /// CleanUp. Returns null if the root folder is not a ProjectViewProjectItemModel.
        /// </summary>
        public ProjectViewProjectItemModel ProjectFolderModel
        {
            get { return this.factory.RootFolder as ProjectViewProjectItemModel; }
        }

        public ProjectDataManager DataManager { get; private set; }

        public ObservableList<DataItemModel> DataItems { get { return this.dataItems; } }
        public ObservableList<ProjectViewItemModelBase> SelectedItems { get { return this.selectedItems; } }

        /// <summary>
        /// Created on demand, so the null check in CleanUp always passes. After CleanUp nulls the
        /// field, the next read creates a fresh reporter.
        /// </summary>
        public ProgressReporterViewModel ProgressReporter
        {
            get
            {
                if (this.progressReporter == null)
                {
                    this.progressReporter = new ProgressReporterViewModel();
                }
                return this.progressReporter;
            }
        }


        public ObservableList<ProjectViewItemModelBase> ProjectItems {
            get
            {
                if (this.projectItems == null)
                {
                    this.projectItems = new ObservableList<ProjectViewItemModelBase>();
                }

                return this.projectItems;
            }
        }

        public DataItemModel SelectedDataItem { get; set; }

        public bool IsElementsLoading { get; private set; }

        /// <summary>
        /// Returns None when no host has been set or the active settings have no source control
        /// repository. Otherwise it returns that repository's server type.
        /// </summary>
        public SourceControlType ActiveSourceControlType
        {
            get
            {
                if (this.host == null)
                {
                    return SourceControlType.None;
                }

                IRepositoryInfo active = this.host.Orchestrator.ActiveSettings.SourceControlRepository;

                return active == null ? SourceControlType.None : active.ServerType;
            }
        }
        
        internal StandaloneHost Host
        {
            get
            {
                return this.host;
            }
        }
        #endregion


        /// <summary>
        /// Stores the host and defers all other setup to each BeforeLightProjectLoad event. The
        /// handler re-subscribes to the host and data manager every time it fires, so CleanUp must
        /// run between loads to avoid duplicate handlers.
        /// </summary>
        public void Initialize(StandaloneHost host)
        {
            this.host = host;

            this.host.BeforeLightProjectLoad += () =>
            {
                // 3) Set busy flag
                this.IsProjectLoading = true;

                // Removed again in CleanUp, which must run before the next load so the handler is
                // not attached twice.
                this.host.OnlineChanged += this.HostOnlineChanged;

                // 4) Setup data manager and subscribe
                this.DataManager = this.host.ScopedContainer.Resolve<ProjectDataManager>();
                // These four subscriptions are mirrored by the four removals in CleanUp. Keep the
                // two lists in step when adding handlers.
                this.DataManager.Elements.BeforeElementsLoad += this.DataManagerBeforeElementsLoad;
                this.DataManager.Elements.ElementsLoaded += this.DataManagerElementsLoaded;
                this.DataManager.Data.DataSourceItemLoaded += this.DataManagerDataSourceItemLoaded;
                
                //// Files and folders synchronize
                this.DataManager.LightProject.ProjectElementManuallyDeleted += this.DataManagerProjectElementDeleted;

                // 5) Setup view model factory
                this.factory = new ProjectViewModelsFactory(this.DataManager, this);
                // Routes every item view model the factory creates into ProjectItems and, for the
                // project root, into expansion and guidance.
                this.factory.ItemViewModelCreated += this.FactoryItemViewModelCreated;
                
                // 6) setup progress reporter
                this.ProgressReporter.Initialize(
                    this.host.AppContainer.ResolveNamed<IDataProgressReportingService>("LightTestsProviderReporterKey")
                    );
            };
        }

        /// <summary>
        /// Unhooks the host and then clears the selection and item lists while the factory and data
        /// manager still exist. After that it detaches from both, drops the references and reports
        /// loading as finished. The null checks let it run even if no project load ever happened.
        /// </summary>
        public void CleanUp()
        {
            // Host
            this.host.OnlineChanged -= this.HostOnlineChanged;
            this.lastSelectedItem = null;

            // progress reporter
            if (this.ProgressReporter != null)
            {
                // Clears a busy indicator left on by an interrupted load and resets its text, so
                // the next load starts in a clean state.
                if (this.ProgressReporter.IsBusy)
                {
                    this.ProgressReporter.BusyText = "Loading...";
                    this.ProgressReporter.IsBusy = false;
                }
                this.ProgressReporter.Cleanup();
            }

            // clear app items
            this.SelectedItems.Clear();
            this.ProjectItems.Clear();
            this.DataItems.Clear();

            if (this.factory != null)
            {
                // Clean factory
                this.factory.ItemViewModelCreated -= this.FactoryItemViewModelCreated;
                this.factory.CleanUp();
            }

            // clean data manager
            if (this.DataManager != null)
            {
                this.DataManager.Data.DataSourceItemLoaded -= this.DataManagerDataSourceItemLoaded;
                this.DataManager.LightProject.ProjectElementManuallyDeleted -= this.DataManagerProjectElementDeleted;
                this.DataManager.Elements.ElementsLoaded -= this.DataManagerElementsLoaded;
                this.DataManager.Elements.BeforeElementsLoad -= this.DataManagerBeforeElementsLoad;
            }

            // clean
            this.projectItems = null;
            // The notification makes bindings read the getter, which replaces the null field with
            // a new empty list.
            this.OnPropertyChanged(() => this.ProjectItems);
            this.progressReporter = null;
            this.factory = null;
            this.DataManager = null;
            // Assigned through the field, so no IsOnline notification is raised. IsProjectLoading
            // goes through its property and does notify.
            this.isOnline = false;
            this.IsProjectLoading = false;
        }

        /// <summary>
        /// Posts the work to the UI dispatcher asynchronously, so it runs after the current
        /// collection change finishes. Several quick changes each queue their own refresh.
        /// </summary>
        private void UpdateSelection()
        {
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                this.OnPropertyChanged(() => this.ItemContextMenuModel);
                this.UpdateTestDetails(this.SelectedItems);
            });
        }

        /// <summary>
        /// Restores the run command's normal description once elements are loaded.
        /// </summary>
        private void DataManagerElementsLoaded()
        {
            this.IsElementsLoading = true;

            RibbonCommands.RunSelectedTests.Description = "Execute the selected test";
        }

        /// <summary>
        /// Shows a building message on the run command while elements are being loaded.
        /// </summary>
        private void DataManagerBeforeElementsLoad()
        {
            this.IsElementsLoading = false;

            RibbonCommands.RunSelectedTests.Description = "Building elements..";
        }

        /// <summary>
        /// A deleted data source is removed from DataItems, and is ignored if no model wraps it.
        /// Any other element kind is removed from the project folder tree.
        /// </summary>
        private void DataManagerProjectElementDeleted(LightProjectElement element)
        {
            // Figure out where the element was deleted from, from the data items or the project items
            if (element is LightDataSourceElement)
            {
                DataItemModel dataItemModel = this.DataItems.FirstOrDefault(dm => dm.DataItem == element);
                if (dataItemModel != null)
                {
                    this.DataItems.Remove(dataItemModel);
                }
            }
            else
            {
                this.ProjectFolderModel.RemoveChild(element);
            }
        }

        private void HostOnlineChanged(object sender, GenericEventArgs<bool> e)
        {
            this.IsOnline = e.Value;
            this.OnPropertyChanged(() => this.ItemContextMenuModel);
        }

        /// <summary>
        /// Every created view model is appended to the flat ProjectItems list in creation order.
        /// Only the project root is expanded.
        /// </summary>
        private void FactoryItemViewModelCreated(ProjectViewItemModelBase item)
        {
            this.ProjectItems.Add(item);

            //// If we created the project item, let's expand it.
            if (item.ItemKind == ProjectViewItemKind.Project)
            {
                item.IsExpanded = true;

                //// Partially step over in guidance.
                if (GuidanceHelper.Current.HasActiveFlow)
                {
                    // Advances the guidance step only during the project wizard or onboarding
                    // flows, not during other active flows.
                    if (GuidanceHelper.Current.IsActiveFlow(GuidanceFlows.ProjectWizard) ||
                        GuidanceHelper.Current.IsActiveFlow(GuidanceFlows.Onboarding))
                    {
                        GuidanceHelper.Current.NextStep();
                    }
                }
            }
        }

        private void DataManagerDataSourceItemLoaded(LightDataSourceElement dsi)
        {
            var dataItemModel = new DataItemModel(dsi);
            this.DataItems.Add(dataItemModel);
        }

        /// <summary>
        /// Returns true as soon as any selected item is a folder. An empty selection returns false.
        /// </summary>
        private bool ContiansFolder()
        {
            foreach (ProjectViewItemModelBase item in this.SelectedItems)
            {
                if (item is ProjectViewFolderItemModel)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a fresh menu for a multi-item selection. For example, two tests selected while
        /// offline give 11 entries: Open, separator, Cut, Copy, separator, Delete, separator,
        /// InDevelopment, RemoveInDevelopment, separator, Exclude. Open and its separator are left
        /// out when any folder is selected.
        /// </summary>
        private ProjectViewItemContextMenuModel BuildMultipleItemContextMenu()
        {
            var baseMenu = new ProjectViewItemContextMenuModel();

            if (!this.ContiansFolder())
            {
                ProjectViewItemContextMenuModel openModel = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.OpenFiles);
                baseMenu.SubItems.Add(openModel);
                baseMenu.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });
            }

            //// Cut
            var cutModel = new ProjectViewItemContextMenuModel(RibbonCommands.Cut);
            baseMenu.SubItems.Add(cutModel);

            //// Copy
            var copyModel = new ProjectViewItemContextMenuModel(RibbonCommands.Copy);
            baseMenu.SubItems.Add(copyModel);

            baseMenu.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });
            //// delete
            var deleteModel = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.DeleteItems);
            baseMenu.SubItems.Add(deleteModel);

            baseMenu.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });

            baseMenu.SubItems.Add(new ProjectViewItemContextMenuModel(ProjectExplorerCommands.InDevelopment));
            baseMenu.SubItems.Add(new ProjectViewItemContextMenuModel(ProjectExplorerCommands.RemoveInDevelopment));

            baseMenu.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });

            var excludeFromProjectItem = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.ExcludeFromProject);
            baseMenu.SubItems.Add(excludeFromProjectItem);

            // Offline mode?
            StandaloneHost host = this.DataManager.OwnerProject.ProjectHost as StandaloneHost;
            if (host.IsOnline)
            {
                ProjectViewItemContextMenuModel vsMenuItem = null;
                // The factory fills the ref argument. The submenu and a trailing separator are
                // added only when it reports success.
                if(ProjectViewModelsFactory.BuildCommonSourceControlSubMenu(ref vsMenuItem))
                {
                    baseMenu.SubItems.Add(vsMenuItem);
                    baseMenu.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });
                }
            }
            
            return baseMenu;
        }

        private void UpdateTestDetails(IList selectedItems)
        {
            if (selectedItems != null)
            {
                // Copies the selection into a new list, so the details are built from a snapshot
                // rather than the live collection.
                this.TestDetails.UpdateDetails(selectedItems.Cast<ProjectViewItemModelBase>().ToList());
            }
        } 

    }
}
