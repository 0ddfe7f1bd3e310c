/*
 * Hosts the project tree for a StandaloneHost. It shows the host's projects and raises project and
 * item selection events when the tree selection changes. HandleCommand turns explorer commands
 * into host calls: creating, opening and closing projects, adding tests and folders, clipboard
 * actions, source control and data binding. CanExecute decides which of those commands are
 * enabled. Drag and drop moves files on disk, with prevTarget and noDropItems carrying highlight
 * and drop-blocking state from DragStarted through OnDropInfo to PreviewDrop and PreviewDragEnded.
 * Only the internal constructor sets _host, which almost every handler here reads, so the control
 * must be built through it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TreeView;
using Telerik.Windows.Controls.Input;
using Telerik.Windows.Controls.DragDrop;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.SourceControl;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.TestLinks;
using ArtOfTest.WebAii.Design.UI.SourceControl;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.EventArguments;
using Telerik.Licensing;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for ProjectExplorer.xaml
    /// </summary>
    public partial class ProjectExplorer : UserControl, ICommandHandler
    {
        /// <summary>
        /// The project host behind every command. The internal constructor casts the IUIProject to
        /// StandaloneHost, so passing any other implementation throws InvalidCastException there.
        /// </summary>
        StandaloneHost _host;
        /// <summary>
        /// The container currently drawn with IsDragOver during a drag. OnDropInfo sets it, and
        /// PreviewDrop and PreviewDragEnded clear the highlight and reset it to null.
        /// </summary>
        RadTreeViewItem prevTarget;
        /// <summary>
        /// The container whose label edit started most recently, as recorded by
        /// ParentTreeView_EditStarted.
        /// </summary>
        RadTreeViewItem currentEditedItem;
        /// <summary>
        /// Parent containers that projectTreeView_DragStarted switched to IsDropAllowed = false for
        /// the current drag. PreviewDrop and the next DragStarted switch them back on and empty the
        /// list.
        /// </summary>
        List<RadTreeViewItem> noDropItems = new List<RadTreeViewItem>();

        /// <summary>
        /// Registers OnOpening once for the RadTreeView type as a whole, covering every tree view
        /// instance and not just this control. The final true argument makes it run even when
        /// another handler has already marked the context menu Opened event handled.
        /// </summary>
        static ProjectExplorer()
        {
            EventManager.RegisterClassHandler(typeof(RadTreeView), RadContextMenu.OpenedEvent, new RoutedEventHandler(OnOpening), true);
        }

        public ProjectExplorer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binds the tree to the host's Projects collection and hooks the preview mouse handler. It
        /// gives the context menu a ContextMenuViewModel over the same host, which
        /// RadContextMenu_Opened, RadContextMenu_Closed and the bind command read later. It also
        /// attaches the drag feedback handler. The chained parameterless constructor must run first
        /// so that InitializeComponent has created projectTreeView and contextMenu.
        /// </summary>
        internal ProjectExplorer(IUIProject iuiProject)
            : this()
        {
            this._host = (StandaloneHost)iuiProject;

            this.projectTreeView.ItemsSource = _host.Projects;
            // A preview handler runs before the tree's own click handling, so a click outside an
            // item being renamed commits the rename before the selection moves.
            this.projectTreeView.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(projectTreeView_MouseLeftButtonDown);


            this.contextMenu.DataContext = new ContextMenuViewModel(this._host);


            // DropInfoEvent is a routed event raised by RadDragAndDropManager, so it is attached
            // with AddHandler instead of a CLR event; OnDropInfo uses it to move the hover
            // highlight.
            projectTreeView.AddHandler(RadDragAndDropManager.DropInfoEvent, new EventHandler<DragDropEventArgs>(OnDropInfo));
        }

        /// <summary>
        /// Commits an in-place rename when the user clicks outside the item being edited. Nothing
        /// happens unless exactly one item is selected and that item has a realized container.
        /// </summary>
        void projectTreeView_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.projectTreeView.SelectedItems.Count != 1)
                return;

            var container = this.SelectedItem.TreeViewItem;
            if (container == null)
                return;

            if (container.IsInEditMode)
            {
                // Positions are relative to the container, so negative values or values beyond
                // ActualWidth or ActualHeight lie outside it. For a 200 by 20 container, a click
                // at (250, 10) has X > 200 and commits the edit. A click at (50, 10) is inside, so
                // the edit keeps running.
                if (e.GetPosition(container).X < 0 ||
                    e.GetPosition(container).Y < 0 ||
                    e.GetPosition(container).X > container.ActualWidth ||
                    e.GetPosition(container).Y > container.ActualHeight)
                {
                    container.CommitEdit();
                }
            }
        }

        /// <summary>
        /// Null when nothing is selected or when the tree's single selected object is not a
        /// FileBasedNode.
        /// </summary>
        internal FileBasedNode SelectedItem
        {
            get { return projectTreeView.SelectedItem as FileBasedNode; }
        }

        /// <summary>
        /// Builds a new list on each read, keeping only FileBasedNode objects in the tree's
        /// selection order. Because it is a separate list, callers such as DeleteSelectedItems can
        /// change the tree while they iterate it.
        /// </summary>
        internal List<FileBasedNode> SelectedItems
        {
            get
            {
                List<FileBasedNode> newlist = new List<FileBasedNode>();
                foreach (object o in this.projectTreeView.SelectedItems)
                {
                    if (o is FileBasedNode)
                    {
                        newlist.Add(o as FileBasedNode);
                    }
                }
                return newlist;
            }
        }

        internal event EventHandler<ProjectEventArgs> ProjectSelected;
        internal event EventHandler<SelectedItemsEventArgs> ItemSelected;

        /// <summary>
        /// Notifies local subscribers first and then the host, so both see the same project. The
        /// host call runs even when no local handler is attached.
        /// </summary>
        internal void FireProjectSelected(Project project)
        {
            // The delegate is copied to a local before the null check, so a subscriber removed
            // between the check and the call cannot cause a null invocation.
            EventHandler<ProjectEventArgs> handler = ProjectSelected;
            if (handler != null)
            {
                handler(this, new ProjectEventArgs(project));
            }

            _host.FireProjectSelected(new ProjectEventArgs(project));
        }

        /// <summary>
        /// Raised only for local subscribers. The flag counts the tree's raw SelectedItems, which
        /// may include objects that SelectedItems would filter out.
        /// </summary>
        internal void FireItemSelected(FileBasedNode item)
        {
            EventHandler<SelectedItemsEventArgs> handler = ItemSelected;
            if (handler != null)
            {
                SelectedItemsEventArgs args = new SelectedItemsEventArgs(item);
                args.morethenoneSelected = this.projectTreeView.SelectedItems.Count > 1;
                handler(this, args);
            }
        }

        /// <summary>
        /// Selection event data that adds whether the tree held more than one selected item when
        /// the event was raised.
        /// </summary>
        internal class SelectedItemsEventArgs : FileOMEventArgs
        {
            public SelectedItemsEventArgs(FileBasedNode node)
                : base(node)
            {
            }

           public bool morethenoneSelected { get; set;}
        }

        /// <summary>
        /// Compares the project that owns the newly selected node with the host's current project.
        /// It raises project selection only when they differ, then always raises item selection.
        /// For example, clicking a test in the project already selected raises only ItemSelected. A
        /// cleared selection, where SelectedItem is null, raises neither.
        /// </summary>
        private void projectTreeView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Project selectedProject = _host.SelectedProject;

            FileBasedNode selectedItem = this.SelectedItem;
            if (selectedItem != null)
            {
                {
                    Project newProject = selectedItem.ContainingProject.Project;
                    if (selectedProject != newProject)
                    {
                        FireProjectSelected(newProject);
                    }
                }

                FireItemSelected(selectedItem);
            }
        }

        /// <summary>
        /// Method to support unselecting items on a right mouse click,
        /// so that context menus are targetted to the proper items, the mouse is hovering over
        /// </summary>
        public void ClearSelection()
        {
            // Both the multi-selection collection and the single SelectedItem are reset, so
            // neither SelectedItem nor SelectedItems returns a stale node afterward.
            projectTreeView.SelectedItems.Clear();
            projectTreeView.SelectedItem = null;
        }

        /// <summary>
        /// Does nothing when no project is selected. The dialog starts with the current project
        /// file path and name. If the user cancels, nothing is saved under a new name, although
        /// SaveAllFiles has already run. On OK, any exception from the host is shown in an error
        /// dialog instead of being rethrown.
        /// </summary>
        private void SaveAsProject()
        {
            if (_host.SelectedProject == null)
            {
                return;
            }

            _host.SaveAllFiles(); // need to save all first, to avoid changes after the save as

            CreateProjectDialog cpd = new CreateProjectDialog();
            cpd.Init(_host.SelectedProject.ProjectFileFullPath, _host.SelectedProject.Name);
            // Once the dialog is loaded, focus moves to the name box and its text is selected, so
            // typing replaces the proposed name.
            cpd.Loaded += (o, e) =>
            {
                cpd.NewProjName.Focus();
                cpd.NewProjName.SelectAll();
            };

            if (ModalWindow.Show(cpd) == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    _host.SaveAsProject(cpd.SelectedPath);
                }
                catch (Exception ex)
                {
                    MessageBoxes.ShowErrorDialog("Unable to save the project. Error: " + ex.Message);
                }
            }
        }

        #region ICommandHandler Members
        /// <summary>
        /// Dispatches commands by comparing references with the ProjectExplorerCommands instances.
        /// commandArgs is the command's original source; when that is a RadTreeViewItem, it is the
        /// container the command was invoked on. Other argument types used here are ITestStudioPkg,
        /// ProjectNode and FolderNode. Branches such as rename, delete, run and paste read
        /// containerFromArg.DataContext directly, so they expect a container argument. An unmatched
        /// command does nothing.
        /// </summary>
        public void HandleCommand(System.Windows.Input.ICommand command, object commandArgs)
        {
            try
            {
                RadTreeViewItem containerFromArg = commandArgs as RadTreeViewItem;

                if (command == ProjectExplorerCommands.OpenFolderInWindowsExplorer)
                {
                    if (containerFromArg != null)
                    {
                        string path = ((FileBasedNode)containerFromArg.DataContext).FilePath;
                        // The path is wrapped in quotes so explorer receives a path containing
                        // spaces as a single argument.
                        Process.Start("explorer.exe", "\"" + path + "\"");
                    }
                }
                else if (command == ProjectExplorerCommands.ProjectSaveAs)
                {
                    SaveAsProject();
                }
                else if (command == ProjectExplorerCommands.AddTest)
                {
                    // The target folder is chosen in this order: the container's node (only if it
                    // is a FolderNode), then a selected folder, then a selected test's parent,
                    // then the project root. A container bound to a test therefore leaves folder
                    // null and reaches the "unable to find parent folder" error.
                    FolderNode folder = null;
                    if (containerFromArg != null)
                    {
                        if (containerFromArg.DataContext is FolderNode)
                        {
                            folder = (FolderNode)containerFromArg.DataContext;
                        }
                    }
                    else if (this.SelectedItem is FolderNode)
                    {
                        folder = (FolderNode)this.SelectedItem;
                    }
                    else if (this.SelectedItem is TestNode)
                    {
                        folder = (FolderNode)this.SelectedItem.Parent;
                    }
                    else
                    {
                        folder = _host.SelectedProject.RootNode;
                    }

                    if (folder != null)
                    {
                        // if folder doesn't exit
                        if (!Directory.Exists(folder.FilePath))
                        {
                            Directory.CreateDirectory(folder.FilePath);
                        }

                        // Clearing first means that assigning SelectedItem to the new test later
                        // leaves it as the only selected node.
                        projectTreeView.SelectedItems.Clear();

                        string addError;
                        TestNode newTest;

                        // A package argument sets the test type. The file name comes from
                        // TestTypeSelector inside the folder's path, and EditWhenPrepared = false
                        // stops a rename from starting when its container is realized. Without a
                        // package, the host picks the name and type through its two-argument
                        // overload.
                        if (commandArgs is ITestStudioPkg)
                        {
                            ITestStudioPkg item = commandArgs as ITestStudioPkg;
                            
                            string filename = TestTypeSelector.GetFileNameWithExtension(Path.Combine(folder.FilePath,
                                            TestTypeSelector.GetNewTestName(folder, item)));
                            newTest = _host.CreateNewTest(folder, filename, true, item.TestType, out addError);
                            if (newTest != null)
                            {
                                newTest.EditWhenPrepared = false;
                            }
                        }
                        else
                        {
                            newTest = _host.CreateNewTest(folder, out addError);
                        }

                        if (newTest != null)
                        {
                            if (containerFromArg == null)
                            {
                                // Since we are asking to add new test to be added to a folder
                                // that is not currently displaying, then we need to find its
                                // container so that we can expand it using code.
                                containerFromArg = folder.TreeViewItem;
                            }

                            if (containerFromArg != null)
                            {
                                // let's show the folder in-case it was collapsed
                                containerFromArg.IsExpanded = true;
                            }
                            // Selecting the new node raises SelectionChanged, which in turn raises
                            // ItemSelected for it.
                            projectTreeView.SelectedItem = newTest;
                        }
                        else
                        {
                            // When creation fails with an empty addError, no message is shown.
                            if (!string.IsNullOrEmpty(addError))
                            {
                                MessageBoxes.ShowErrorDialog(addError);
                            }
                        }

                        // Runs whether or not the test was created, so the folder always goes
                        // through EditControlledNode and a source control status refresh after an
                        // add attempt.
                        _host.EditControlledNode(folder, false);
                        _host.QuickUpdateSCStatusForModify(folder);
                    }
                    else
                    {
                        MessageBoxes.ShowErrorDialog("Error creating test: unable to find parent folder.");

                        // In this branch folder is always null, so the {0} argument is
                        // string.Empty and the message reads "Unable to find parent folder for new
                        // test".
                        TraceInfo.ProjectModel.WriteLine("Unable to find parent folder {0}" +
                            "for new test.  Aborting test creation",
                            folder == null ? string.Empty : ("'" + folder.FilePath + "' "));
                           
                    }
                    // Returns keyboard focus to the tree after any dialog, so arrow keys and
                    // Delete act on the new selection.
                    this.projectTreeView.Focus();
                }
                else if (command == ProjectExplorerCommands.AddExistingTest)
                {
                    AddExistingTest(containerFromArg, commandArgs);
                }
                else if (command == ProjectExplorerCommands.CreateFolder)
                {
                    CreateFolder(containerFromArg);
                }
                else if (command == ProjectExplorerCommands.CloseProject)
                {
                    // With a container, its DataContext is cast to ProjectNode, which throws for
                    // any other node type. With a null argument, the host's selected project root
                    // is closed, or nothing happens if there is none. Any other non-container
                    // argument leaves selection null, and null is passed to CloseProject.
                    ProjectNode selection = null;

                    Project selectedProject = null;

                    if (containerFromArg != null)
                    {
                        selection = (ProjectNode)containerFromArg.DataContext;
                        selectedProject = selection.Project;
                    }
                    else if (commandArgs == null)
                    {
                        selectedProject = _host.SelectedProject;
                        if (selectedProject == null)
                        {
                            // some project was loaded outside of command shell
                            // and closing while in Shell Mode.
                            return;
                        }
                        selection = selectedProject.RootNode;
                    }

                    _host.CloseProject(selection);
                }
                else if (command == ProjectExplorerCommands.BindProjectToSourceControl)
                {
                    // only do the connection if this project is not already
                    // connected
                    if (_host.SelectedProject.RootNode.Repository == null)
                    {
                        ProjectNode projectNode = null;

                        if (containerFromArg != null)
                        {
                            // The target project node comes from the clicked container, falling
                            // back to a ProjectNode passed directly as commandArgs.
                            projectNode = containerFromArg.DataContext as ProjectNode;
                        }

                        if (projectNode == null)
                        {
                            projectNode = commandArgs as ProjectNode;
                        }


                        // The dialog starts from the stored TFSBindInfo. After a folder is chosen,
                        // its ConnectedServer is stored back, so the next bind or open dialog
                        // starts with that server. The selected item is cast to ServerFolder to
                        // get its repository and server path.
                        var bindDialog = new BindProjectDialog(_host.UIInteraction, _host.AppSettings.TFSBindInfo)
                                                               {
                                                                   ProjectName = projectNode.FriendlyName
                                                               };
                        ModalWindow.Show(bindDialog);

                        if (bindDialog.SelectedItem != null)
                        {
                            _host.AppSettings.TFSBindInfo = bindDialog.ConnectedServer;
                            ServerFolder sFolder = (ServerFolder)bindDialog.SelectedItem;
                            _host.AddProjectToSourceControl(sFolder.Repository, sFolder.Path, projectNode);
                            ((ContextMenuViewModel)this.contextMenu.DataContext).IsOnline = true;
                        }
                    }
                    else
                    {
                        _host.ReconnectToSourceControl(_host.SelectedProject.RootNode);
                        ((ContextMenuViewModel)this.contextMenu.DataContext).IsOnline = true;
                    }
                }
                else if (command == ProjectExplorerCommands.RenameProject)
                {
                    // Starts an in-place rename. A click outside the item commits it through
                    // projectTreeView_MouseLeftButtonDown, and opening a context menu cancels it
                    // through OnOpening.
                    containerFromArg.BeginEdit();
                }
                else if (command == ProjectExplorerCommands.RunTest)
                {
                    // Only nodes whose Test is a Test instance run; other TestBase kinds are
                    // skipped. The context is set before ExecuteTestInContext because execution
                    // acts on whatever test is in context.
                    TestNode testNode = containerFromArg.DataContext as TestNode;
                    if (testNode != null)
                    {
                        Test test = testNode.Test as Test;
                        if (test != null)
                        {
                            _host.UIInteraction.SetTestContext(test);
                            _host.UIInteraction.ExecuteTestInContext();
                        }
                    }
                }
                else if (command == ProjectExplorerCommands.OpenTest)
                {
                    TestNode testNode = containerFromArg.DataContext as TestNode;
                    if (testNode != null)
                    {
                        // Unlike RunTest, any TestBase can be opened, because only the context is
                        // set.
                        _host.UIInteraction.SetTestContext(testNode.Test);
                    }
                }
                else if (command == ProjectExplorerCommands.DataBindTest)
                {
                    // Uses the tree's selected test, not the clicked container, so binding targets
                    // the current selection.
                    TestBase tab = GetSelectedTest();
                    if (tab != null)
                    {
                        ShowBindTest(tab);
                    }
                    else
                    {
                        MessageBoxes.ShowWarningDialog(
                            "No test is selected. Please select a test to bind.",
                            System.Windows.Forms.MessageBoxButtons.OK);
                    }
                }
                else if (command == ProjectExplorerCommands.UnbindTest)
                {
                    TestBase tab = GetSelectedTest();
                    if (tab != null)
                    {
                        // A test holding a built-in DataTable is left unchanged, and the user is
                        // directed to the Local Data view. Any other data source is cleared, data
                        // is disabled, the range is emptied, and OnTestChanged signals the change.
                        if (tab.DataInfo.DataType == ArtOfTest.Common.Design.TestDataInfo.DataSource.DataTable)
                        {
                            MessageBoxes.ShowWarningDialog(
                                "This test has a built-in data grid. To remove the data, select \"Remove data table\" " + 
                                "from the test's Local Data view on the Record tab.",
                                System.Windows.Forms.MessageBoxButtons.OK);
                        }
                        else
                        {
                            tab.DataInfo.Clear();
                            tab.DataEnabled = false;
                            tab.DataRange = string.Empty;
                            tab.OnTestChanged();
                        }
                    }
                }
                else if (command == ProjectExplorerCommands.ShowFileInWindowsExplorer)
                {
                    // The "/select," switch opens the containing folder with the file highlighted,
                    // unlike OpenFolderInWindowsExplorer, which opens the path itself.
                    string path = ((FileBasedNode)containerFromArg.DataContext).FilePath;
                    // There's not much else we can do here but take what Windows gives us.
                    Process.Start("explorer.exe", "/select,\"" + path + "\"");
                }
                else if (command == ProjectExplorerCommands.DeleteTest)
                {
                    // Passes false, the same value DeleteSelectedItems uses when no group
                    // confirmation has been given.
                    this._host.DeleteTest((TestNode)containerFromArg.DataContext, false);
                    this.projectTreeView.Focus();
                }
                else if (command == ProjectExplorerCommands.DeleteItems)
                {
                    DeleteSelectedItems();
                    this.projectTreeView.Focus();
                }
                else if (command == ProjectExplorerCommands.RenameTest)
                {
                    containerFromArg.BeginEdit();
                }
                else if (command == ProjectExplorerCommands.DeleteFolder)
                {
                    this._host.DeleteFolder((FolderNode)containerFromArg.DataContext, false);
                    this.projectTreeView.Focus();
                }
                else if (command == ProjectExplorerCommands.RenameFolder)
                {
                    containerFromArg.BeginEdit();
                }
                else if (command == ProjectExplorerCommands.PasteIntoProject)
                {
                    // Project paste targets the root, folder paste targets the clicked folder, and
                    // test paste targets the test's parent, so pasting onto a test drops items
                    // beside it.
                    _host.PasteFromClipboard(_host.SelectedProject.RootNode, true);
                }
                else if (command == ProjectExplorerCommands.CutTestToClipboard)
                {
                    // The cut and copy variants for tests and folders behave the same way. They
                    // act on the whole multi-selection, not only on the clicked container.
                    _host.CutToClipboard(SelectedItems);
                }
                else if (command == ProjectExplorerCommands.CopyTestToClipboard)
                {
                    _host.CopyToClipboard(SelectedItems);
                }
                else if (command == ProjectExplorerCommands.CutFolderToClipboard)
                {
                    _host.CutToClipboard(SelectedItems);
                }
                else if (command == ProjectExplorerCommands.CopyFolderToClipboard)
                {
                    _host.CopyToClipboard(SelectedItems);
                }
                else if (command == ProjectExplorerCommands.PasteIntoFolder)
                {
                    _host.PasteFromClipboard(containerFromArg.DataContext as FileBasedNode, true);
                }
                else if (command == ProjectExplorerCommands.PasteIntoTest)
                {
                    _host.PasteFromClipboard((containerFromArg.DataContext as FileBasedNode).Parent, true);
                }
                else if (command == ProjectExplorerCommands.SourceControlGetLatestVersion)
                {
                    // The scope is the project root when nothing is selected, otherwise the
                    // selection. Unsaved files in that scope are listed first; OK saves them all,
                    // and cancel abandons the command before anything is fetched.
                    List<FileBasedNode> objects = new List<FileBasedNode>();
                    if (SelectedItem == null && _host.SelectedProject != null)
                    {
                        objects.Add(_host.SelectedProject.RootNode);
                    }
                    else
                    {
                        objects.AddRange(SelectedItems);
                    }

                    var dirtyObjects = new List<FileBasedNode>();

                    foreach (FileBasedNode fileNode in objects)
                    {
                        // A collection node may be dirty itself and may also contain dirty
                        // descendants at any depth, so both are gathered into the list.
                        if (fileNode is FileBasedNodeCollection)
                        {
                            if (fileNode.IsDirty)
                            {
                                dirtyObjects.Add(fileNode);
                            }

                            // add all of the test dirty objects
                            dirtyObjects.AddRange(((FileBasedNodeCollection)fileNode).GetAllChildrenRecursive().Where(c => c.IsDirty));
                        }
                        else if (fileNode.IsDirty)
                        {
                            dirtyObjects.Add(fileNode);
                        }
                    }

                    if (dirtyObjects.Count > 0)
                    {
                        DirtyFilesList dfl = new DirtyFilesList(dirtyObjects);
                        if (ModalWindow.Show(dfl) == System.Windows.Forms.DialogResult.OK)
                        {
                            foreach (FileBasedNode node in dirtyObjects)
                            {
                                node.SaveFile();
                            }
                        }
                        else
                        {
                            return;
                        }
                    }

                    // filter out child nodes that are not selected
                    // but whose parents have been selected
                    List<FileBasedNode> filteredNodes = new List<FileBasedNode>(objects);
                    foreach (FileBasedNode node in objects)
                    {
                        _host.FilterNodes(node, ref filteredNodes);
                    }

                    // When the whole project is refreshed, the test lists are flagged as not
                    // loaded before the fetch replaces their files.
                    if (filteredNodes.Contains(_host.SelectedProject.RootNode))
                    {
                        _host.TestListManager.ViewModel.AreListsLoaded = false;
                    }

                    _host.GetLatestForSubtree(filteredNodes);

                    // The Where filter guarantees that the TestNode cast in the loop succeeds.
                    // Each fetched test reloads its content against the orchestrator's current
                    // project root.
                    var testNodes = filteredNodes.Where(t => t is TestNode);

                    foreach (TestNode testNode in testNodes)
                    {
                        testNode.RefreshContent(Orchestrator.Current.Project.RootNode);
                    }
                }
                else if (command == ProjectExplorerCommands.SourceControlCheckin)
                {
                    // path on top level node
                    if (SelectedItem == null && _host.SelectedProject != null)
                    {
                        // Uses the same scope rule as get latest: the project root when nothing is
                        // selected, otherwise the selected nodes.
                        CheckIn(new List<FileBasedNode>() { _host.SelectedProject.RootNode});
                    }
                    else
                    {
                        CheckIn(new List<FileBasedNode>(SelectedItems));
                    }
                }
                else if (command == ProjectExplorerCommands.SourceControlRevert)
                {
                    // The confirmation names the project when nothing is selected, and uses a
                    // generic wording when any file nodes are selected.
                    string revertMsg = string.Empty;

                    // get warning message based on what is selected
                    // root node is always at the top.
                    if (SelectedItem == null && _host.SelectedProject != null)
                    {
                        revertMsg = string.Format("Are you sure you want to undo your changes and restore {0} to the version on the source control server?", _host.SelectedProject.RootNode.FriendlyName);
                    }
                    else if (SelectedItems.Count > 0)
                    {
                        revertMsg = "Are you sure you want to undo your changes and restore selected items to the version on the source control server?";
                    }
                    else
                    {
                        revertMsg = string.Format("Are you sure you want to undo your changes and restore {0} to the version on the source control server?", SelectedItem.FriendlyName);
                    }

                    // Only an explicit No cancels; a Yes answer continues to the revert.
                    System.Windows.Forms.DialogResult userWarningResponse = MessageBoxes.ShowWarningDialog(revertMsg, System.Windows.Forms.MessageBoxButtons.YesNo);

                    if (userWarningResponse == System.Windows.Forms.DialogResult.No)
                    {
                        return;
                    }

                    // The revert uses the same scope as the warning message: the root when nothing
                    // is selected, otherwise a copy of the selected nodes.
                    if (SelectedItem == null && _host.SelectedProject != null)
                    {
                        _host.RevertSubtree(new List<FileBasedNode>() { _host.SelectedProject.RootNode });
                    }
                    else
                    {
                        _host.RevertSubtree(new List<FileBasedNode>(SelectedItems));
                    }
                }
                else if (command == ProjectExplorerCommands.SourceControlViewHistory)
                {
                }
                else if (command == ProjectExplorerCommands.SourceControlCompare)
                {
                }
                else if (command == ProjectExplorerCommands.SourceControlOpenProject)
                {
                    // Any open project must close first; if CloseProject returns false, the open
                    // is abandoned. Closing a dialog without choosing a folder leaves SelectedItem
                    // null and ends the command.
                    if (_host.SelectedProject != null)
                    {
                        if (_host.CloseProject(_host.SelectedProject.RootNode) == false)
                        {
                            // if there is an opened project, we need to close first, and
                            // if the close is rejected, then we can't open the new project.
                            return;
                        }
                    }
                    this.ClearSelection();
                    BindProjectDialog bpd = new BindProjectDialog(_host.UIInteraction, _host.AppSettings.TFSBindInfo) { Title = "Open Project" };
                    ModalWindow.Show(bpd);
                    if (bpd.SelectedItem == null)
                    {
                        return;
                    }

                    _host.AppSettings.TFSBindInfo = bpd.ConnectedServer;
                    ServerFolder serverFolder = bpd.SelectedItem as ServerFolder;
                    // A null LocalPath means the server folder has no local mapping. The user then
                    // picks a parent folder, and the project's name is appended to it; for
                    // example, choosing C:\Work for project Shop gives C:\Work\Shop.
                    string localPath = serverFolder.LocalPath;

                    // path hasn't been mapped
                    if (localPath == null)
                    {
                        System.Windows.Forms.FolderBrowserDialog browser = new System.Windows.Forms.FolderBrowserDialog();
                        browser.Description = "Select a Folder to Save the Project In";

                        var dialogResult = browser.ShowDialog(new Win32Window(this._host.UIInteraction.MainWindowHandle));
                        if (dialogResult != System.Windows.Forms.DialogResult.OK)
                        {
                            return;
                        }
                        // Append name of project to the selected folder
                        localPath = Path.Combine(browser.SelectedPath, serverFolder.FriendlyName);
                    }

                    bool openCheckedOut = false;
                    if (commandArgs != null)
                    {
                        bool.TryParse(commandArgs.ToString(), out openCheckedOut);
                    }
                    _host.OpenProjectFromSourceControl(serverFolder, localPath);
                }
                else if (command == ProjectExplorerCommands.SourceControlCheckOut)
                {
                    // path on top level node
                    List<FileBasedNode> objects = new List<FileBasedNode>();
                    // Collections are passed to the collection overload of EditControlledNode, and
                    // single files go through the three-argument overload. Each node's source
                    // control status is refreshed after its call.
                    if (SelectedItem == null && _host.SelectedProject != null)
                    {
                        objects.Add(_host.SelectedProject.RootNode);
                    }
                    else
                    {
                        objects.AddRange(SelectedItems);
                    }

                    foreach (FileBasedNode fileNode in objects)
                    {
                        if (fileNode is FileBasedNodeCollection)
                        {
                            _host.EditControlledNode((FileBasedNodeCollection)fileNode, false);
                        }
                        else
                        {
                            _host.EditControlledNode(fileNode, false, true);
                        }

                        _host.QuickUpdateSCStatusForModify(fileNode);
                    }
                }
                else if (command == ProjectExplorerCommands.CreateProject)
                {
                    CreateProject();
                }
                else if (command == ProjectExplorerCommands.OpenProject)
                {
                    OpenProject(commandArgs);
                }
                else if (command == ProjectExplorerCommands.ExcludeFromProject)
                {
                    // Excludes every selected file node in one host call.
                    _host.ExcludeFromProject(SelectedItems);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from any branch end here. Each is shown to the user, traced, and sent
                // through LicenseManager.SendUnhandledException, and none propagates out of
                // HandleCommand.
                MessageBoxes.ShowErrorDialog("Unexpected error occurred and will be reported to Fabrikam: " + ex.Message);

                TraceInfo.TestStudio.ReportException(ex);
                
                LicenseManager.SendUnhandledException(ex);
            }
        }
        #endregion

        /// <summary>
        /// Filters out nested selections, then checks each remaining node for unsaved files and
        /// shows one dialog per node that has any. Canceling a dialog returns true, and nothing is
        /// checked in, even for nodes whose files were already saved in earlier dialogs. For
        /// example, selecting two folders that each contain a dirty test shows two dialogs;
        /// canceling the second keeps the first folder's saves but checks in neither. Only after
        /// every prompt does it check in with an empty comment and return false.
        /// </summary>
        private bool CheckIn(List<FileBasedNode> fileNodes)
        {
            // filter out child nodes that are not selected
            // but whose parents have been selected
            List<FileBasedNode> filteredNodes = new List<FileBasedNode>(fileNodes);
            foreach (FileBasedNode node in fileNodes)
            {
                _host.FilterNodes(node, ref filteredNodes);
            }

            // some of the objects may be dirty, need to ask user
            // what to do
            foreach (FileBasedNode fileNode in filteredNodes)
            {
                List<FileBasedNode> dirtyObjects = new List<FileBasedNode>();
                if (fileNode is FileBasedNodeCollection)
                {
                    if (fileNode.IsDirty)
                    {
                        dirtyObjects.Add(fileNode);
                    }

                    // add all of the test dirty objects
                    dirtyObjects.AddRange(((FileBasedNodeCollection)fileNode).GetAllChildrenRecursive().Where(c => c.IsDirty));
                }
                else if (fileNode.IsDirty)
                {
                    dirtyObjects.Add(fileNode);
                }

                if (dirtyObjects.Count > 0)
                {
                    DirtyFilesList dfl = new DirtyFilesList(dirtyObjects);
                    if (ModalWindow.Show(dfl) == System.Windows.Forms.DialogResult.OK)
                    {
                        foreach (FileBasedNode node in dirtyObjects)
                        {
                            node.SaveFile();
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            }

            // user has saved any previously unsaved files
            // now check in all
            _host.CheckInSubtree(filteredNodes, string.Empty);

            return false;
        }

        /// <summary>
        /// The target folder comes from the container, whose DataContext is cast and throws if not
        /// a FolderNode, or from a FolderNode argument; with neither, nothing happens. The chosen
        /// file's companions are derived by name and checked against the project language before
        /// all of them are added.
        /// </summary>
        private void AddExistingTest(RadTreeViewItem containerFromArg, object commandArgs)
        {
            FolderNode folder = null;
            if (containerFromArg != null)
            {
                folder = (FolderNode)containerFromArg.DataContext;
            }
            else if (commandArgs is FolderNode)
            {
                folder = (FolderNode)commandArgs;
            }

            if (folder != null)
            {
                System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();
                // The format expands to "Test Files (*.tstest, *.aii)|*.tstest;*.aii", listing
                // both extensions under one filter entry. DefaultExt drops the leading dot, giving
                // "tstest".
                fileDialog.Filter = string.Format("Test Files (*{0}, *{1})|*{0};*{1}",
                    ".tstest", ".aii");
                fileDialog.DefaultExt = ".tstest".Substring(1);
                fileDialog.Multiselect = false;
                fileDialog.Title = "Select a Test";
                
                fileDialog.InitialDirectory = folder.FilePath;

                System.Windows.Forms.DialogResult result =
                    fileDialog.ShowDialog(new Win32Window(this._host.UIInteraction.MainWindowHandle));

                if (result != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                string req_file = fileDialog.FileName;
                // The resource path replaces the extension, while code-behind paths append to the
                // full name. For t.tstest this gives t.resx, t.tstest.cs and t.tstest.vb.
                string resx_file = Path.ChangeExtension(req_file, ".resx");

                string cs_file = req_file + ".cs";
                string vb_file = req_file + ".vb";

                // A C# project rejects a test that has a .vb code-behind, and a Visual Basic
                // project rejects one that has a .cs file. Any other language value offers to
                // switch the project to the language of the code-behind found. Because .vb is
                // checked first, a test with both files is offered only Visual Basic.
                switch (_host.SelectedProject.ProjectLanguage)
                {
                    case CodeGenerationLanguage.CSharp:
                        if (File.Exists(vb_file))
                        {
                            MessageBoxes.ShowErrorDialog("Unable add Visual Basic code-behind file to a C# project.");
                            return;
                        }
                        break;
                    case CodeGenerationLanguage.VisualBasic:
                        if (File.Exists(cs_file))
                        {
                            MessageBoxes.ShowWarningDialog("Unable add C# code-behind to a Visual Basic project.");
                            return;
                        }
                        break;
                    default:

                        if (File.Exists(vb_file))
                        {
                            System.Windows.Forms.DialogResult userAnswer = MessageBoxes.ShowDialog(string.Format("Found Visual Basic code-behind file '{0}'.\n\nMake this a Visual Basic project?",
                                vb_file), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);

                            if (userAnswer == System.Windows.Forms.DialogResult.Yes)
                            {
                                // The project's ProjectLanguage is read back after
                                // VsProjectLanguage is set and copied into user settings. Element
                                // code is then regenerated in the new language.
                                _host.SelectedProject.VsProjectLanguage = CodeGenerationLanguage.VisualBasic.ToString();
                                _host.SelectedProject.UserSettings.ProjectLanguage = _host.SelectedProject.ProjectLanguage;
                                _host.SelectedProject.RegenerateElementsCode();
                            }
                        }
                        else if (File.Exists(cs_file))
                        {
                            System.Windows.Forms.DialogResult userAnswer = MessageBoxes.ShowDialog(string.Format("Found C# code-behind file '{0}'.\n\nMake this a C# project?",
                                cs_file), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);

                            if (userAnswer == System.Windows.Forms.DialogResult.Yes)
                            {
                                _host.SelectedProject.VsProjectLanguage = CodeGenerationLanguage.CSharp.ToString();
                                _host.SelectedProject.UserSettings.ProjectLanguage = _host.SelectedProject.ProjectLanguage;
                                _host.SelectedProject.RegenerateElementsCode();
                            }
                        } 
                        break;
                }

                // All four paths are handed to AddExistingFiles whether or not each exists on
                // disk.
                List<string> filesToAdd = new List<string>();
                filesToAdd.Add(req_file);
                filesToAdd.Add(resx_file);
                filesToAdd.Add(vb_file);
                filesToAdd.Add(cs_file);

                _host.AddExistingFiles(filesToAdd, folder);

                _host.EditControlledNode((FileBasedNode)folder, true, false, false);
                _host.QuickUpdateSCStatusForModify(folder);
                // The folder is expanded so the added test's container is realized and visible.
                folder.TreeViewItem.IsExpanded = true;
            }
        }

        /// <summary>
        /// Closes any open project first and abandons the open if the close is refused. The browser
        /// starts at the most recent project when there is one, otherwise at the default location;
        /// for example, with "D:\P1" first in RecentProjects, it opens at D:\P1. Only OK with a
        /// non-empty path opens a project, and null is passed as the host's second argument.
        /// </summary>
        private void OpenProject(object commandArgs)
        {
            if (_host.SelectedProject != null)
            {
                if (_host.CloseProject(_host.SelectedProject.RootNode) == false)
                {
                    // if there is an opened project, we need to close first, and
                    // if the close is rejected, then we can't open the new project.
                    return;
                }
            }

            this.ClearSelection();
            string pathForNewProject = _host.GetDefaultProjectLocation();

            if (_host.RecentProjects.Count > 0)
            {
                pathForNewProject = _host.RecentProjects[0];
            }

            string location = null;

            System.Windows.Forms.FolderBrowserDialog browser = new System.Windows.Forms.FolderBrowserDialog();
            browser.Description = "Select the project folder to open";
            browser.SelectedPath = pathForNewProject;
            browser.ShowNewFolderButton = false;
            System.Windows.Forms.DialogResult result = browser.ShowDialog(new Win32Window(this._host.UIInteraction.MainWindowHandle));
            
            if(result == System.Windows.Forms.DialogResult.OK)
            {
                location = browser.SelectedPath;
                if (!string.IsNullOrEmpty(location))
                {
                    bool openCheckedOut = false;
                    if (commandArgs != null)
                    {
                        bool.TryParse(commandArgs.ToString(), out openCheckedOut);
                    }
                    _host.OpenProject(location, null);
                }
            }
        }

        /// <summary>
        /// With more than one item, a single Yes/No prompt covers them all, and true is passed to
        /// each delete. A single item passes false. Items whose container is not realized or is
        /// being renamed are skipped, so Delete pressed while editing a label removes nothing.
        /// Project nodes are never deleted here.
        /// </summary>
        public void DeleteSelectedItems()
        {
            // flag used to suppress the confirmation dialog for individual test items
            bool deleteConfirmed = false;

            if (this.SelectedItems.Count > 1)
            {
                System.Windows.Forms.DialogResult result = MessageBoxes.ShowWarningDialog("Permanently delete selected items?", System.Windows.Forms.MessageBoxButtons.YesNo);

                if (result != System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }

                deleteConfirmed = true;
            }

            foreach (FileBasedNode item in this.SelectedItems)
            {
                if (item.TreeViewItem != null && !item.TreeViewItem.IsInEditMode)
                {
                    if (item is TestNode)
                    {
                        _host.DeleteTest(item as TestNode, deleteConfirmed);
                    }
                    else if (item is FolderNode && !(item is ProjectNode))
                    {
                        _host.DeleteFolder(item as FolderNode, deleteConfirmed);
                    }
                }
            }
        }

        /// <summary>
        /// Closes any open project first and stops if that is refused. The dialog is seeded with
        /// the default location and only the file-name part of the default new project name. An
        /// existing folder can be reused after confirmation. A missing one goes through
        /// SafeFileOperations.CreateFolder, which takes the path by reference and aborts creation
        /// when it returns false.
        /// </summary>
        private void CreateProject()
        {
            if (_host.SelectedProject != null)
            {
                if (_host.CloseProject(_host.SelectedProject.RootNode) == false)
                {
                    // if there is an opened project, we need to close first, and
                    // if the close is rejected, then we can't open the new project.
                    return;
                }
            }

            this.ClearSelection();

            string path = null;
            CreateProjectDialog ncp = new CreateProjectDialog();
            ncp.Init(_host.GetDefaultProjectLocation(), Path.GetFileName(_host.GetDefaultNewProjectName()));
            if (ModalWindow.Show(ncp) == System.Windows.Forms.DialogResult.OK)
            {
                path = ncp.SelectedPath;

                if (Directory.Exists(path))
                {
                    if (MessageBoxes.ShowWarningDialog(
                        string.Format("Folder '{0}' already exists on disk. Would you like to still use it?", path),
                        System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                    {
                        return;
                    }
                }
                else if (!SafeFileOperations.CreateFolder(ref path))
                {
                    return;
                }

                // The project is created with the NotSet language, and ExpandWhenPrepared makes
                // its root expand once its container is realized.
                ProjectNode newProject = _host.CreateNewProject(path, CodeGenerationLanguage.NotSet);
                newProject.ExpandWhenPrepared = true;
            }
        }
                
        /// <summary>
        /// The clicked container's node must be a FileBasedNodeCollection, and a null container
        /// does nothing. On success the new folder is set to start a rename once realized, its
        /// parent is expanded so the container is created, and it becomes the only selection. On
        /// failure the host's error text is shown.
        /// </summary>
        private void CreateFolder(RadTreeViewItem item)
        {
            if (item != null)
            {
                string createError;
                FolderNode newFolder = _host.CreateFolder((FileBasedNodeCollection)item.DataContext, out createError);

                if (newFolder != null)
                {
                    this.projectTreeView.SelectedItems.Clear();
                    newFolder.EditWhenPrepared = true;
                    item.IsExpanded = true;
                    projectTreeView.SelectedItem = newFolder;
                }
                else
                {
                    MessageBoxes.ShowErrorDialog(createError);
                }
            }
        }

        /// <summary>
        /// Each container the tree realizes is handed to its bound FileBasedNode together with the
        /// host. The cast throws if an item's DataContext is not a FileBasedNode.
        /// </summary>
        private void projectTreeView_ItemPrepared(object sender, RadTreeViewItemPreparedEventArgs e)
        {
            FileBasedNode node = (FileBasedNode)e.PreparedItem.DataContext;
            node.ItemPrepared(_host, e.PreparedItem);
        }

        /// <summary>
        /// The routed command's OriginalSource becomes commandArgs. When that source is a tree item
        /// container, HandleCommand branches read it as containerFromArg.
        /// </summary>
        private void OnCommandsExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            HandleCommand(e.Command, e.OriginalSource);
        }

        /// <summary>
        /// Right-clicking an item that belongs to a multi-selection keeps the selection and sets
        /// NodeType and Tag to the selection count, an int, not a container. For example, with
        /// three items selected, right-clicking one gives NodeType = 3. Otherwise the clicked item
        /// becomes the only selection and is stored as NodeType. Opening away from any item clears
        /// NodeType and closes the menu.
        /// </summary>
        private void RadContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            RadContextMenu menu = sender as RadContextMenu;
            ContextMenuViewModel viewModel = menu.DataContext as ContextMenuViewModel;
            RadTreeViewItem item = menu.GetClickedElement<RadTreeViewItem>();

            if (item != null && this.projectTreeView.SelectedItems.Count > 1 && this.projectTreeView.SelectedItems.Contains(item.DataContext))
            {
                menu.Tag = viewModel.NodeType = this.projectTreeView.SelectedItems.Count;
                return;
            }

            if (item != null)
            {
                this.projectTreeView.SelectedItems.Clear();
                item.IsSelected = true;
                menu.Tag = viewModel.NodeType = item;
            }
            else
            {
                menu.Tag = viewModel.NodeType = null;
                menu.IsOpen = false;
            }
        }

        /// <summary>
        /// Clears the Tag and the view model's NodeType so the next opening does not see the
        /// previous target.
        /// </summary>
        private void RadContextMenu_Closed(object sender, RoutedEventArgs e)
        {
            RadContextMenu menu = sender as RadContextMenu;

            menu.ClearValue(RadContextMenu.TagProperty);

            ContextMenuViewModel viewModel = menu.DataContext as ContextMenuViewModel;
            viewModel.NodeType = null;
        }

           private void ParentTreeView_EditStarted(object sender, RadTreeViewItemEditedEventArgs e)
        {
            this.currentEditedItem = e.OriginalSource as RadTreeViewItem;
        }

        /// <summary>
        /// Runs for every RadTreeView because it is a class handler. It cancels, rather than
        /// commits, a rename in progress on the selected container when a context menu opens.
        /// </summary>
        private static void OnOpening(object sender, RoutedEventArgs e)
        {
            RadTreeView treeView = sender as RadTreeView;
            if (treeView.SelectedContainer != null && treeView.SelectedContainer.IsInEditMode)
            {
                treeView.SelectedContainer.CancelEdit();
            }
        }

        /// <summary>
        /// Routed CanExecute requests use the same rules as direct callers, with OriginalSource as
        /// the argument.
        /// </summary>
        private void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanExecute(e.Command, e.OriginalSource);
        }

        /// <summary>
        /// Check-in and revert require the host to be online. With no container, or a container
        /// without a file node, they are enabled. A folder that is itself Unchanged or
        /// NotInSourceControl is enabled only if some descendant has another status; for example,
        /// an Unchanged folder with one Edited child allows check-in. Revert also ignores
        /// descendants and files whose status has the Deleted bit set. Binding needs a selected
        /// project while offline, and unbinding needs a data-driven test container. Paste is
        /// refused when the cut nodes contain the current selection, and it needs ClipboardData on
        /// the clipboard. Data binding needs project data children. Every other command is enabled.
        /// </summary>
        public bool CanExecute(System.Windows.Input.ICommand command, object args)
        {
            if (command == ProjectExplorerCommands.SourceControlCheckin)
            {
                if (false == this._host.IsOnline)
                {
                    return false;
                }

                RadTreeViewItem item = args as RadTreeViewItem;

                if (item == null)
                {
                    return true;
                }

                FileBasedNode node = item.DataContext as FileBasedNode;
                if (node == null)
                {
                    return true;
                }

                if (node is FolderNode)
                {
                    if (node.SourceControlStatus == SourceControlStatus.Unchanged || node.SourceControlStatus == SourceControlStatus.NotInSourceControl)
                    {
                        return ((FolderNode)node).GetAllChildrenRecursive().Any(c =>
                            c.SourceControlStatus != SourceControlStatus.Unchanged &&
                            c.SourceControlStatus != SourceControlStatus.NotInSourceControl);
                    }

                    return true; // Items in folder have changed, or folder has changed
                }

                // A file node is allowed for check-in in any status except NotInSourceControl.
                return node.SourceControlStatus != SourceControlStatus.NotInSourceControl;
            }

            if (command == ProjectExplorerCommands.SourceControlRevert)
            {
                if (false == this._host.IsOnline)
                {
                    return false;
                }

                RadTreeViewItem item = args as RadTreeViewItem;
                if (item == null)
                {
                    return true;
                }

                FileBasedNode node = item.DataContext as FileBasedNode;
                if (node == null)
                {
                    return true;
                }

                if (node is FolderNode)
                {
                    if (node.SourceControlStatus == SourceControlStatus.Unchanged || node.SourceControlStatus == SourceControlStatus.NotInSourceControl)
                    {
                        return ((FolderNode)node).GetAllChildrenRecursive().Any(c =>
                            c.SourceControlStatus != SourceControlStatus.Unchanged &&
                            c.SourceControlStatus != SourceControlStatus.NotInSourceControl &&
                            ((c.SourceControlStatus & SourceControlStatus.Deleted) != SourceControlStatus.Deleted));
                    }

                    return true; // Items in folder have changed, or folder has changed
                }

                return node.SourceControlStatus != SourceControlStatus.NotInSourceControl &&
                            ((node.SourceControlStatus & SourceControlStatus.Deleted) != SourceControlStatus.Deleted);
            }

            if (command == ProjectExplorerCommands.BindProjectToSourceControl)
            {
                // only do the binding if the selected project is not
                // bound to a TFS project.
                if (this._host.SelectedProject == null || _host.IsOnline == true)
                {
                    return false;
                }

                return true;
            }

            if (command == ProjectExplorerCommands.UnbindTest)
            {
                RadTreeViewItem item = args as RadTreeViewItem;
                if (item == null)
                {
                    return false;
                }

                TestNode node = item.DataContext as TestNode;
                if(node == null)
                {
                    return false;
                }

                return node.Test.IsDataDriven;
            }

            if (command == ProjectExplorerCommands.CopyFolderToClipboard)
            {
                return true;
            }

            if (command == ProjectExplorerCommands.PasteIntoTest ||
                command == ProjectExplorerCommands.PasteIntoProject ||
                command == ProjectExplorerCommands.PasteIntoFolder)
            {
                // don't allow pasting circularly
                if (this._host.CutNodesContainsTargetNode(this.SelectedItem))
                {
                    return false;
                }
                ArtOfTest.WebAii.Design.ProjectModel.ClipboardData data = ClipboardWrapper.GetData(typeof(ArtOfTest.WebAii.Design.ProjectModel.ClipboardData).FullName)
                        as ArtOfTest.WebAii.Design.ProjectModel.ClipboardData;
                return data != null;
            }
            else if (command == ProjectExplorerCommands.DataBindTest)
            {
                return
                    _host.SelectedProject != null &&
                    _host.SelectedProject.RootNode.Data.Children.Count > 0;
            }
            else // other commands can always be executed
            {
                return true;
            }
        }

        /// <summary>
        /// The overload without arguments enables every command.
        /// </summary>
        public bool CanExecute(System.Windows.Input.ICommand command)
        {
            return true;
        }

        /// <summary>
        /// Returns a test only when the tree's single selected item is a TestNode. Folders,
        /// projects and an empty selection give null.
        /// </summary>
        internal TestBase GetSelectedTest()
        {
            if (this.projectTreeView.SelectedItems.Count > 0)
            {
                TestNode tnode = this.projectTreeView.SelectedItem as TestNode;
                if (tnode != null)
                {
                    return tnode.Test;
                }
            }

            return null;
        }

        public void ShowBindTest(TestBase test)
        {
            DataHelper.BindTest(test, _host);
        }

        /// <summary>
        /// Works from a menu item inside a test's container. Only Test instances are recorded: the
        /// context is set first, then the recorder is launched with true.
        /// </summary>
        private void QuickRecord_Click(object sender, RadRoutedEventArgs e)
        {
            Test test = this.GetTestFromShortCutMenu(e.OriginalSource) as Test;
            if (test != null)
            {
                _host.UIInteraction.SetTestContext(test);
                _host.UIInteraction.LaunchRecorder(true);
            }
        }

        private void QuickExecute_Click(object sender, RadRoutedEventArgs e)
        {
            Test test = this.GetTestFromShortCutMenu(e.OriginalSource) as Test;
            if (test != null)
            {
                _host.UIInteraction.SetTestContext(test);
                _host.UIInteraction.ExecuteTestInContext();
            }
        }

        /// <summary>
        /// Walks up the visual tree from the clicked menu item to the nearest tree item container.
        /// It returns null if the source is not a RadMenuItem, no container is found, or the
        /// container is not bound to a TestNode.
        /// </summary>
        private TestBase GetTestFromShortCutMenu(object source)
        {
            RadMenuItem widget = source as RadMenuItem;
            if (widget != null)
            {
                RadTreeViewItem containerFromArg = widget.GetVisualParent<RadTreeViewItem>();
                if (containerFromArg != null)
                {
                    TestNode testNode = containerFromArg.DataContext as TestNode;
                    if (testNode != null)
                    {
                        return testNode.Test;
                    }
                }
            }   
            return null;
        }

        /// <summary>
        /// The link's FriendlyName is passed to Process.Start as the name to launch. The cast
        /// throws if the TextBlock is bound to anything other than a TestLinkBase.
        /// </summary>
        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBlock textBlock = (TextBlock)sender;

            TestLinkBase context = (TestLinkBase)textBlock.DataContext;

            Process.Start(new ProcessStartInfo(context.FriendlyName));
        }

        /// <summary>
        /// With no links nothing happens, and with one link its Uri is launched directly. With
        /// several, a LinkSelector popup lists them and is placed relative to the clicked element.
        /// </summary>
        private void TeamPulse_Click(object sender, RadRoutedEventArgs e)
        {
            Test test = this.GetTestFromShortCutMenu(e.OriginalSource) as Test;

            if (test != null && test.TestLinks != null && test.TestLinks.Count > 0)
            {
                if (test.TestLinks.Count == 1)
                {
                    string uri = test.TestLinks[0].Uri;
                    Process.Start(new ProcessStartInfo(uri));
                }
                else
                {
                    LinkSelector linkSelector = new LinkSelector();
                    linkSelector.Background = Brushes.Transparent;
                    linkSelector.LinksItems.ItemsSource = test.TestLinks;
                    linkSelector.window.Placement = System.Windows.Controls.Primitives.PlacementMode.Relative;
                    linkSelector.window.PlacementTarget = e.Source as UIElement;
                    linkSelector.window.IsOpen = true;
                }
            }
        }

        private void projectTreeView_PreviewDragEnded(object sender, RadTreeViewDragEndedEventArgs e)
        {
            // The drag is marked handled before any early return, so the drop is resolved only by
            // this method and MoveNodes.
            e.Handled = true;

            if (e.TargetDropItem == null)
            {
                return;
            }

            if (this.prevTarget != null)
            {
                this.prevTarget.IsDragOver = false;
                this.prevTarget = null;
            }

            FileBasedNode destItem = e.TargetDropItem.DataContext as FileBasedNode;
            if (destItem == null)
            {
                return;
            }

            // Dropping onto a test targets that test's folder. For example, dragging t1 from A
            // onto B/t2 moves t1 into B.
            if(destItem is TestNode)
            {
                destItem = (destItem as TestNode).Parent;
            }

            List<FileBasedNode> filteredDraggedItems = new List<FileBasedNode>(e.DraggedItems.OfType<FileBasedNode>());

            // Items whose parent already is the destination would not move, so they are removed
            // from the list.
            foreach (FileBasedNode dragItem in e.DraggedItems)
            {
                if ((destItem is TestNode && destItem.Parent == dragItem.Parent) || destItem == dragItem.Parent)
                {
                    filteredDraggedItems.Remove(dragItem);
                }
            }

            if (filteredDraggedItems.Count == 0)
            {
                return;
            }

            string destFilePath = destItem.FilePath;

            // Iterating a ToList copy lets the loop remove entries from filteredDraggedItems. An
            // item whose name already exists as a file or directory in the destination is reported
            // and skipped, while the other items still move.
            foreach (FileBasedNode item in filteredDraggedItems.ToList())
            {
                string fullPath = Path.Combine(destFilePath, item.Filename);
                if ((item is TestNode && File.Exists(fullPath)) || (item is FolderNode && Directory.Exists(fullPath)))
                {
                    string destNodeFilename = Path.GetFileName(destFilePath);
                    MessageBoxes.ShowWarningDialog(string.Format("Unable to move {0} into {1}, a test or folder with such name already exists.",
                        item.FriendlyName, destNodeFilename));
                    
                    filteredDraggedItems.Remove(item);
                }
            }
            
            MoveNodes(filteredDraggedItems, destFilePath, destItem as FolderNode);
        }
        
        /// <summary>
        /// Moves each test file or folder through the host. A test move that reports an error is
        /// shown, and its companions are skipped. After a successful test move, the resource file
        /// and code-behind follow. For Login.tstest moving from A to B, the file goes to
        /// B\Login.tstest, A\Login plus the resource extension goes to B under the test's
        /// FriendlyName, and Login.tstest.cs goes to B\Login.tstest.cs with its class updated to
        /// "Login".
        /// </summary>
        private void MoveNodes(List<FileBasedNode> filteredNodes, string targetPath, FolderNode targetNode)
        {
            string error = null;
            bool moved = false;
            List<string> dependentNodes = new List<string>();
            foreach (FileBasedNode fileNode in filteredNodes)
            {
                if (fileNode is TestNode)
                {
                    TestNode testNode = fileNode as TestNode;
                    dependentNodes.Add(Path.Combine(targetPath, fileNode.Filename));

                    _host.MoveControlledFile(fileNode.Repository, fileNode.FilePath, Path.Combine(targetPath, fileNode.Filename), out error);
                    // Sticks at true after any successful move, so one success among several
                    // failures still triggers the final refresh.
                    moved |= string.IsNullOrEmpty(error);

                    if (!string.IsNullOrEmpty(error))
                    {
                        MessageBoxes.ShowErrorDialog(error);
                        continue;
                    }
                    Test test = testNode.Test as Test;
                    if (test != null)
                    {
                        string sourcePath = Path.GetDirectoryName(fileNode.FilePath);
                        // The resource extension is taken from the test's current
                        // ResourceFilePath, and the source file is looked for next to the test
                        // under the test's base name.
                        string resourceDesignerExtension = Path.GetExtension(test.ResourceFilePath);

                        string sourceResourcePath = Path.Combine(sourcePath,
                            Path.GetFileNameWithoutExtension(fileNode.FilePath) + resourceDesignerExtension);

                        string destinationResourcePath = Path.Combine(targetPath, testNode.FriendlyName +
                            resourceDesignerExtension);

                        if (File.Exists(sourceResourcePath))
                        {
                            _host.MoveControlledFile(testNode.Repository, sourceResourcePath, destinationResourcePath);
                        }

                        if (testNode.CodeBehindPath != null)
                        {
                            string codeBehindPath = testNode.CodeBehindPath;
                            string destinationPath = Path.Combine(targetPath, fileNode.Filename +
                                Path.GetExtension(codeBehindPath));

                            if (File.Exists(codeBehindPath))
                            {
                                // the move operation creates one in the destination, but we
                                // need the actual one for the codebehind operations.
                                // We have to move twice
                                _host.MoveControlledFile(testNode.Repository, codeBehindPath, destinationPath);
                                // CodeBehindPath is updated before ReloadTest and UpdateClass, so
                                // the code service works on the moved file. When the code-behind
                                // is already missing on disk, the path is set to null instead.
                                testNode.CodeBehindPath = destinationPath;

                                _host.CodeService.ReloadTest(test);

                                _host.CodeService.UpdateClass(test,
                                    Path.GetFileNameWithoutExtension(Path.Combine(targetPath, fileNode.Filename)));
                            }
                            else
                            {
                                testNode.CodeBehindPath = null;
                            }
                        }
                    }
                }
                else if (fileNode is FolderNode)
                {
                    _host.MoveControlledDirectory(fileNode.Repository, fileNode.FilePath, Path.Combine(targetPath, fileNode.Filename), out error);
                    moved |= string.IsNullOrEmpty(error);
                    if (!string.IsNullOrEmpty(error))
                    {
                        MessageBoxes.ShowErrorDialog(error);
                    }
                }
            }

            // The refresh runs when at least one move succeeded. Failures were already shown to
            // the user.
            if (moved)
            {
                Orchestrator.Current.Project.RootNode.SmartRefresh(false);
            }
        }

        /// <summary>
        /// Ignores positions where the drop is impossible and leaves any existing highlight in
        /// place there. Otherwise it clears the previous highlight. Hovering a test highlights its
        /// parent folder, to match how PreviewDragEnded retargets drops on tests. prevTarget
        /// records the highlighted container for later removal.
        /// </summary>
        private void OnDropInfo(object sender, DragDropEventArgs e)
        {
            if (e.Options.Status == DragStatus.DropImpossible)
            {
                return;
            }

            if (this.prevTarget != null)
            {
                this.prevTarget.IsDragOver = false;
            }

            RadTreeViewItem dest = e.Options.Destination as RadTreeViewItem;

            if (dest == null)
            {
                return;
            }

            var test = dest.DataContext as TestNode;
            if (test != null)
            {
                dest.IsDragOver = false;
                dest.ParentItem.IsDragOver = true;
                this.prevTarget = dest.ParentItem;
            }
            else
            {
                dest.IsDragOver = true;
                this.prevTarget = dest;
            }
        }

        /// <summary>
        /// Restores every container that DragStarted blocked and removes the hover highlight as
        /// soon as a drop arrives.
        /// </summary>
        private void projectTreeView_PreviewDrop(object sender, DragEventArgs e)
        {
            foreach (var item in this.noDropItems)
            {
                item.IsDropAllowed = true;
            }

            this.noDropItems.Clear();

            if (this.prevTarget != null)
            {
                this.prevTarget.IsDragOver = false;
                this.prevTarget = null;
            }
        }

        private void projectTreeView_DragStarted(object sender, RadTreeViewDragEventArgs e)
        {
            // The parent container of each dragged item refuses drops, since dropping there would
            // not move anything. PreviewDrop switches these back on, and the list is re-enabled and
            // cleared on each new drag so no stale containers stay disabled.
            foreach (var noDropItem in this.noDropItems)
            {
                noDropItem.IsDropAllowed = true;
            }

            this.noDropItems.Clear();

            foreach (object item in e.DraggedItems)
            {
                // Top-level items have no parent container, so ParentItem is null for them and
                // nothing is blocked.
                var container = (item as FileBasedNode).TreeViewItem.ParentItem;
                if (container != null)
                {
                    // disable drag and drop when move not allowed
                    container.IsDropAllowed = false;
                    this.noDropItems.Add(container);
                }
            }
        }

        private void projectTreeView_PreviewEdited(object sender, RadTreeViewItemEditedEventArgs e)
        {
            try
            {
                if (e.NewValue is TestNode)
                {
                    TestNode node = e.NewValue as TestNode;
                    string parentDir = Path.GetDirectoryName(node.FilePath);
                }
                else if (e.NewValue is FolderNode)
                {
                    FolderNode node = e.NewValue as FolderNode;
                    string parentDir = Path.GetDirectoryName(node.FilePath);

                    List<TestNode> initialTestPaths = node.GetTestNodes();

                    foreach (TestNode testNode in initialTestPaths)
                    {
                        string initialTestPath = Path.GetDirectoryName(testNode.FilePath);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while inspecting the edited node cancels the rename. The event is
                // marked handled, and the selected node's edit is cancelled after the error is
                // shown.
                MessageBoxes.ShowErrorDialog("Unable to change the node name due to error: " + ex.Message);

                e.Handled = true;
                (this.projectTreeView.SelectedItem as FileBasedNode).TreeViewItem.CancelEdit();
            }
        }
    }

}
