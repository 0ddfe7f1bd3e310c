/*
 * Builds the context-menu item lists for a project tree and exposes the one that matches what was
 * right-clicked. The view sets NodeType, and ChangeSource maps it to one of four prebuilt
 * collections, which Source then returns. The online flag comes from the host. It starts from
 * host.IsOnline, and each OnlineChanged event clears and refills all four lists, so the
 * source-control entries pick up the new Visibility. After every change, PropertyChanged is raised
 * for the changed property and for Source so a bound menu re-reads its items.
 */
using System.Windows;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    public class ContextMenuViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Creates the four collections once and keeps them for the object's lifetime. Later online
        /// changes refill these same instances instead of replacing them, so any reference handed
        /// out through Source stays valid.
        /// </summary>
        public ContextMenuViewModel(StandaloneHost host)
        {
            projectContextMenuSource = new ObservableCollection<MenuItemViewModel>();
            folderContextMenuSource = new ObservableCollection<MenuItemViewModel>();
            testContextMenuSource = new ObservableCollection<MenuItemViewModel>();
            itemsContextMenuSource = new ObservableCollection<MenuItemViewModel>();

            // Routes host online-state changes through the IsOnline setter, so they trigger the
            // rebuild and the change notifications.
            host.OnlineChanged +=
                (sender, e) =>
                    { IsOnline = e.Value; };

            // Sets the field rather than the property, so construction skips the clear-and-refill
            // and raises no events; the menus are filled once just below instead.
            isOnline = host.IsOnline;
            // Collapsed rather than Hidden, so offline source-control entries take no space in the
            // menu.
            Visibility visibility = isOnline ? Visibility.Visible : Visibility.Collapsed;

            PopulateProjectContextMenu(visibility);
            PopulateFolderContextMenu(visibility);
            PopulateTestContextMenu(visibility);
            PopulateItemsContextMenu(visibility);
        }

        /// <summary>
        /// Stays null until NodeType has been set to a value that ChangeSource recognises.
        /// </summary>
        public IEnumerable<MenuItemViewModel> Source
        {
            get { return currentSource; }
        }

        public bool IsOnline
        {
            get { return isOnline; }
            set
            {
                // Repeating the current value does nothing, so no rebuild happens and no events
                // are raised.
                if (isOnline != value)
                {
                    isOnline = value;
                    // The lists are refilled first so that, by the time listeners hear about
                    // Source, they read the rebuilt items.
                    UpdateOnlineOptions();
                    ChangeSource();
                    OnPropertyChanged(new PropertyChangedEventArgs("IsOnline"));
                    OnPropertyChanged(new PropertyChangedEventArgs("Source"));
                }
            }
        }

        public object NodeType
        {
            get { return nodeType; }
            set
            {
                // nodeType is an object, so this compares references. A freshly boxed int
                // therefore always counts as a change, even when its value is equal.
                if (nodeType != value)
                {
                    nodeType = value;
                    ChangeSource();
                    OnPropertyChanged(new PropertyChangedEventArgs("NodeType"));
                    OnPropertyChanged(new PropertyChangedEventArgs("Source"));
                }
            }
        }

        private void ChangeSource()
        {
            // Any int, for example 3, selects the items menu whatever its value. This check runs
            // before the tree-item checks.
            if (NodeType is int)
            {
                currentSource = itemsContextMenuSource;
                return;
            }

            // For a tree item, the bound data object decides the menu: a TestNode gets the test
            // menu, a ProjectNode gets the project menu and a FolderNode gets the folder menu.
            RadTreeViewItem itemView = NodeType as RadTreeViewItem;
            if (itemView != null)
            {
                var dataObject = itemView.Item;

                if (dataObject is TestNode)
                {
                    currentSource = testContextMenuSource;
                    return;
                }
                else if (dataObject is ProjectNode)
                {
                    currentSource = projectContextMenuSource;
                    return;
                }
                else if (dataObject is FolderNode)
                {
                    // If nothing matches (null, another type, or a tree item holding some other
                    // data), currentSource keeps its previous value.
                    currentSource = folderContextMenuSource;
                }
            }
        }

        /// <summary>
        /// Visibility is copied into each item when it is created, so a change in online state can
        /// only reach the menus by rebuilding them. Each list is cleared before it is refilled so
        /// items are not duplicated.
        /// </summary>
        private void UpdateOnlineOptions()
        {
            projectContextMenuSource.Clear();
            folderContextMenuSource.Clear();
            testContextMenuSource.Clear();
            itemsContextMenuSource.Clear();

            Visibility visibility = isOnline ? Visibility.Visible : Visibility.Collapsed;

            PopulateProjectContextMenu(visibility);
            PopulateFolderContextMenu(visibility);
            PopulateTestContextMenu(visibility);
            PopulateItemsContextMenu(visibility);
        }

        /// <summary>
        /// Only the last separator and the Get Latest, Check In and Revert entries take the passed
        /// Visibility. "Source Control..." and all other entries keep the default
        /// Visibility.Visible, so they show both online and offline.
        /// </summary>
        private void PopulateProjectContextMenu(Visibility visibility)
        {
            projectContextMenuSource.Add(new MenuItemViewModel { Header = "Add New Test", Command = ProjectExplorerCommands.AddTest });
            projectContextMenuSource.Add(new MenuItemViewModel { Header = "Add Existing Test...", Command = ProjectExplorerCommands.AddExistingTest });
            projectContextMenuSource.Add(new MenuItemViewModel { Header = "Create Folder", Command = ProjectExplorerCommands.CreateFolder });
            projectContextMenuSource.Add(new MenuItemViewModel { IsSeparator = true });
            projectContextMenuSource.Add(new MenuItemViewModel { Header = "Close", Command = ProjectExplorerCommands.CloseProject });
            projectContextMenuSource.Add(new MenuItemViewModel { Header = "Rename", Command = ProjectExplorerCommands.RenameProject });
            projectContextMenuSource.Add(new MenuItemViewModel { Header = "Paste", Command = ProjectExplorerCommands.PasteIntoProject });
            projectContextMenuSource.Add(new MenuItemViewModel { Header = "Open Project Folder in Windows Explorer", Command = ProjectExplorerCommands.OpenFolderInWindowsExplorer });
            projectContextMenuSource.Add(new MenuItemViewModel { IsSeparator = true, Visibility = visibility });
            projectContextMenuSource.Add(new MenuItemViewModel { Header = "Source Control...", Command = ProjectExplorerCommands.BindProjectToSourceControl });
            projectContextMenuSource.Add(new MenuItemViewModel { Header = "Get Latest", Command = ProjectExplorerCommands.SourceControlGetLatestVersion, Visibility = visibility });
            projectContextMenuSource.Add(new MenuItemViewModel { Header = "Check In to Source Control", Command = ProjectExplorerCommands.SourceControlCheckin, Visibility = visibility });
            projectContextMenuSource.Add(new MenuItemViewModel { Header = "Revert", Command = ProjectExplorerCommands.SourceControlRevert, Visibility = visibility });
        }

        /// <summary>
        /// Follows the same pattern as the project menu, with folder-specific delete, rename and
        /// clipboard commands. Only the trailing separator and the three source-control entries
        /// follow the online state.
        /// </summary>
        private void PopulateFolderContextMenu(Visibility visibility)
        {
            folderContextMenuSource.Add(new MenuItemViewModel { Header = "Add New Test", Command = ProjectExplorerCommands.AddTest });
            folderContextMenuSource.Add(new MenuItemViewModel { Header = "Add Existing Test...", Command = ProjectExplorerCommands.AddExistingTest });
            folderContextMenuSource.Add(new MenuItemViewModel { Header = "Create Folder", Command = ProjectExplorerCommands.CreateFolder });
            folderContextMenuSource.Add(new MenuItemViewModel { IsSeparator = true });
            folderContextMenuSource.Add(new MenuItemViewModel { Header = "Delete", Command = ProjectExplorerCommands.DeleteFolder });
            folderContextMenuSource.Add(new MenuItemViewModel { Header = "Rename", Command = ProjectExplorerCommands.RenameFolder });
            folderContextMenuSource.Add(new MenuItemViewModel { Header = "Cut", Command = ProjectExplorerCommands.CutFolderToClipboard });
            folderContextMenuSource.Add(new MenuItemViewModel { Header = "Copy", Command = ProjectExplorerCommands.CopyFolderToClipboard });
            folderContextMenuSource.Add(new MenuItemViewModel { Header = "Paste", Command = ProjectExplorerCommands.PasteIntoFolder });
            folderContextMenuSource.Add(new MenuItemViewModel { Header = "Open Folder in Windows Explorer", Command = ProjectExplorerCommands.OpenFolderInWindowsExplorer });
            folderContextMenuSource.Add(new MenuItemViewModel { Header = "Exclude from Project", Command = ProjectExplorerCommands.ExcludeFromProject });
            folderContextMenuSource.Add(new MenuItemViewModel { IsSeparator = true, Visibility = visibility });
            folderContextMenuSource.Add(new MenuItemViewModel { Header = "Get Latest", Command = ProjectExplorerCommands.SourceControlGetLatestVersion, Visibility = visibility });
            folderContextMenuSource.Add(new MenuItemViewModel { Header = "Check In to Source Control", Command = ProjectExplorerCommands.SourceControlCheckin, Visibility = visibility });
            folderContextMenuSource.Add(new MenuItemViewModel { Header = "Revert", Command = ProjectExplorerCommands.SourceControlRevert, Visibility = visibility });
        }

        /// <summary>
        /// The test menu's last separator and its three source-control entries follow the online
        /// state; every other entry is always visible.
        /// </summary>
        private void PopulateTestContextMenu(Visibility visibility)
        {
            testContextMenuSource.Add(new MenuItemViewModel { Header = "Run", Command = ProjectExplorerCommands.RunTest });
            testContextMenuSource.Add(new MenuItemViewModel { Header = "Open", Command = ProjectExplorerCommands.OpenTest });
            testContextMenuSource.Add(new MenuItemViewModel { Header = "Data Bind...", Command = ProjectExplorerCommands.DataBindTest });
            testContextMenuSource.Add(new MenuItemViewModel { Header = "Remove Data Binding", Command = ProjectExplorerCommands.UnbindTest });
            testContextMenuSource.Add(new MenuItemViewModel { IsSeparator = true });
            testContextMenuSource.Add(new MenuItemViewModel { Header = "Show in Windows Explorer", Command = ProjectExplorerCommands.ShowFileInWindowsExplorer });
            testContextMenuSource.Add(new MenuItemViewModel { Header = "Cut", Command = ProjectExplorerCommands.CutTestToClipboard });
            testContextMenuSource.Add(new MenuItemViewModel { Header = "Copy", Command = ProjectExplorerCommands.CopyTestToClipboard });
            testContextMenuSource.Add(new MenuItemViewModel { Header = "Paste", Command = ProjectExplorerCommands.PasteIntoTest });
            testContextMenuSource.Add(new MenuItemViewModel { Header = "Delete", Command = ProjectExplorerCommands.DeleteTest });
            testContextMenuSource.Add(new MenuItemViewModel { Header = "Rename", Command = ProjectExplorerCommands.RenameTest });
            testContextMenuSource.Add(new MenuItemViewModel { Header = "Exclude from Project", Command = ProjectExplorerCommands.ExcludeFromProject });
            testContextMenuSource.Add(new MenuItemViewModel { IsSeparator = true, Visibility = visibility });
            testContextMenuSource.Add(new MenuItemViewModel { Header = "Get Latest", Command = ProjectExplorerCommands.SourceControlGetLatestVersion, Visibility = visibility });
            testContextMenuSource.Add(new MenuItemViewModel { Header = "Check In to Source Control", Command = ProjectExplorerCommands.SourceControlCheckin, Visibility = visibility });
            testContextMenuSource.Add(new MenuItemViewModel { Header = "Revert", Command = ProjectExplorerCommands.SourceControlRevert, Visibility = visibility });
        }

        /// <summary>
        /// Used when NodeType is an int. It reuses the test clipboard commands, and only its
        /// source-control block follows the online state.
        /// </summary>
        private void PopulateItemsContextMenu(Visibility visibility)
        {
            itemsContextMenuSource.Add(new MenuItemViewModel { Header = "Cut", Command = ProjectExplorerCommands.CutTestToClipboard });
            itemsContextMenuSource.Add(new MenuItemViewModel { Header = "Copy", Command = ProjectExplorerCommands.CopyTestToClipboard });
            itemsContextMenuSource.Add(new MenuItemViewModel { Header = "Paste", Command = ProjectExplorerCommands.PasteIntoTest });
            itemsContextMenuSource.Add(new MenuItemViewModel { Header = "Delete", Command = ProjectExplorerCommands.DeleteItems });
            itemsContextMenuSource.Add(new MenuItemViewModel { Header = "Exclude from Project", Command = ProjectExplorerCommands.ExcludeFromProject });
            itemsContextMenuSource.Add(new MenuItemViewModel { IsSeparator = true, Visibility = visibility });
            itemsContextMenuSource.Add(new MenuItemViewModel { Header = "Get Latest", Command = ProjectExplorerCommands.SourceControlGetLatestVersion, Visibility = visibility });
            itemsContextMenuSource.Add(new MenuItemViewModel { Header = "Check In to Source Control", Command = ProjectExplorerCommands.SourceControlCheckin, Visibility = visibility });
            itemsContextMenuSource.Add(new MenuItemViewModel { Header = "Revert", Command = ProjectExplorerCommands.SourceControlRevert, Visibility = visibility });
        }

        private ObservableCollection<MenuItemViewModel> projectContextMenuSource;
        private ObservableCollection<MenuItemViewModel> folderContextMenuSource;
        private ObservableCollection<MenuItemViewModel> testContextMenuSource;
        private ObservableCollection<MenuItemViewModel> itemsContextMenuSource;
        /// <summary>
        /// Points at one of the four lists above; it is never a list of its own.
        /// </summary>
        private ObservableCollection<MenuItemViewModel> currentSource;

        private object nodeType;

        /// <summary>
        /// Overwritten in the constructor from host.IsOnline, so this initial false is never seen
        /// by callers.
        /// </summary>
        private bool isOnline = false;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, e);
        }
    }
}
