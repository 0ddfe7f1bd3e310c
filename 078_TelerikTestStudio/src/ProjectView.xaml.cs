/*
 * Hosts a project workspace made of four panes (project tree, test lists, data sources and run
 * results) plus a property grid that follows the selection, and answers the ribbon's commands for
 * it. Initialize creates the panes, places them in the XAML containers and subscribes to host and
 * pane events; every field stays null until it runs, so it must come before any focus event or
 * command. Each pane's focus handler clears the other panes' selections and records the pane in
 * _focusedPane, which SelectedNode, EnableClipboard and CanExecute read. Ribbon commands enter
 * through the RoutedCommand overloads, which delegate to the ICommand forms; these match the
 * command and forward it to the tree, its controller, the host or the data helpers.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using System.Windows.Input;
using System.Diagnostics;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.EventArguments;
using System.ComponentModel.Design;
using System.Linq.Expressions;
using System.Security;
using System.Windows.Threading;
using ArtOfTest.Common.Design.Data;
using TestListExplorer = ArtOfTest.WebAii.Design.UI.TestLists.TestListExplorer;

namespace Telerik.TestStudio
{
    /// <summary>
    /// Interaction logic for ProjectView.xaml
    /// </summary>
    public partial class ProjectView : UserControl, IStandaloneView, ICommandHandler
    {
        /// <summary>
        /// The project tree pane; its Controller and ProjectModel supply the tree selection, the
        /// data selection and the cut or copied items that commands in this view act on.
        /// </summary>
        private ProjectExplorerView explorer;
        private TestListExplorer testListView;
        StandaloneHost _host;
        DataPane _dataPane;
        ResultsViewerControl resultsPane;
        /// <summary>
        /// Which pane last received focus. It starts as None, where SelectedNode is null, so
        /// clipboard, data edit and data delete commands stay disabled until a pane is focused.
        /// </summary>
        private Panes _focusedPane = Panes.None;

        public ProjectView()
        {
            // Builds the elements declared in XAML (the PANEL_ containers, PropertiesUI and the
            // dashboard grid columns); the panes themselves are created later in Initialize.
            InitializeComponent();            
        }

        public void Initialize(StandaloneHost host)
        {
            // Kept for later commands, which read SelectedProject, IsOnline and SchedulingManager
            // from it and call its save and settings methods.
            _host = host;
            
            // The current generation's panes: the project tree (its controller finds the host through the orchestrator),
            // the test lists' grid, the data sources (over the tree's model) and the results calendar.
            explorer = new ProjectExplorerView();
            testListView = new TestListExplorer();
            // The data pane is bound to the tree's own ProjectModel and shares its controller, so
            // both panes work on one model.
            _dataPane = new DataPane { DataContext = explorer.Controller.ProjectModel, Controller = explorer.Controller };
            resultsPane = new ResultsViewerControl();
            resultsPane.Initialize(host);
            PANEL_ProjectContainer.Content = explorer;
            PANEL_TestListContainer.Content = testListView;
            PANEL_DataListContainer.Content = _dataPane;
            PANEL_ResultsContainer.Content = resultsPane;

            // PreviewKeyDown tunnels, so Enter and Delete reach this handler before the tree's
            // child controls can consume them.
            explorer.PreviewKeyDown += new KeyEventHandler(explorer_PreviewKeyDown);

            host.ProjectSelected += new EventHandler<ProjectEventArgs>(projectExplorer_ProjectSelected);
            host.ProjectClosed += new EventHandler<ProjectClosedEventArg>(host_ProjectClosed);
            host.TestClosed += new EventHandler<TestEventArg>(host_TestClosed);
            host.TestDeleted += new EventHandler<DeleteTestEventArg>(host_TestDeleted);
            // The tree's selection is its model's LastSelectedItem.
            explorer.Controller.ProjectModel.PropertyChanged += (s, e) => projectExplorer_ItemSelected(s, e.PropertyName == "LastSelectedItem" ? explorer.Controller.ProjectModel.LastSelectedItem : null);
            explorer.GotFocus += new RoutedEventHandler(explorer_GotFocus);

            // The panes share one selection handler, so a selection in the project, test list or data pane drives the
            // property grid (a run selected in the results calendar is not shown there).
            host.TestListSelectionChanged += (s, e) => projectExplorer_ItemSelected(s, testListView.SelectedTestList);
            testListView.GotFocus += new RoutedEventHandler(testListView_GotFocus);

            // SelectionChanged is a routed event, so this catches changes bubbling from any
            // selector inside the data pane; only the first added item is shown, and a change that
            // adds nothing passes null and leaves the grid as it was.
            _dataPane.AddHandler(System.Windows.Controls.Primitives.Selector.SelectionChangedEvent, new SelectionChangedEventHandler((s, e) => projectExplorer_ItemSelected(s, e.AddedItems.Count > 0 ? e.AddedItems[0] : null)));
            _dataPane.GotFocus += new RoutedEventHandler(_dataPane_GotFocus);

            resultsPane.GotFocus += new RoutedEventHandler(resultsPane_GotFocus);
        }

        #region Selection handling

        /// <summary>
        /// Used to handle delete test and delete folder in Project Pane if they are selected 
        /// when user press Del key.
        /// </summary>
        void explorer_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Keys act on the model's last selected item rather than on the focused element;
            // events from a TextBox are skipped so typing during an inline rename is not taken as
            // a command.
            ProjectViewItemModelBase selected = explorer.Controller.ProjectModel.LastSelectedItem;
            if (selected != null && !(e.OriginalSource is TextBox))
            {
                //If selected item in Project Explorer is a test and not in Edit mode
                if (selected is ProjectViewLightTestItemModel)
                {
                    //Check for Enter key
                    if (Keyboard.Modifiers == ModifierKeys.None && e.Key == Key.Enter)
                    {
                        // Enter opens only tests and requires no modifier keys, so Ctrl+Enter or
                        // Shift+Enter pass through untouched.
                        explorer.Controller.OpenTest((ProjectViewLightTestItemModel)selected);
                    }
                    //Check for Del key
                    else if (Keyboard.Modifiers == ModifierKeys.None && e.Key == Key.Delete)
                    {
                        // The controller deletes its whole current selection, which may hold more
                        // items than the one checked here.
                        explorer.Controller.DeleteSelectedItems();
                    }
                }
                //If selected item in Project Explorer is a folder and not in Edit mode
                else if (selected is ProjectViewFolderItemModel && !(selected is ProjectViewProjectItemModel))
                {
                    //Check for Del key
                    if (Keyboard.Modifiers == ModifierKeys.None && e.Key == Key.Delete)
                    {
                        // The project node is excluded by the condition above, so pressing Delete
                        // with the project selected never reaches this call.
                        explorer.Controller.DeleteSelectedItems();
                    }
                }
            }
        }

        /// <summary>
        /// The SelectedNode depending on which pane has focus.
        /// </summary>
        object SelectedNode
        {
            // Returns null when no pane or the results pane is focused; for example, after the
            // data pane gets focus this yields the model's SelectedDataItem even if the tree still
            // has a LastSelectedItem.
            get
            {
                object node = null;

                if (_focusedPane == Panes.DataPane)
                {
                    node = explorer.Controller.ProjectModel.SelectedDataItem;
                }
                else if (_focusedPane == Panes.ProjectPane)
                {
                    node = explorer.Controller.ProjectModel.LastSelectedItem;
                }
                else if (_focusedPane == Panes.TestListPane)
                {
                    node = testListView.SelectedTestList;
                }

                return node;
            }
        }

        /// <summary>
        /// Each of the four focus handlers clears the selections of the other three panes, so at
        /// most one pane holds a selection that commands act on. GotFocus is routed, so focus
        /// moving between elements inside a pane raises it again.
        /// </summary>
        void _dataPane_GotFocus(object sender, RoutedEventArgs e)
        {
            testListView.ClearSelection();
            explorer.ClearSelection();
            resultsPane.ClearSelection();
            _focusedPane = Panes.DataPane;
        }

        void testListView_GotFocus(object sender, RoutedEventArgs e)
        {
            _dataPane.ClearSelection();
            explorer.ClearSelection();
            resultsPane.ClearSelection();
            _focusedPane = Panes.TestListPane;
        }

        void explorer_GotFocus(object sender, RoutedEventArgs e)
        {
            testListView.ClearSelection();
            resultsPane.ClearSelection();
            _dataPane.ClearSelection();
            _focusedPane = Panes.ProjectPane;
        }

        void resultsPane_GotFocus(object sender, RoutedEventArgs e)
        {
            testListView.ClearSelection();
            explorer.ClearSelection();
            _dataPane.ClearSelection();
            _focusedPane = Panes.ResultsPane;
        }

        public bool EnableClipboard
        {
            // True only when the project or data pane is focused and has a selection; None,
            // results and test list focus all give false.
            get
            {
                bool enable = true;

                // clipboard operations not allowed in result pane and test list pane 
                if (_focusedPane == Panes.ResultsPane || _focusedPane == Panes.TestListPane || SelectedNode == null)
                {
                    enable = false;
                }

                return enable;
            }
        }

        /// <summary>
        /// None is the value before any pane has received focus.
        /// </summary>
        private enum Panes
        {
            None,
            ProjectPane,
            TestListPane,
            DataPane,
            ResultsPane
        }

        #endregion

        #region ProjectExplorer event handlers
        void projectExplorer_ProjectSelected(object sender, ProjectEventArgs e)
        {
            FolderNode root = e.Project.RootNode as FolderNode;
        }

        void projectExplorer_ItemSelected(object sender, object node)
        {
            // A null node changes nothing, so the grid and header keep showing the previous
            // selection.
            if (node != null)
            {
                // The grid shows the selected item, and the header names it, for
                // example "Properties of 'Login'".
                PropertiesUI.propertyGrid1.SelectedObject = node;
                // Tree items give DisplayName and data items FriendlyName; every other node is
                // cast to FileBasedNode, so callers must pass one of these three kinds.
                string name = node is ProjectViewItemModelBase ? ((ProjectViewItemModelBase)node).DisplayName : node is DataItemModel ? ((DataItemModel)node).FriendlyName : ((FileBasedNode)node).FriendlyName;
                PANEL_PropertiesContainer.Header = string.Format("Properties of '{0}'", name);
            }
        }

        /// <summary>
        /// Sets the SelectedObject of the PropertyGrid to null when the project is closed.
        /// </summary>
        void host_ProjectClosed(object sender, ProjectClosedEventArg e)
        {
            PropertiesUI.propertyGrid1.SelectedObject = null;
        }

        /// <summary>
        /// Sets the SelectedObject of the PropertyGrid to null when the test is closed.
        /// </summary>
        void host_TestClosed(object sender, TestEventArg e)
        {
            // Compared by reference, so the grid clears only when it shows this very test object.
            if ((e.Test != null) && (e.Test == PropertiesUI.propertyGrid1.SelectedObject))
                PropertiesUI.propertyGrid1.SelectedObject = null;
        }

        /// <summary>
        /// Sets the SelectedObject of the PropertyGrid to null when the test is deleted.
        /// </summary>
        void host_TestDeleted(object sender, DeleteTestEventArg e)
        {
            // Compared by full path rather than by reference, so a different Test instance loaded
            // from the same file still clears the grid.
            if (PropertiesUI.propertyGrid1.SelectedObject is Test
                && ((Test)PropertiesUI.propertyGrid1.SelectedObject).GetFullPath().Equals(e.Test.GetFullPath()))
            {
                PropertiesUI.propertyGrid1.SelectedObject = null;
            }
        }
        #endregion

        #region HandleCommand Implementation
        /// <summary>
        /// The current command handler contract (ICommandHandler): routed to the older form below, with the
        /// command's source as its argument.
        /// </summary>
        public void HandleCommand(System.Windows.Input.RoutedCommand command, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // A null event args object is passed on as a null command argument.
            HandleCommand((System.Windows.Input.ICommand)command, e == null ? null : e.OriginalSource);
        }

        public bool CanExecute(System.Windows.Input.RoutedCommand command, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // The routed event args are not consulted; only the command decides.
            return CanExecute((System.Windows.Input.ICommand)command);
        }

        public void HandleCommand(ICommand icommand, object commandArgs)
        {
            // The command is compared with each ribbon command in turn; the first match runs, and
            // a command that matches none does nothing.
            RibbonUICommand rCommand = (RibbonUICommand)icommand;
            if (rCommand == RibbonCommands.ProjectOpenProject)
            {
                explorer.HandleCommand(ProjectExplorerCommands.OpenProject, null);
            }
            else if (rCommand == RibbonCommands.ProjectNewProject)
            {
                explorer.HandleCommand(ProjectExplorerCommands.CreateProject, null);
            }
            else if (rCommand == RibbonCommands.ProjectCloseProject)
            {
                explorer.HandleCommand(ProjectExplorerCommands.CloseProject, null);
            }
            else if (rCommand == RibbonCommands.ProjectSaveAll)
            {
                _host.SaveAllFilesAsync(true);
            }
            else if (rCommand == RibbonCommands.ProjectSaveAs)
            {
                explorer.HandleCommand(ProjectExplorerCommands.ProjectSaveAs, null);
            }
            else if (rCommand == RibbonCommands.ProjectExportVSProj)
            {
                //Select target Visual Studio version
                VSExportOptions options = new VSExportOptions();
                // Any result other than OK abandons the export without building anything.
                if (ModalWindow.Show(options, null) == System.Windows.Forms.DialogResult.OK)
                {

                    string project;
                    // On success the builder returns the new project file's path through project;
                    // it is then registered with the host, added as a child of the root node, and
                    // the root's source control status is recomputed before the launch is offered.
                    if (VSProjectBuilder.BuildVSProject(_host.SelectedProject.Name, _host.SelectedProject, options.SelectedVersion, out project))
                    {
                        _host.AddFile(project);
                        FileBasedNode node = new FileBasedNode((FileBasedNodeCollection)_host.SelectedProject.RootNode, project);
                        ((FileBasedNodeCollection)_host.SelectedProject.RootNode).Children.Add(node);
                        ((FileBasedNode)_host.SelectedProject.RootNode).SourceControlStatus = _host.UpdateSourceControlStatus(((FileBasedNode)_host.SelectedProject.RootNode).Repository, ((FileBasedNode)_host.SelectedProject.RootNode).FilePath);
                        if (MessageBoxes.ShowDialog("Visual Studio project created successfully in project folder! Would you like to launch the project in Visual Studio?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                        {
                            try
                            {
                                // The path is wrapped in quotes so a folder name containing spaces
                                // reaches the launched program as one argument; a failure to start
                                // is caught, logged and reported to the user.
                                System.Diagnostics.Process.Start("devenv", string.Format("\"{0}\"", project));
                            }
                            catch (Exception ex)
                            {
                                TraceInfo.Error.WriteLine("Trying to open DevEnv: " + ex);
                                MessageBoxes.ShowErrorDialog("Unable to open project in Visual Studio. Make sure VS is installed on the machine", System.Windows.Forms.MessageBoxButtons.OK);
                            }
                        }
                    }
                    else
                    {
                        MessageBoxes.ShowDialog("Failed to create the Visual Studio project. Check the log on the 'Help' tab for more info.", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    }
                }
            }
            else if (rCommand == RibbonCommands.ApplicationExit)
            {
                // Intentionally left blank.
            }
            else if (rCommand == RibbonCommands.SourceControlCheckIn)
            {
               explorer.Controller.HandleCommand(ProjectExplorerCommands.SourceControlTFSCheckIn, null);
            }
            else if (rCommand == RibbonCommands.SourceControlCheckOut)
            {
                explorer.Controller.HandleCommand(ProjectExplorerCommands.SourceControlTFSCheckOut, null);
            }
            else if (rCommand == RibbonCommands.SourceControlConnect)
            {
                explorer.Controller.HandleCommand(ProjectExplorerCommands.BindProjectToSourceControl, null);
            }
            else if (rCommand == RibbonCommands.SourceControlOpen)
            {
                explorer.HandleCommand(ProjectExplorerCommands.SourceControlOpenProject, null);
            }
            else if (rCommand == RibbonCommands.DataAdd)
            {
                // The generic add and the Excel add create the same kind of source.
                DataHelper.CreateData(TestDataType.Excel, _host);
            }
            else if (rCommand == RibbonCommands.DataAddExcel)
            {
                DataHelper.CreateData(TestDataType.Excel, _host);
            }
            else if (rCommand == RibbonCommands.DataAddCSV)
            {
                DataHelper.CreateData(TestDataType.CSVFile, _host);
            }
            else if (rCommand == RibbonCommands.DataAddXml)
            {
                DataHelper.CreateData(TestDataType.XmlFile, _host);
            }
            else if (rCommand == RibbonCommands.DataAddDataBase)
            {
                DataHelper.CreateData(TestDataType.DataBaseSource, _host);
            }
            else if (rCommand == RibbonCommands.DataBind)
            {
                explorer.HandleCommand(ProjectExplorerCommands.DataBindTest, null);
            }
            else if (rCommand == RibbonCommands.DataEdit)
            {
                // The data pane's controller checks the selected source out, and opens a .dbsrc file in the
                // connection editor and any other data file in its program.
                RibbonCommands.DataEdit.Execute(explorer.Controller.ProjectModel.SelectedDataItem, _dataPane);
            }
            else if (rCommand == RibbonCommands.DataDelete)
            {
                // Deletion runs only when the current selection is a data item; the grid and its
                // header are reset first so they no longer show the source being removed.
                if (SelectedNode is DataItemModel)
                {
                    //Remove properties of the file
                    PropertiesUI.propertyGrid1.SelectedObject = null;
                    PANEL_PropertiesContainer.Header = "Properties";

                    // The data pane's controller refuses a source that tests are bound to, asks, and deletes it.
                    RibbonCommands.DataDelete.Execute(SelectedNode, _dataPane);
                }
            }
            else if (rCommand == RibbonCommands.SettingsShow)
            {
                _host.Orchestrator.ShowUserSettingsConfigUI();
            }
            else if (rCommand == RibbonCommands.Cut || rCommand == RibbonCommands.Copy || rCommand == RibbonCommands.Paste)
            {
                // The project tree's controller cuts or copies its selected items, and pastes into the selected
                // folder (the project's root with none).
                explorer.Controller.HandleCommand(rCommand, null);
            }
            else if (rCommand == RibbonCommands.ProjectViewDashboard)
            {
                // A zero gripper width means the lists and results column is hidden. Showing sets
                // the gripper to 5 and the column to 200; hiding sets both to 0, and the host's
                // IsDashboardView flag follows the state.
                if (ListsAndResultsGripper.Width.Value == 0)
                {
                    ListsAndResultsGripper.Width = new GridLength(5);
                    ListsAndResults.Width = new GridLength(200);
                    this._host.IsDashboardView = true;

                }
                else
                {
                    ListsAndResultsGripper.Width = new GridLength(0);
                    ListsAndResults.Width = new GridLength(0);
                    this._host.IsDashboardView = false;
                }
            }
            else if (rCommand == RibbonCommands.ProjectAddNewTest)
            {
                explorer.HandleCommand(ProjectExplorerCommands.AddTest, null);
            }
            else if (rCommand == RibbonCommands.ProjectRefresh)
            {
                //Refresh the project
                explorer.Controller.ProjectModel.DataManager.LightProject.SmartRefresh(false);
            }
            else if (rCommand == RibbonCommands.ConnectProjectForScheduling)
            {
                // The tree's controller is passed so the scheduling manager works on the project
                // it holds.
                _host.SchedulingManager.ConnectProjectForScheduling(explorer.Controller);
            }
            else if (rCommand == RibbonCommands.ManageExecutionMachines)
            {
                _host.SchedulingManager.ShowRunResultManager();
            }
            else if (rCommand == RibbonCommands.TeamPulseOpen)
            {
                // The container is initialized with the host before it is shown in a 1000 by 800
                // modal window.
                TeamPulseContainer tpc = new TeamPulseContainer();
                tpc.Initialize(_host);
                ModalWindow.Show(tpc, 1000, 800, null);
            }
        }
        #endregion

        #region CanExecute Implementation
        /// <summary>
        /// Most entries only need a selected project. Data and clipboard entries also depend on the
        /// focused pane, and any command not listed falls through to true.
        /// </summary>
        public bool CanExecute(ICommand command)
        {
            if (command == RibbonCommands.SettingsShow
                || command == RibbonCommands.ProjectExportVSProj
                || command == RibbonCommands.ProjectSaveAll
                || command == RibbonCommands.ProjectRefresh
                || command == RibbonCommands.ProjectSaveAs)
            {
                if (_host.SelectedProject == null)
                    return false;
                else
                    return true;
            }
            else if (command == RibbonCommands.ProjectCloseProject)
            {
                if (_host.SelectedProject == null)
                    return false;
                else
                    return true;
            }
            else if (command == RibbonCommands.SourceControlConnect)
            {
                // Connect is offered only while the project is not online, and check in or out
                // only while it is, so with a project open exactly one of these two groups is
                // enabled.
                if (_host.SelectedProject == null ||_host.IsOnline)
                    return false;
                else
                    return true;
            }
            else if (command == RibbonCommands.SourceControlOpen)
            {
                // Opening from source control needs no loaded project.
                return true;
            }
            else if (command == RibbonCommands.SourceControlCheckIn
                || command == RibbonCommands.SourceControlCheckOut)
            {
                return _host.SelectedProject != null && _host.IsOnline;
            }
            else if (command == RibbonCommands.DataEdit
                   || command == RibbonCommands.DataDelete)
            {
                // Data edit and delete need the data pane focused as well as a selection in it,
                // because HandleCommand hands the selected source on.
                return _focusedPane == Panes.DataPane && SelectedNode != null;
            }
            else if (command == RibbonCommands.DataAdd)
            {
                return _host.SelectedProject != null;
            }
            else if (command == RibbonCommands.DataAddCSV)
            {
                return _host.SelectedProject != null;
            }
            else if (command == RibbonCommands.DataAddDataBase)
            {
                return _host.SelectedProject != null;
            }
            else if (command == RibbonCommands.DataAddExcel)
            {
                return _host.SelectedProject != null;
            }
            else if (command == RibbonCommands.DataAddXml)
            {
                return _host.SelectedProject != null;
            }
            else if (command == RibbonCommands.DataBind)
            {
                // Binding data needs the tree focused with a test selected; a folder or the
                // project node leaves it disabled.
                return _focusedPane == Panes.ProjectPane && SelectedNode is ProjectViewLightTestItemModel;
            }
            else if (command == RibbonCommands.ProjectViewDashboard)
            {
                return _host.SelectedProject != null;
            }
            else if (command == RibbonCommands.ProjectAddNewTest)
            {
                return _host.SelectedProject != null;
            }
            else if (command == RibbonCommands.Copy)
            {
                // Copy works in the project or data pane, but never on the project node itself.
                return EnableClipboard && !(SelectedNode is ProjectViewProjectItemModel);
            }
            else if (command == RibbonCommands.Paste)
            {
                // Clipboard formats are keyed by the full type name; holding either test data or
                // folder data is enough to enable Paste.
                // The project tree's controller keeps the cut or copied items.
                return EnableClipboard && explorer.Controller.FileOperationsContainer.AffectedItems.Count > 0;
            }
            else if (command == RibbonCommands.Cut)
            {
                // Cut does not use EnableClipboard and needs the tree focused, so an item in the
                // data pane can be copied but not cut.
                return _focusedPane == Panes.ProjectPane && (SelectedNode != null) && !(SelectedNode is ProjectViewProjectItemModel);
            }
            else if (command == RibbonCommands.ConnectProjectForScheduling)
            {
                return _host.SelectedProject != null;
            }
            else if (command == RibbonCommands.ManageExecutionMachines)
            {
                // Depends only on the scheduling server connection, not on a loaded project.
                return _host.SchedulingManager.IsConnectedToServer;
            }
            else if (command == RibbonCommands.TeamPulseOpen)
            {
                return _host.SelectedProject != null;
            }
            // Commands handled without a check of their own, such as ApplicationExit, are always
            // enabled.
            return true;
        }

        #endregion
    }
}
