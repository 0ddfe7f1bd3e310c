/*
 * Builds and caches the ribbon's commands, at most one object per CommandId value. Every public
 * static property calls EnsureCommand. On first use, EnsureCommand takes a lock and fills the
 * matching InternalCommands slot by calling GetUICommand. That method sets label, image,
 * description and any keyboard shortcut in one switch, asks SetCommandView for the tab from the
 * id's numeric band, and settles Title. Later reads of a property return the cached instance. The
 * enum's explicit starts (100, 200 through 800) count twice: each number is both the array index
 * and the tab selector, so every member must stay inside its band and below 900.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common.Design;
using Telerik.Windows.Controls;
using System.Windows.Input;

namespace ArtOfTest.Common.Design.UI
{
    /// <summary>
    /// This class exposes all supported ribbon commands
    /// </summary>
    public static class RibbonCommands
    {
        /// <summary>
        /// The enumeration of all supported commands
        /// </summary>
        internal enum CommandId
        {
            //project/test windows
            ProjectOpenProject,
            /// <summary>
            /// Members without an explicit value count on from the one before, starting at 0 for
            /// ProjectOpenProject. This first block therefore runs from 0 up to 30 (SavePane), and
            /// all of it lands on the Project tab, whatever heading it sits under.
            /// </summary>
            ProjectNewProject,
            ProjectCloseProject,
            ProjectSaveAll,
            ProjectSaveAs,
            ProjectExportVSProj,
            ProjectViewDashboard,
            ProjectRefresh,
            ProjectAddNewTest,
            /// <summary>
            /// ApplicationExit is 9; like the rest of this block it maps to the Project tab, and
            /// its switch case sets only Text.
            /// </summary>
            ApplicationExit,

            //source control
            SourceControlConnect,
            /// <summary>
            /// The source control members continue the count at 10 to 13 (SourceControlConnect is
            /// 10), so they share the Project tab rather than having a band of their own.
            /// </summary>
            SourceControlOpen,
            SourceControlCheckIn,
            SourceControlCheckOut,

            //Data sources
            DataAdd,
            /// <summary>
            /// Data source members take 14 (DataAdd) to 21 (DataDelete); the four DataAdd variants
            /// from 15 to 18 get 16-pixel images and no Description in the switch.
            /// </summary>
            DataAddExcel,
            DataAddXml,
            DataAddCSV,
            DataAddDataBase,
            DataBind,
            DataEdit,
            DataDelete,

            /// <summary>
            /// SettingsShow is 22, ConnectProjectForScheduling 23 and ManageExecutionMachines 24.
            /// ConnectProjectForScheduling is configured under the switch's Results region, but
            /// only its value decides the tab, so it shows on Project, not Results.
            /// </summary>
            SettingsShow,
            ConnectProjectForScheduling,
            ManageExecutionMachines,

            /// <summary>
            /// TeamPulseOpen is 25 and also maps to the Project tab.
            /// </summary>
            TeamPulseOpen,

            //source control (Git)
            SourceControlGitPull,
            /// <summary>
            /// SourceControlGitPull is 26 and SourceControlGitPush 27; neither gets an image in the
            /// switch.
            /// </summary>
            SourceControlGitPush,

            //data sources view, scheduling setup and the panes' save (the project explorer's)
            DataViewDataSources,
            /// <summary>
            /// These take 28 to 30. A member added here without a value would get 31 and stay on
            /// the Project tab. The block can grow up to 99; a member reaching 100 would share its
            /// value with RebindOpenedElements.
            /// </summary>
            SchedulingSetup,
            SavePane,

            //test lists
            AddNewList = 200,
            /// <summary>
            /// AddNewList = 200 restarts the count, so this block runs from 200 to 209 and
            /// SetCommandView sends all of it to TestLists.
            /// </summary>
            AddNewFilteredList,
            EditTestList,
            EditListSetting,
            EditDeleteList,
            EditCloneList,
            ExecuteRunList,
            ExecuteAbortExecution,
            ScheduleTestList,
            /// <summary>
            /// RunSelectedTests is 209, the last test list value; its switch case sits under the
            /// Results region, yet it maps to the TestLists tab.
            /// </summary>
            RunSelectedTests,

            //results
            AnalyzeSelectedRun = 300, //0.
            /// <summary>
            /// The results block runs from 300 (AnalyzeSelectedRun) to 316 (ResultSubmitBug);
            /// ClearAllResults here is 301.
            /// </summary>
            ClearAllResults,
            ClearSelectedResults,
            ReloadFromDisk,
            ReloadFromServer,
            PublishToSchedulingServer, //5
            ManageServerRunResults,
            NavigateBack,
            NavigateForward,             
            ExportToExcel,
            ExportToWord,
            ExportToTrx,
            ExportToTFSBuildServer, 
            ExportToHtml,
            ExportToXml,
            EmailResult,
            /// <summary>
            /// ResultSubmitBug closes the results band at 316, leaving 317 to 399 free for more
            /// result commands before the Help band starts at 400.
            /// </summary>
            ResultSubmitBug,

            //help
            HelpViewLog = 400,
            /// <summary>
            /// Help runs from 400 (HelpViewLog) to 409 (HelpDocs); HelpHowToVideos is 401.
            /// </summary>
            HelpHowToVideos,
            HelpForums,
            HelpSupportTicket,
            HelpGoBack,
            HelpGoForward,
            /// <summary>
            /// HelpStop is 406 and has no case in GetUICommand's switch, so its command goes only
            /// through the name, view and Title steps.
            /// </summary>
            HelpStop,
            HelpRefresh,
            HelpManageLicense,
            HelpDocs,


            //Welcome
            WelcomeView = 500,

            //commands
            Cut = 600,
            /// <summary>
            /// Cut, Copy and Paste are 600 to 602 and map to the Shared tab. Together with Open,
            /// New and Save All they are the six commands that receive a keyboard shortcut in the
            /// switch.
            /// </summary>
            Copy,
            Paste,

            /// <summary>
            /// The reports block runs from 700 to 703 and maps to the Reports tab.
            /// </summary>
            ReportsReloadFromServer = 700,
            ReportsReloadFromDisk,
            ReportsPngExport,
            ReportsHtmlExport,

            /// <summary>
            /// The 800 band maps to the Performance tab; these are now the highest values.
            /// </summary>
            PerformanceRunProfiler = 800,
            /// <summary>
            /// The Performance members run from 800 to 805. They all fall to the default branch of
            /// GetUICommand's switch, so they get no Text, image or description there.
            /// </summary>
            PerformanceCreateNewProfile,
            PerformanceShowMainProfile,
            PerformanceShowHistory,
            PerformanceCompareProfiles,
            /// <summary>
            /// PerformanceShowOptions is 805, the largest value, which is why 900 slots in
            /// InternalCommands suffice. RebindOpenedElements is declared after it with an explicit
            /// 100, so its position does not matter; a member appended after it without a value
            /// would get 101 and land on Record. A C# enum accepts duplicate values, but two
            /// members with one value would share one array slot, so whichever is requested first
            /// would be returned for both.
            /// </summary>
            PerformanceShowOptions,

            //elements explorer (the Record band)
            RebindOpenedElements = 100
        }

        /// <summary>
        /// Slots are indexed directly by the numeric CommandId value, so the array length must stay
        /// above the largest enum value. Performance currently ends at 805, so 900 leaves room for one
        /// full band of one hundred; a band at 900 or higher would overrun the array and would also
        /// miss every range in SetCommandView.
        /// </summary>
        private static readonly RibbonUICommand[] InternalCommands = new RibbonUICommand[900];

        /// <summary>
        /// Creates a fresh command for one id. It is private and is called only from EnsureCommand
        /// inside its lock, so each id's command is built once and then reused. A new id that needs
        /// a label, image or shortcut needs its own case in the switch below.
        /// </summary>
        private static RibbonUICommand GetUICommand(CommandId commandId)
        {
            // The command's name is the enum member's name, for example "ExportToTrx", and
            // typeof(WindowCommands) is passed as the second argument for every command. Commands
            // that share a Text, such as "Open" for ProjectOpenProject and SourceControlOpen,
            // remain distinct through this name.
            RibbonUICommand command =
                new RibbonUICommand(commandId.ToString(),
                                    typeof(WindowCommands));

            // The #region blocks only group cases for reading; the tab comes from the numeric
            // value through SetCommandView. ConnectProjectForScheduling (23) and
            // SourceControlGitPull (26) are configured under Results yet still land on the Project
            // tab.
            switch (commandId)
            {
                //Project Windows
                #region ProjectCommands
                case CommandId.Cut:
                    command.Text = "Cut";
                    command.ImageSource = "/Resources/Project/32/ProjectItemCut.png";
                    command.Description = "Cut the selected project item (test or folder)";
                    // Text must be assigned before AddKeyGesture, because that method builds Title
                    // from it; here Title becomes "Cut (Ctrl-x)". Swapping the two lines would
                    // format Title from whatever Text the constructor left.
                    AddKeyGesture(command, Key.X, ModifierKeys.Control, "(Ctrl-x)");
                    break;
                case CommandId.Copy:
                    command.Text = "Copy";
                    command.ImageSource = "/Resources/Project/32/ProjectItemCopy.png";
                    command.Description = "Copy the selected project item (test, folder, data or testlist)";
                    // Copy follows the same order as Cut, producing the title "Copy (Ctrl-c)";
                    // Paste below gives "Paste (Ctrl-v)".
                    AddKeyGesture(command, Key.C, ModifierKeys.Control, "(Ctrl-c)");
                    break;
                case CommandId.Paste:
                    command.Text = "Paste";
                    command.ImageSource = "/Resources/Project/32/ProjectItemPaste.png";
                    command.Description = "Paste the project item on the clipboards (test, folder, data or testlist)";
                    AddKeyGesture(command, Key.V, ModifierKeys.Control, "(Ctrl-v)");
                    break;
                case CommandId.ProjectOpenProject:
                    command.Text = "Open";
                    command.Description = "Open an existing project by selecting its folder on disk";
                    command.ImageSource = "/Resources/Project/32/ProjectOpenProject.png";
                    // The key and its display text "(Ctrl-o)" are passed separately, so both must
                    // be changed together if the shortcut changes.
                    AddKeyGesture(command, Key.O, ModifierKeys.Control, "(Ctrl-o)");
                    break;
                case CommandId.ProjectNewProject:
                    command.Text = "New";
                    command.Description = "Create a new test project";
                    command.ImageSource = "/Resources/Project/32/CreateNewProject.png";
                    // New Project takes Ctrl+N and ends with the title "New (Ctrl-n)".
                    AddKeyGesture(command, Key.N, ModifierKeys.Control, "(Ctrl-n)");
                    break;
                case CommandId.ProjectCloseProject:
                    command.Text = "Close";
                    command.Description = "Close currently opened project";
                    command.ImageSource = "/Resources/Project/32/ProjectCloseProject.png";

                    // Close adds no shortcut, so its Title is copied from Text after the switch.
                    break;
                case CommandId.ProjectSaveAll:
                    command.Text = "Save All";
                    command.ImageSource = "/Resources/Project/32/ProjectSave.png";
                    command.Description = "Save all project items";
                    // Only Save All has Ctrl+S. Save As, next, reuses the same image and
                    // description and differs only in Text and name.
                    AddKeyGesture(command, Key.S, ModifierKeys.Control, "(Ctrl-s)");
                    break;
                case CommandId.ProjectSaveAs:
                    command.Text = "Save As";
                    command.ImageSource = "/Resources/Project/32/ProjectSave.png";
                    command.Description = "Save all project items";
                    break;
                case CommandId.ProjectExportVSProj:
                    command.Text = "Export to Visual Studio";
                    command.Description = "Export the current project as a Visual Studio project (.vbproj or .csproj).";
                    // This image lies directly under /Resources rather than in a Project/32 folder
                    // like its neighbors.
                    command.ImageSource = "/Resources/VSLogo.png";
                    break;

                case CommandId.ApplicationExit:
                    // Exit sets only Text, with no image or description; Title becomes "Exit".
                    command.Text = "Exit";
                    break;

                #region SourceControl
                // The SourceControl region is nested inside the ProjectCommands region, matching
                // the enum, where these ids (10 to 13) share the Project band.
                case CommandId.SourceControlCheckIn:

                    command.Text = "Check-in";
                    command.ImageSource = "/Resources/Project/32/SourceControlCheckIn.png";
                    command.Description = "Check-in the selected project item";
                    break;
                case CommandId.SourceControlConnect:

                    // ConnectProjectForScheduling uses the same Text "Connect" and the same
                    // Project tab; the two commands differ only by name, image and description.
                    command.Text = "Connect";
                    command.Description = "Connects and adds this project to the source control repository";
                    command.ImageSource = "/Resources/Project/32/SourceControlConnect.png";
                    break;
                case CommandId.SourceControlOpen:

                    // The label "Open" is shared with ProjectOpenProject, which alone carries the
                    // Ctrl+O shortcut.
                    command.Text = "Open";
                    command.Description = "Open an existing project that currently exists in source control repository";
                    command.ImageSource = "/Resources/Project/32/SourceControlOpen.png";
                    break;
                case CommandId.SourceControlCheckOut:

                    command.Text = "Check-Out";
                    command.Description = "Check-out the selected project item from source control.";
                    command.ImageSource = "/Resources/Project/32/SourceControlCheckOut.png";
                    break;
                #endregion
                #region Data
                case CommandId.DataAdd:

                    command.Text = "Add";
                    command.Description = "Add a new data source to the project to be used to data drive a test";
                    command.ImageSource = "/Resources/Project/32/DataAdd.png";
                    break;
                case CommandId.DataBind:

                    command.Text = "Bind Test";
                    command.Description = "Data bind the selected test to an existing data source to be data driven";
                    command.ImageSource = "/Resources/Project/32/DataBind.png";
                    break;
                case CommandId.DataEdit:

                    command.Text = "Edit";
                    command.Description = "Edit the selected data source";
                    command.ImageSource = "/Resources/Project/32/DataEdit.png";
                    break;

                // The four DataAdd variants take images from a 16 folder instead of 32 and set no
                // Description; their Title is their Text, such as "Excel File".
                case CommandId.DataAddExcel:

                    command.Text = "Excel File";
                    // Unlike the other three variants, this path begins with an assembly segment
                    // ending in ";component", the WPF pack form that names the assembly holding
                    // the resource.
                    command.ImageSource = "/Telerik.TestStudio;component/Resources/Project/16/DataAddExcel.png";
                    break;
                case CommandId.DataAddXml:

                    command.Text = "XML File";
                    command.ImageSource = "/Resources/Project/16/DataAddXml.png";
                    break;
                case CommandId.DataAddCSV:

                    command.Text = "CSV File";
                    command.ImageSource = "/Resources/Project/16/DataAddCSV.png";
                    break;
                case CommandId.DataAddDataBase:

                    command.Text = "Database source";
                    command.ImageSource = "/Resources/Project/16/DataAddDataBase.png";
                    break;
                // SettingsShow sits in the Data region but has value 22, so it maps to the Project
                // tab.
                case CommandId.SettingsShow:

                    command.Text = "Show";
                    command.Description = "Show the project settings";
                    command.ImageSource = "/Resources/Project/32/SettingsShow.png";
                    break;
                case CommandId.DataDelete:

                    command.Text = "Delete";
                    command.ImageSource = "/Resources/Project/32/DataDelete.png";
                    command.Description = "Delete the selected data source";
                    break;

                #endregion
                case CommandId.ProjectViewDashboard:
                    command.Text = "Dashboard";
                    command.Description = "View the entire project dash board including latest results and test lists.";
                    command.ImageSource = "/Resources/Project/32/ProjectViewDashboard.png";
                    break;
                case CommandId.ProjectAddNewTest:
                    command.Text = "New Test";
                    command.Description = "Create a new test under selected folder";
                    command.ImageSource = "/Resources/Project/32/AddNewTest.png";
                    break;
                case CommandId.ProjectRefresh:
                    command.Text = "Refresh";
                    command.Description = "Refresh project files from disk";
                    // Refresh reuses the Help folder's HelpRefresh.png, the same file as the
                    // HelpRefresh command, so replacing that image changes both.
                    command.ImageSource = "/Resources/Help/32/HelpRefresh.png";
                    break;
                case CommandId.ManageExecutionMachines:
                    command.Text = "Machines";
                    command.ImageSource = "/Resources/Project/32/ManageExecutionMachines.png";
                    command.Description = "Manage machines for execution";
                    break;
                case CommandId.TeamPulseOpen:
                    command.Text = "Link";
                    command.ImageSource = "/Resources/TeamPulse/TeamPulseLogo.png";
                    command.Description = "Decompose and Link Acceptance Criteria from TeamPulse";
                    break;
                #endregion

                #region TestListCommands
                // Test list cases; their ids from 200 to 209 give them the TestLists tab.
                case CommandId.AddNewList:

                    command.Text = "List";
                    command.ImageSource = "/Resources/TestLists/32/AddNewList.png";
                    command.Description = "Add new test list to use to organize the execution of a group of test and determine execution order.";
                    break;
                case CommandId.AddNewFilteredList:

                    command.Text = "Dynamic List";
                    command.ImageSource = "/Resources/TestLists/32/AddNewFilteredList.png";
                    command.Description = "Add new test list that uses property filters to generate the list of tests rather an explicit test selection.";
                    break;
                case CommandId.EditTestList:

                    command.Text = "Edit List";
                    command.ImageSource = "/Resources/TestLists/32/EditTestList.png";
                    command.Description = "Edit the content of the currently selected test list";
                    break;
                case CommandId.EditListSetting:

                    command.Text = "Edit Settings";
                    command.ImageSource = "/Resources/TestLists/32/EditListSetting.png";
                    command.Description = "Edit the selected test list settings";
                    break;
                case CommandId.EditDeleteList:

                    command.Text = "Delete";
                    command.ImageSource = "/Resources/TestLists/32/EditDeleteList.png";
                    command.Description = "Delete the selected test list";
                    break;
                case CommandId.EditCloneList:

                    command.Text = "Clone";
                    command.ImageSource = "/Resources/TestLists/32/EditCloneList.png";
                    command.Description = "Clone the currently selected test list into a new and identical test list that you can modify";
                    break;
                case CommandId.ExecuteRunList:

                    command.Text = "Execute List";
                    command.ImageSource = "/Resources/TestLists/32/ExecuteRunList.png";
                    command.Description = "Execute the currently selected test list";
                    break;
                case CommandId.ExecuteAbortExecution:

                    command.Text = "Abort Run";
                    command.ImageSource = "/Resources/TestLists/32/ExecuteAbortExecution.png";
                    command.Description = "Abort execution of the currently executing test list";
                    break;

                #endregion

                #region Results

                // AnalyzeSelectedRun (300) opens the Results band. Cases further down this region
                // mix in ids from other bands, which keep their own tabs.
                case CommandId.AnalyzeSelectedRun:

                    command.Text = "Selected Run";
                    command.ImageSource = "/Resources/Results/32/AnalyzeRun.png";
                    command.Description = "Analyze the results of the currently selected run results";
                    break;
                case CommandId.ClearAllResults:

                    command.Text = "Delete All";
                    command.ImageSource = "/Resources/Results/32/ClearAllResults.png";
                    command.Description = "Delete all the run results contained in this project";
                    break;
                case CommandId.ClearSelectedResults:

                    command.Text = "Delete Selected";
                    command.ImageSource = "/Resources/Results/32/ClearSelectedResult.png";
                    command.Description = "Delete the currently selected run results";
                    break;
                case CommandId.ReloadFromDisk:

                    command.Text = "Reload";
                    command.ImageSource = "/Resources/Results/32/RefreshResultsFromStore.png";
                    command.Description = "Reload run results from disk";
                    break;
                // Despite its place here, ConnectProjectForScheduling is 23 and is shown on the
                // Project tab.
                case CommandId.ConnectProjectForScheduling:

                    command.Text = "Connect";
                    command.ImageSource = "/Resources/Results/32/ConfigureServer.png";
                    command.Description = "Connect this project to scheduling server";
                    break;
                // RunSelectedTests (209) maps to TestLists and sets no image.
                case CommandId.RunSelectedTests:

                    command.Text = "Run Selected";
                    command.Description = "Execute the selected test";
                    break;
                // The Git, data sources view, scheduling setup and pane save commands (26 to 30)
                // are configured here but map to the Project tab. Each sets only Text and
                // Description.
                case CommandId.SourceControlGitPull:

                    command.Text = "Pull";
                    command.Description = "Pull the latest changes of the project from the remote repository";
                    break;
                case CommandId.DataViewDataSources:

                    command.Text = "View Data Sources";
                    command.Description = "Show the project's data sources";
                    break;
                case CommandId.SchedulingSetup:

                    command.Text = "Setup";
                    command.Description = "Set up the scheduling server and its execution machines";
                    break;
                case CommandId.SavePane:

                    command.Text = "Save";
                    command.Description = "Save the changes of the selected pane";
                    break;
                case CommandId.SourceControlGitPush:

                    command.Text = "Push";
                    command.Description = "Push the committed changes of the project to the remote repository";
                    break;
                // ScheduleTestList is 208, so despite this region it carries the TestLists view.
                case CommandId.ScheduleTestList:

                    command.Text = "Schedule TestList";
                    command.ImageSource = "/Resources/Results/32/ScheduleRun.png";
                    command.Description = "Schedule a TestList for execution";
                    break;
                // Publish to Server and TFS Build Server share the PublishSelectedRun.png image
                // and differ in Text and Description.
                case CommandId.PublishToSchedulingServer:

                    command.Text = "Publish to Server";
                    command.ImageSource = "/Resources/Results/32/PublishSelectedRun.png";
                    command.Description = "Publish the currently selected run result to the scheduling server";
                    break;
                // Two pairs of commands share an image while sitting on different tabs.
                // ReloadFromServer (304) and ReportsReloadFromServer (700) share
                // RefreshResultsFromServer.png. ReloadFromDisk (303) and ReportsReloadFromDisk
                // (701) share RefreshResultsFromStore.png.
                case CommandId.ReloadFromServer:

                    command.Text = "Reload from Server";
                    command.ImageSource = "/Resources/Results/32/RefreshResultsFromServer.png";
                    command.Description = "Reload scheduled runs and run results from scheduling server";
                    break;
                case CommandId.ExportToTFSBuildServer:

                    command.Text = "TFS Build Server";
                    command.ImageSource = "/Resources/Results/32/PublishSelectedRun.png";
                    command.Description = "Publish the currently selected run result to the TFS build server to be associated with a specific product build";
                    break;
                // Manage Results, VS Result File, Excel and Word use the ";component" image form;
                // the other Results images use plain root-relative paths.
                case CommandId.ManageServerRunResults:

                    command.Text = "Manage Results";
                    command.ImageSource = "/Telerik.TestStudio;component/Resources/Results/32/ManageResults.png";
                    command.Description = "View/delete run results on the scheduling server";
                    break;
                case CommandId.ExportToTrx:

                    command.Text = "VS Result File";
                    command.ImageSource = "/Telerik.TestStudio;component/Resources/Results/32/trx32.png";
                    command.Description = "Export run result to VS test result .trx file";
                    break;
                case CommandId.ExportToExcel:

                    command.Text = "Excel";
                    command.ImageSource = "/Telerik.TestStudio;component/Resources/Results/32/ExportToExcel.png";
                    command.Description = "Export run result to Excel";
                    break;
                // HTML, XML, E-mail and Submit Bug set Text and Description but no image.
                case CommandId.ExportToHtml:

                    command.Text = "HTML";
                    command.Description = "Export the selected run results to HTML pages";
                    break;
                case CommandId.ExportToXml:

                    command.Text = "XML";
                    command.Description = "Export the selected run results to XML files";
                    break;
                case CommandId.EmailResult:

                    command.Text = "E-mail";
                    command.Description = "E-mail the selected run results";
                    break;
                case CommandId.ResultSubmitBug:

                    command.Text = "Submit Bug";
                    command.Description = "Submit a bug for the selected failed result";
                    break;
                case CommandId.ExportToWord:

                    command.Text = "Word";
                    command.ImageSource = "/Telerik.TestStudio;component/Resources/Results/32/ExportToWord.png";
                    command.Description = "Export run result to Word";
                    break;
                // "Back" and "Forward" are also the Text of HelpGoBack and HelpGoForward. These
                // result versions are 307 and 308 and map to Results; the Help ones, 404 and 405,
                // map to Help.
                case CommandId.NavigateBack:

                    command.Text = "Back";
                    command.ImageSource = "/Resources/Results/32/NavigateBack.png";
                    command.Description = "Navigate back during result analysis";
                    break;
                case CommandId.NavigateForward:

                    command.Text = "Forward";
                    command.ImageSource = "/Resources/Results/32/NavigateForward.png";
                    command.Description = "Navigate forward during result analysis";
                    break;

                #endregion
                #region Reports
                // Reports ids run from 700 to 703. This one is labeled "Load", while
                // ReloadFromServer on the Results tab is labeled "Reload from Server".
                case CommandId.ReportsReloadFromServer:

                    command.Text = "Load";
                    command.ImageSource = "/Resources/Results/32/RefreshResultsFromServer.png";
                    command.Description = "Loads the run results from scheduling server";
                    break;
                case CommandId.ReportsReloadFromDisk:

                    command.Text = "Reload";
                    command.ImageSource = "/Resources/Results/32/RefreshResultsFromStore.png";
                    command.Description = "Loads the run results from disk.";
                    break;
                case CommandId.ReportsPngExport:

                    // Both report export images use the ";component" form, while the two report
                    // reload images use plain paths.
                    command.Text = "Image";
                    command.ImageSource = "/Telerik.TestStudio;component/Resources/Reports/32/ExportToImage.png";
                    command.Description = "Exports the current report as an image";
                    break;
                case CommandId.ReportsHtmlExport:

                    command.Text = "Html";
                    command.ImageSource = "/Telerik.TestStudio;component/Resources/Reports/32/ExportToHtml.png";
                    command.Description = "Exports the current report as an HTML";
                    break;
                #endregion
                #region Help

                // HelpViewLog is exposed through the HelpEnableLogging property, so the property
                // name and the command name differ.
                case CommandId.HelpViewLog:

                    command.Text = "View Log";
                    command.ImageSource = "/Resources/Help/32/HelpViewLog.png";
                    command.Description = "View the application log";
                    break;
                case CommandId.HelpForums:

                    command.Text = "Community Forums";
                    command.ImageSource = "/Resources/Help/32/HelpForums.png";
                    command.Description = "Go to the online community forums";
                    break;
                case CommandId.HelpHowToVideos:

                    command.Text = "How-To Videos";
                    command.ImageSource = "/Resources/Help/32/HelpHowToVideos.png";
                    command.Description = "Go to the How-To videos online";
                    break;
                case CommandId.HelpSupportTicket:

                    command.Text = "Submit Support Ticket";
                    command.ImageSource = "/Resources/Help/32/HelpSupportTicket.png";
                    command.Description = "Submit a support ticket";
                    break;
                case CommandId.HelpDocs:

                    command.Text = "User Guide";
                    command.ImageSource = "/Resources/Help/32/HelpDocs.png";
                    command.Description = "Go to online user guide.";
                    break;
                // The Help back, forward, refresh and license cases set Text and image but no
                // Description.
                case CommandId.HelpGoBack:

                    command.Text = "Back";
                    command.ImageSource = "/Resources/Help/32/HelpGoBack.png";
                    break;
                case CommandId.HelpGoForward:

                    command.Text = "Forward";
                    command.ImageSource = "/Resources/Help/32/HelpGoForward.png";
                    break;
                case CommandId.HelpRefresh:

                    command.Text = "Refresh";
                    command.ImageSource = "/Resources/Help/32/HelpRefresh.png";
                    break;
                case CommandId.HelpManageLicense:

                    command.Text = "Manage";
                    command.ImageSource = "/Resources/Help/32/HelpManageLicense.png";
                    break;
                #endregion
                // Ids without a case arrive here and keep whatever the constructor set: HelpStop,
                // WelcomeView, RebindOpenedElements and the six Performance members. The view and
                // Title steps below still run for them.
                default:
                    break;
            }

            //find the command context and set it
            command.View = SetCommandView(commandId);

            // A command that received a shortcut keeps the Title AddKeyGesture built, such as
            // "Save All (Ctrl-s)"; one with no gestures gets its plain Text, for example "Delete
            // Selected".
            if (command.InputGestures.Count == 0)
                command.Title = command.Text;

            // EnsureCommand stores this instance in InternalCommands and hands the same object out
            // on every later request.
            return command;

        }

        /// <summary>
        /// Add an input gesture to a command
        /// </summary>
        /// <param name="command"></param>
        /// <param name="key"></param>
        /// <param name="modifier"></param>
        /// <param name="gestureString"></param>
        internal static void AddKeyGesture(RibbonUICommand command,
                                            Key key, ModifierKeys modifier, string gestureString)
        {
            // ModifierKeys.None selects the key-only KeyGesture constructor; every call in this
            // file passes Control, so here the else branch is the one taken.
            if (modifier == ModifierKeys.None)
                command.InputGestures.Add(new KeyGesture(key));
            else
                command.InputGestures.Add(new KeyGesture(key, modifier));

            // Title is overwritten on each call rather than extended, so a later call for a second
            // gesture replaces the first suffix. With an empty or null gestureString the gesture
            // is still added, but Title is just Text. For Text "Copy" and "(Ctrl-c)" the result is
            // "Copy (Ctrl-c)".
            if (!String.IsNullOrEmpty(gestureString))
                command.Title = string.Format("{0} {1}", command.Text, gestureString);
            else
                command.Title = command.Text;
        }

        #region Command properties
        /// <summary>
        /// Run the selected test with the profiler
        /// </summary>
        public static RibbonUICommand PerformanceRunProfiler
        {
            // The six Performance properties return commands from the default branch of the
            // switch, so this class sets no Text, image or description for them; their view is
            // still Performance.
            get { return EnsureCommand(CommandId.PerformanceRunProfiler); }
        }

        /// <summary>
        /// Configure the performance settings of the selected test
        /// </summary>
        public static RibbonUICommand PerformanceCreateNewProfile
        {
            get { return EnsureCommand(CommandId.PerformanceCreateNewProfile); }
        }

        /// <summary>
        /// Show the profile being viewed
        /// </summary>
        public static RibbonUICommand PerformanceShowMainProfile
        {
            get { return EnsureCommand(CommandId.PerformanceShowMainProfile); }
        }

        /// <summary>
        /// Show the test's profile history
        /// </summary>
        public static RibbonUICommand PerformanceShowHistory
        {
            get { return EnsureCommand(CommandId.PerformanceShowHistory); }
        }

        /// <summary>
        /// Compare a profile with the benchmark
        /// </summary>
        public static RibbonUICommand PerformanceCompareProfiles
        {
            get { return EnsureCommand(CommandId.PerformanceCompareProfiles); }
        }

        /// <summary>
        /// Show the performance options
        /// </summary>
        public static RibbonUICommand PerformanceShowOptions
        {
            get { return EnsureCommand(CommandId.PerformanceShowOptions); }
        }

        /// <summary>
        /// Open an existing test project
        /// </summary>
        public static RibbonUICommand ProjectOpenProject
        {
            // As with every property here, the first read builds the command and stores it. Later
            // reads return that same object, so changes other code makes to it persist.
            get { return EnsureCommand(CommandId.ProjectOpenProject); }
        }

        /// <summary>
        /// Create a new test project
        /// </summary>
        public static RibbonUICommand ProjectNewProject
        {
            get { return EnsureCommand(CommandId.ProjectNewProject); }
        }

        /// <summary>
        /// close current test project
        /// </summary>
        public static RibbonUICommand ProjectCloseProject
        {
            get { return EnsureCommand(CommandId.ProjectCloseProject); }
        }

        /// <summary>
        /// Save the project to file
        /// </summary>
        public static RibbonUICommand ProjectSaveAll
        {
            get { return EnsureCommand(CommandId.ProjectSaveAll); }
        }
        /// <summary>
        /// Save project to disk
        /// </summary>
        public static RibbonUICommand ProjectSaveAs
        {
            // Save As reads slot 4 and Save All slot 3, so they are separate objects even though
            // they share image and description.
            get { return EnsureCommand(CommandId.ProjectSaveAs); }
        }

        public static RibbonUICommand ProjectExportVSProj
        {
            get { return EnsureCommand(CommandId.ProjectExportVSProj); }
        }

        /// <summary>
        /// ApplicationExit reads slot 9 and is shown on the Project tab.
        /// </summary>
        public static RibbonUICommand ApplicationExit
        {
            get { return EnsureCommand(CommandId.ApplicationExit); }
        }
        
        public static RibbonUICommand DataViewDataSources
        {
            get { return EnsureCommand(CommandId.DataViewDataSources); }
        }

        public static RibbonUICommand SchedulingSetup
        {
            get { return EnsureCommand(CommandId.SchedulingSetup); }
        }

        public static RibbonUICommand SavePane
        {
            get { return EnsureCommand(CommandId.SavePane); }
        }

        public static RibbonUICommand ConnectProjectForScheduling
        {
            get { return EnsureCommand(CommandId.ConnectProjectForScheduling); }
        }

        public static RibbonUICommand ManageExecutionMachines
        {
            get { return EnsureCommand(CommandId.ManageExecutionMachines); }
        }

        #region Source Control
        /// <summary>
        /// Check the project in to source control
        /// </summary>
        public static RibbonUICommand SourceControlGitPull
        {
            get { return EnsureCommand(CommandId.SourceControlGitPull); }
        }

        public static RibbonUICommand SourceControlGitPush
        {
            get { return EnsureCommand(CommandId.SourceControlGitPush); }
        }

        /// <summary>
        /// Rebinds the elements of the opened tests after the element explorer adds a root of elements.
        /// </summary>
        public static RibbonUICommand RebindOpenedElements
        {
            // Reads slot 100, the one id SetCommandView sends to the Record tab.
            get { return EnsureCommand(CommandId.RebindOpenedElements); }
        }

        public static RibbonUICommand RunSelectedTests
        {
            // RunSelectedTests reads slot 209 and so carries the TestLists view.
            get { return EnsureCommand(CommandId.RunSelectedTests); }
        }

        public static RibbonUICommand SourceControlCheckIn
        {
            get { return EnsureCommand(CommandId.SourceControlCheckIn); }
        }

        /// <summary>
        /// Obtain current data from source control
        /// </summary>
        public static RibbonUICommand SourceControlCheckOut
        {
            get { return EnsureCommand(CommandId.SourceControlCheckOut); }
        }

        public static RibbonUICommand SourceControlConnect
        {
            get { return EnsureCommand(CommandId.SourceControlConnect); }
        }

        public static RibbonUICommand SourceControlOpen
        {
            get { return EnsureCommand(CommandId.SourceControlOpen); }
        }
        #endregion

        #region Data Commands
        public static RibbonUICommand DataAdd
        {
            // DataAdd reads slot 14, and its four variants below read 15 to 18; each is a separate
            // command object.
            get { return EnsureCommand(CommandId.DataAdd); }
        }

        public static RibbonUICommand DataAddExcel
        {
            get { return EnsureCommand(CommandId.DataAddExcel); }
        }

        public static RibbonUICommand DataAddXml
        {
            get { return EnsureCommand(CommandId.DataAddXml); }
        }

        public static RibbonUICommand DataAddCSV
        {
            get { return EnsureCommand(CommandId.DataAddCSV); }
        }

        public static RibbonUICommand DataAddDataBase
        {
            get { return EnsureCommand(CommandId.DataAddDataBase); }
        }


        public static RibbonUICommand DataBind
        {
            get { return EnsureCommand(CommandId.DataBind); }
        }

        public static RibbonUICommand DataEdit
        {
            get { return EnsureCommand(CommandId.DataEdit); }
        }

        public static RibbonUICommand SettingsShow
        {
            get { return EnsureCommand(CommandId.SettingsShow); }
        }

        #endregion

        #region Item commands
        /// <summary>
        /// Cut the currently selected project item
        /// </summary>
        public static RibbonUICommand Cut
        {
            // Cut, Copy and Paste read slots 600 to 602 and carry the Shared view along with their
            // Ctrl shortcuts.
            get { return EnsureCommand(CommandId.Cut); }
        }

        /// <summary>
        /// Copy the currently selected project item
        /// </summary>
        public static RibbonUICommand Copy
        {
            get { return EnsureCommand(CommandId.Copy); }
        }

        /// <summary>
        /// Paste the currently copied project item
        /// </summary>
        public static RibbonUICommand Paste
        {
            get { return EnsureCommand(CommandId.Paste); }
        }

        /// <summary>
        /// Delete the currently selected data source
        /// </summary>
        public static RibbonUICommand DataDelete
        {
            get { return EnsureCommand(CommandId.DataDelete); }
        }

        #endregion

        #region Project dashboard commands
        /// <summary>
        /// Show the project dashboard
        /// </summary>
        public static RibbonUICommand ProjectViewDashboard
        {
            get { return EnsureCommand(CommandId.ProjectViewDashboard); }
        }

        /// <summary>
        /// Add a new Test
        /// </summary>
        public static RibbonUICommand ProjectAddNewTest
        {
            get { return EnsureCommand(CommandId.ProjectAddNewTest); }
        }

        /// <summary>
        /// Refresh the current project from disk, showing any new test that
        /// had been added.
        /// </summary>
        public static RibbonUICommand ProjectRefresh
        {
            get { return EnsureCommand(CommandId.ProjectRefresh); }
        }
        #region TeamPulse and TFS
        public static RibbonUICommand TeamPulseOpen
        {
            get { return EnsureCommand(CommandId.TeamPulseOpen); }
        }
        #endregion

        #endregion

        #region TestList Commands
        public static RibbonUICommand AddNewList
        {
            // The test list properties read slots 200 to 208; RunSelectedTests, at 209, is exposed
            // in the Source Control region.
            get { return EnsureCommand(CommandId.AddNewList); }
        }

        public static RibbonUICommand AddNewFilteredList
        {
            get { return EnsureCommand(CommandId.AddNewFilteredList); }
        }

        public static RibbonUICommand EditTestList
        {
            get { return EnsureCommand(CommandId.EditTestList); }
        }

        public static RibbonUICommand EditListSetting
        {
            get { return EnsureCommand(CommandId.EditListSetting); }
        }

        public static RibbonUICommand EditCloneList
        {
            get { return EnsureCommand(CommandId.EditCloneList); }
        }

        public static RibbonUICommand EditDeleteList
        {
            get { return EnsureCommand(CommandId.EditDeleteList); }
        }

        public static RibbonUICommand ExecuteRunList
        {
            get { return EnsureCommand(CommandId.ExecuteRunList); }
        }

        public static RibbonUICommand ExecuteAbortExecution
        {
            get { return EnsureCommand(CommandId.ExecuteAbortExecution); }
        }

        public static RibbonUICommand ScheduleTestList
        {
            get { return EnsureCommand(CommandId.ScheduleTestList); }
        }

        #endregion

        #region Results Commands

        /// <summary>
        /// Analyze the selected Run
        /// </summary>
        public static RibbonUICommand AnalyzeSelectedRun
        {
            // The results properties read slots 300 to 316; for example ExportToTrx is 311 and
            // ResultSubmitBug 316.
            get { return EnsureCommand(CommandId.AnalyzeSelectedRun); }
        }

        /// <summary>
        /// Clear all run results
        /// </summary>
        public static RibbonUICommand ClearAllResults
        {
            get { return EnsureCommand(CommandId.ClearAllResults); }
        }
        /// <summary>
        /// Clear selected run results
        /// </summary>
        public static RibbonUICommand ClearSelectedResults
        {
            get { return EnsureCommand(CommandId.ClearSelectedResults); }
        }
        /// <summary>
        /// Reload results info from local disk
        /// </summary>
        public static RibbonUICommand ReloadFromDisk
        {
            get { return EnsureCommand(CommandId.ReloadFromDisk); }
        }
        /// <summary>
        /// Reload results from the scheduling server
        /// </summary>
        public static RibbonUICommand ReloadFromServer
        {
            get { return EnsureCommand(CommandId.ReloadFromServer); }
        }
        /// <summary>
        /// Publish the selected run result to the scheduling server
        /// </summary>
        public static RibbonUICommand PublishToSchedulingServer
        {
            get { return EnsureCommand(CommandId.PublishToSchedulingServer); }
        }

        public static RibbonUICommand ManageServerRunResults
        {
            get { return EnsureCommand(CommandId.ManageServerRunResults); }
        }

        public static RibbonUICommand ExportToExcel
        {
            get { return EnsureCommand(CommandId.ExportToExcel); }
        }

        public static RibbonUICommand ExportToWord
        {
            get { return EnsureCommand(CommandId.ExportToWord); }
        }

        public static RibbonUICommand ExportToTFSBuildServer
        {
            get { return EnsureCommand(CommandId.ExportToTFSBuildServer); }
        }

        public static RibbonUICommand ExportToTrx
        {
            get { return EnsureCommand(CommandId.ExportToTrx); }
        }
        /// <summary>
        /// Export the selected run results to HTML
        /// </summary>
        public static RibbonUICommand ExportToHtml
        {
            get { return EnsureCommand(CommandId.ExportToHtml); }
        }
        /// <summary>
        /// Export the selected run results to XML
        /// </summary>
        public static RibbonUICommand ExportToXml
        {
            get { return EnsureCommand(CommandId.ExportToXml); }
        }
        /// <summary>
        /// E-mail the selected run results (the parameter names the attachment type)
        /// </summary>
        public static RibbonUICommand EmailResult
        {
            get { return EnsureCommand(CommandId.EmailResult); }
        }
        /// <summary>
        /// Submit a bug for the selected failed result
        /// </summary>
        public static RibbonUICommand ResultSubmitBug
        {
            get { return EnsureCommand(CommandId.ResultSubmitBug); }
        }
        /// <summary>
        /// Navigate back during result analysis
        /// </summary>
        public static RibbonUICommand NavigateBack
        {
            get { return EnsureCommand(CommandId.NavigateBack); }
        }
        /// <summary>
        /// Navigate forward during result analysis
        /// </summary>
        public static RibbonUICommand NavigateForward
        {
            get { return EnsureCommand(CommandId.NavigateForward); }
        }

        #endregion

        #region Help Commands
        public static RibbonUICommand HelpEnableLogging
        {
            // The property is named HelpEnableLogging, but it returns the command with id and name
            // HelpViewLog, labeled "View Log".
            get { return EnsureCommand(CommandId.HelpViewLog); }
        }

        public static RibbonUICommand HelpSupportTicket
        {
            get { return EnsureCommand(CommandId.HelpSupportTicket); }
        }

        public static RibbonUICommand HelpHowToVideos
        {
            get { return EnsureCommand(CommandId.HelpHowToVideos); }
        }

        public static RibbonUICommand HelpForums
        {
            get { return EnsureCommand(CommandId.HelpForums); }
        }

        public static RibbonUICommand HelpStop
        {
            // HelpStop returns a command built without a switch case, so this class gives it no
            // Text or image.
            get { return EnsureCommand(CommandId.HelpStop); }
        }
        public static RibbonUICommand HelpGoBack
        {
            get { return EnsureCommand(CommandId.HelpGoBack); }
        }
        public static RibbonUICommand HelpGoForward
        {
            get { return EnsureCommand(CommandId.HelpGoForward); }
        }

        public static RibbonUICommand HelpRefresh
        {
            get { return EnsureCommand(CommandId.HelpRefresh); }
        }

        public static RibbonUICommand HelpManageLicense
        {
            get { return EnsureCommand(CommandId.HelpManageLicense); }
        }

        public static RibbonUICommand HelpDocs
        {
            get { return EnsureCommand(CommandId.HelpDocs); }
        }

        #endregion

        #region Report commands
        public static RibbonUICommand ReportsReloadFromServer
        {
            // The report properties read slots 700 to 703, all carrying the Reports view.
            get { return EnsureCommand(CommandId.ReportsReloadFromServer); }
        }
        public static RibbonUICommand ReportsReloadFromDisk
        {
            get { return EnsureCommand(CommandId.ReportsReloadFromDisk); }
        }
        public static RibbonUICommand ReportsPngExport
        {
            get { return EnsureCommand(CommandId.ReportsPngExport); }
        }
        public static RibbonUICommand ReportsHtmlExport
        {
            get { return EnsureCommand(CommandId.ReportsHtmlExport); }
        }
        #endregion

        #endregion

        /// <summary>
        /// Given a range of commands, figure out what tab/UIWindows we need to assign
        /// it to.
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        private static UIWindowsContext SetCommandView(CommandId command)
        {

            // Ranges follow the enum's numbering bands: below 100 is Project, below 200 is Record,
            // and so on up to below 800 for Reports and below 900 for Performance. For example, ExecuteRunList is 206, which is
            // at least 200 and below 300, so it maps to TestLists. Explicit values such as
            // AddNewList = 200 pin each band, so new members must go after the right band start.
            if ((int)command < 100)
                return UIWindowsContext.Project;
            // RebindOpenedElements (100) is the one CommandId member between 100 and 199.
            if ((int)command < 200)
                return UIWindowsContext.Record;
            // Each test needs only an upper bound because the checks run in ascending order;
            // testing below 900 first, for instance, would send every id to Performance.
            if ((int)command < 300)
                return UIWindowsContext.TestLists;
            // 300 to 399 is Results, for example PublishToSchedulingServer at 305.
            if ((int)command < 400)
                return UIWindowsContext.Results;
            // 400 to 499 is Help, for example HelpDocs at 409.
            if ((int)command < 500)
                return UIWindowsContext.Help;
            // 500 to 599 is Welcome, which only WelcomeView (500) uses.
            if ((int)command < 600)
                return UIWindowsContext.Welcome;
            // 600 to 699 is Shared, holding Cut, Copy and Paste (600 to 602).
            if ((int)command < 700)
                return UIWindowsContext.Shared;
            // 700 to 799 is Reports, for example ReportsPngExport at 702.
            if ((int)command < 800)
                return UIWindowsContext.Reports;
            // 800 to 899 is Performance, whose members take 800 to 805.
            if ((int)command < 900)
                return UIWindowsContext.Performance;

            // Only values of 900 or more reach this line. EnsureCommand would already have failed
            // on the array index for those, so from that path this throw is not reached.
            throw new Exception("Unrecognized command range: " + command.ToString());

        }

        /// <summary>
        /// Returns the cached command for an id, building it on first request. Every public
        /// property goes through here. Being internal, it can also reach ids without a property,
        /// such as WelcomeView.
        /// </summary>
        internal static RibbonUICommand EnsureCommand(CommandId commandId)
        {
            // One lock on the array's SyncRoot guards all slots, so two threads asking for the
            // same id at once cannot both build it; builds for different ids also wait on each
            // other.
            lock (InternalCommands.SyncRoot)
            {
                // The numeric value is the index; for example ExportToTrx (311) uses slot 311. A
                // value of 900 or more throws IndexOutOfRangeException here. A slot that is
                // already filled is never rebuilt.
                if (InternalCommands[(int)commandId] == null)
                    InternalCommands[(int)commandId] = GetUICommand(commandId);
            }
            // This read happens after the lock is released. Nothing shown clears a slot, so it
            // returns the instance stored above or by an earlier call.
            return InternalCommands[(int)commandId];

        }

        /// <summary>
        /// Counts the names an enum declares, not its largest value. For CommandId that is 83 names
        /// while the values reach 805, so this count cannot size InternalCommands. Two names
        /// sharing one value would both be counted.
        /// </summary>
        private static int CountCommands(Type enumType)
        {
            return Enum.GetNames(enumType).Length;
        }
    }
}
