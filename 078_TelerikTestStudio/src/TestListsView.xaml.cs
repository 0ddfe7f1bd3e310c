/*
 * Hosts the test lists screen: a list explorer in one panel and the tests of the selected list in
 * the other, both backed by one TestListManager created in Initialize. HandleCommand forwards most
 * ribbon commands to the explorer's controller. CanExecute decides availability from the manager's
 * selection, whether a list is running and the scheduling connection, and it updates tooltip
 * descriptions when it refuses. Settings are edited in a modal dialog that receives this view, and
 * UpdateTestListSettings writes the result to the selected list. Initialize must run before any
 * command handling.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.Common.Design.UI;
using TestListCommands = ArtOfTest.WebAii.Design.UI.TestLists.TestListCommands;
using TestListExplorer = ArtOfTest.WebAii.Design.UI.TestLists.TestListExplorer;

namespace Telerik.TestStudio
{
    /// <summary>
    /// Interaction logic for TestListsView.xaml
    /// </summary>
    public partial class TestListsView : UserControl, IStandaloneView, ICommandHandler
    {
        /// <summary>
        /// Set once in Initialize; supplies the selected project and the scheduling manager.
        /// </summary>
        StandaloneHost host;
        /// <summary>
        /// Shared by the tests pane and CanExecute. Its single and multiple selections decide which
        /// list commands are available.
        /// </summary>
        TestListManager testListManager;
        TestListTestsPane testsPane;
        TestListExplorer listsExplorer;

        /// <summary>
        /// Creates a new instance of the TestListsView.
        /// </summary>
        public TestListsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes this view with the given host.
        /// </summary>
        /// <param name="host">The StandaloneHost instance that hosts this view.</param>
        public void Initialize(StandaloneHost host)
        {
            this.host = host;

            // The manager is created first because the tests pane is initialized with it.
            testListManager = new TestListManager(host);
            testsPane = new TestListTestsPane();
            testsPane.Initialize(host, testListManager);
            // The lists' grid; its controller adds, edits, runs, aborts and schedules the lists, and its selection
            // reaches the manager through the host's TestListSelectionChanged.
            listsExplorer = new TestListExplorer();

            this.PANEL_TestsListContainer.Content = listsExplorer;
            this.PANEL_TestsContainer.Content = testsPane;
        }

        /// <summary>
        /// The current command handler contract (ICommandHandler): routed to the older form below, with the
        /// command's source as its argument.
        /// </summary>
        public void HandleCommand(System.Windows.Input.RoutedCommand command, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // A null event argument is passed on as a null command argument.
            HandleCommand((System.Windows.Input.ICommand)command, e == null ? null : e.OriginalSource);
        }

        public bool CanExecute(System.Windows.Input.RoutedCommand command, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // The event argument is not used, so availability depends only on the command.
            return CanExecute((System.Windows.Input.ICommand)command);
        }

        /// <summary>
        /// Maps each ribbon command to a command or method of the explorer's controller. The cast
        /// throws InvalidCastException for other ICommand types, and commands not listed are
        /// ignored.
        /// </summary>
        public void HandleCommand(System.Windows.Input.ICommand icommand, object commandArgs)
        {
            RibbonUICommand command = (RibbonUICommand) icommand;

            if (command == RibbonCommands.AddNewList)
            {
                listsExplorer.Controller.HandleCommand(TestListCommands.AddNewList, null);
            }
            else if (command == RibbonCommands.AddNewFilteredList)
            {
                listsExplorer.Controller.HandleCommand(TestListCommands.AddNewDynamicList, null);
            }
            else if (command == RibbonCommands.EditTestList)
            {
                listsExplorer.Controller.EditSelectedList();
            }
            else if (command == RibbonCommands.EditListSetting)
            {
                EditTestListSettings editTestListSettings = new EditTestListSettings();
                // Assumes a selected list, which CanExecute checks; with none, reading
                // TestList.Settings throws NullReferenceException. The dialog receives this view
                // along with the current settings.
                editTestListSettings.Initialize(this, testListManager.SelectedTestList.TestList.Settings);
                ModalWindow.Show(editTestListSettings, null);
            }
            else if (command == RibbonCommands.EditDeleteList)
            {
                listsExplorer.Controller.DeleteSelectedLists();
            }
            else if (command == RibbonCommands.EditCloneList)
            {
                listsExplorer.Controller.CloneSelectedLists();
            }
            else if (command == RibbonCommands.ExecuteRunList)
            {
                listsExplorer.Controller.HandleCommand(TestListCommands.RunList, null);
            }
            else if (command == RibbonCommands.ExecuteAbortExecution)
            {
                listsExplorer.Controller.HandleCommand(TestListCommands.AbortRun, null);
            }
            else if (command == RibbonCommands.ScheduleTestList)
            {
                listsExplorer.Controller.HandleCommand(TestListCommands.ScheduleList, null);
            }
        }

        /// <summary>
        /// Single-list commands need SelectedTestList, while multi-list commands need at least one
        /// entry in SelectedTestLists. On refusal, most branches rewrite the Description shown as
        /// the tooltip. Commands not listed return false.
        /// </summary>
        public bool CanExecute(ICommand icommand)
        {
            RibbonUICommand command = (RibbonUICommand)icommand;

            if (command == RibbonCommands.AddNewList)
            {
                if(host.SelectedProject == null)
                    return false;

                return true;
            }
            else if (command == RibbonCommands.AddNewFilteredList)
            {
                if (host.SelectedProject == null)
                    return false;
                return true;
            }
            else if (command == RibbonCommands.EditTestList)
            {
                if(testListManager.SelectedTestList == null)
                {
                    RibbonCommands.EditTestList.Description = "Select the TestList to edit.";
                    return false;
                }

                return true;
            }
            else if (command == RibbonCommands.EditListSetting)
            {
                if (testListManager.SelectedTestList == null)
                {
                    RibbonCommands.EditListSetting.Description = "Select the TestList to edit its settings.";
                    return false;
                }

                return true;
            }
            else if (command == RibbonCommands.EditDeleteList)
            {
                if(testListManager.SelectedTestLists.Count < 1)
                {
                    RibbonCommands.EditDeleteList.Description = "Select the TestList to delete.";
                    return false;
                }

                return true;
            }
            else if (command == RibbonCommands.EditCloneList)
            {
                if (testListManager.SelectedTestLists.Count < 1)
                {
                    RibbonCommands.EditCloneList.Description = "Select the TestList to clone.";
                    return false;
                }

                return true;
            }
            else if (command == RibbonCommands.ExecuteRunList)
            {
                if(testListManager.SelectedTestLists.Count < 1)
                {
                    RibbonCommands.ExecuteRunList.Description = "Select a TestList for local execution.";
                    return false;
                }

                return true;
            }
            else if (command == RibbonCommands.ExecuteAbortExecution)
            {
                // Abort is available only while the controller reports a running list.
                if (!listsExplorer.Controller.IsRunningTestList)
                {
                    return false;
                }
                return true;
            }
            else if (command == RibbonCommands.ScheduleTestList)
            {
                // The checks run in order, so with no server connection the tooltip names the
                // connection even when no lists exist.
                if (!host.SchedulingManager.IsConnectedToServer)
                {
                    RibbonCommands.ScheduleTestList.Description = 
                        "The project has to be connected to scheduling server: Project -> Scheduling.";
                    return false;
                }

                if(!testListManager.HasTestLists)
                {
                    RibbonCommands.ScheduleTestList.Description =
                        "Please create a test list to be able to schedule it for execution.";
                    return false;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Replaces the selected list's settings and starts an asynchronous save of its file. Like
        /// the settings command, it needs a selected list.
        /// </summary>
        internal void UpdateTestListSettings(ArtOfTest.WebAii.Core.Settings settings)
        {
            testListManager.SelectedTestList.TestList.Settings = settings;
            testListManager.SelectedTestList.SaveFileAsync();
        }

        internal void EnsureTestListsLoaded()
        {
            // Loads the lists only while AreListsLoaded is false, so later calls do nothing.
            if(!testListManager.AreListsLoaded)
                testListManager.LoadTestLists();
        }
    }
}
