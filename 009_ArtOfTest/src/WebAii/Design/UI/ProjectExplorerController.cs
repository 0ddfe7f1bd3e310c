/*
 * Drives the project explorer tree and its data-source pane. Ribbon and context-menu commands
 * reach HandleCommand, which dispatches them to private helpers. CanExecuteCommand answers the
 * matching enable queries from the selection, the project state and the source-control session.
 * The helpers map tree item models to light project elements and pass the work to the project's
 * data manager, the host and the source-control provider. Deletion, exclusion and test loading run
 * on pool threads and marshal UI events back through the view's dispatcher. Cut, copy and paste
 * share one file-operation container, and a flag raised while the data-source pane is open
 * redirects commit and get-latest to the selected data item.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.SourceControl;
using ArtOfTest.Common.Design.Data;
using System.Windows.Forms;
using Telerik.Licensing;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.ProjectModel;
using System.Threading.Tasks;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using System.Windows.Interop;
using System.IO;
using Autofac;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Reporting;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.SourceControl;
using ArtOfTest.WebAii.Design.UI.Filtering.Tests;
using ArtOfTest.WebAii.Design.UI.OutputPanel;
using RibbonCommands = ArtOfTest.Common.Design.UI.RibbonCommands;
using ModalWindow = ArtOfTest.Common.Design.UI.ModalWindow;
using ServerFolder = ArtOfTest.WebAii.Design.UI.SourceControl.ServerFolder;
using Window = System.Windows.Window;
using Telerik.TestingFramework.Interop.Win32.NativeDialogs;
using Telerik.TestStudio.BaseUI.Common;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Application = System.Windows.Application;
using Tuple = System.Tuple;
using System.Windows.Interactivity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using Telerik.TestStudio.Core.Common;

namespace ArtOfTest.WebAii.Design.UI
{
    public class ProjectExplorerController
    {
        /// <summary>
        /// Resolved from the host's application container on the first read of ProjectModel and
        /// cached afterwards; it stays null while no host exists.
        /// </summary>
        private ProjectViewModel projectModel;
        /// <summary>
        /// Supplies the tree grid and the dispatcher that background work uses to reach the UI
        /// thread; it must be assigned through ControlView before any command touches the tree.
        /// </summary>
        private ProjectExplorerView controlView;
        /// <summary>
        /// Acts as the clipboard for cut and copy. It holds the operation and the affected item
        /// models until a cut is pasted or a project is closed or opened.
        /// </summary>
        private FileOperationContainer fileOperationsContainer;
        /// <summary>
        /// True only while the modal data-source pane from ShowDataSources is open. During that
        /// time commit and get-latest act on the selected data item instead of the tree selection.
        /// </summary>
        private bool isDataSourcesViewOpened;

        public ProjectExplorerView ControlView
        {
            get
            {
                return controlView;
            }
            set
            {
                controlView = value;
            }
        }

        /// <summary>
        /// A public delegate field that is invoked with the null-conditional operator, so having no
        /// subscriber is allowed.
        /// </summary>
        public Action ProjectClosed;
        internal IUserInteractionService InteractionService
        {
            // Resolved from the scoped container on every access rather than cached; it throws
            // when Host is null.
            get { return Host.ScopedContainer.Resolve<IUserInteractionService>(); }
        }

        public ProjectViewModel ProjectModel
        {
            get
            {
                // The lookup is retried on every read until a host exists. Once resolved, the
                // instance is kept even if the host later changes.
                if (projectModel == null)
                {
                    if (Host != null)
                    {
                        projectModel = Host.AppContainer.Resolve<ProjectViewModel>();
                    }
                }
                return projectModel;
            }
        }

        public StandaloneHost Host
        {
            get
            {
                // Null when no orchestrator exists; the as-cast also yields null when the current
                // UI project is not a StandaloneHost.
                if (Orchestrator.Current == null)
                {
                    return null;
                }

                return Orchestrator.Current.UIProject as StandaloneHost;
            }
        }

        public FileOperationContainer FileOperationsContainer
        {
            get
            {
                // Created on first use and never replaced here; ClearContainer empties it in
                // place, so one instance serves the controller's whole lifetime.
                if (fileOperationsContainer == null)
                {
                    fileOperationsContainer = new FileOperationContainer();
                }

                return fileOperationsContainer;
            }
        }

        #region Command Handling

        /// <summary>
        /// Dispatches one routed command by comparing it against the known command objects by
        /// reference. The event parameter is cast per branch to a folder path string, a TestType, a
        /// SourceControlType, a browser name or a data item model. An exception thrown
        /// synchronously is traced and also reported through the license manager; failures inside
        /// continuations started here are not caught by this block.
        /// </summary>
        public void HandleCommand(ICommand command, ExecutedRoutedEventArgs e)
        {
            object commandArgs = e != null ? e.Parameter : null;

            if (command == null)
            {
                return;
            }

            try
            {
                // Returns before e.Handled is set, so a command issued during a load keeps routing
                // to other handlers.
                if (ProjectModel.IsProjectLoading)
                {
                    return;
                }

                if (e != null)
                {
                    // Marked handled up front; the final else resets the flag, so only unmatched
                    // commands continue routing.
                    e.Handled = true;
                }

                if (command == ProjectExplorerCommands.RenameCodeFile || command == ProjectExplorerCommands.RenameTest ||
                    command == ProjectExplorerCommands.RenameFolder || command == ProjectExplorerCommands.RenameProject)
                {
                    // All rename commands share inline editing. Focusing the grid first makes the
                    // grid's BeginEdit command act on the grid's current row.
                    ControlView._testsListView.Focus();
                    RadGridViewCommands.BeginEdit.Execute(null);
                }
                else if (command == ProjectExplorerCommands.CreateProject)
                {
                    CreateProject((string)commandArgs);
                }
                else if (command == ProjectExplorerCommands.ProjectSaveAs)
                {
                    SaveAsProject();
                }
                else if (command == ProjectExplorerCommands.OpenProject)
                {
                    // skipSaving is true, so an open project is closed without asking about
                    // unsaved files.
                    OpenProjectAsync((string)commandArgs, false, skipSaving:true);
                }
                else if (command == ProjectExplorerCommands.OpenSampleProject)
                {
                    // A null folder makes OpenProject show the folder picker.
                    OpenProject(null);
                }
                else if (command == ProjectExplorerCommands.BuildProject)
                {
                    // Saves every file first. The continuation runs on a pool thread, so the build
                    // is marshalled back with Dispatcher.Invoke. The parameter is a string read
                    // with bool.Parse. "True" builds with true as the second argument. "False"
                    // passes false only when the last selected item is in development, and true
                    // otherwise, including when nothing is selected.
                    Host.SaveAllFilesAsync(true).ContinueWith(t =>
                    {
                        ControlView.Dispatcher.Invoke(() =>
                        {
                            if (bool.Parse((string)commandArgs))
                            {
                                //Build All
                                Host.BuildProject(Host.SelectedProject, true);
                            }
                            else
                            {
                                //Build Current
                                Host.BuildProject(Host.SelectedProject, ProjectModel.LastSelectedItem != null ? !ProjectModel.LastSelectedItem.InDevelopment : true);
                            }
                        });
                    });
                }
                else if (command == ProjectExplorerCommands.BuildAll)
                {
                    // Uses the same save-then-build sequence, but always passes false as the
                    // second BuildProject argument.
                    Host.SaveAllFilesAsync(true).ContinueWith(t =>
                    {
                        ControlView.Dispatcher.Invoke(() =>
                        {
                            Host.BuildProject(Host.SelectedProject, false);
                        });
                    });
                }
                else if (command == ProjectExplorerCommands.OpenFiles)
                {
                    OpenFiles();
                }
                else if (command == ProjectExplorerCommands.AddTest)
                {
                    // Null when no folder can serve as the target; otherwise the new test opens
                    // immediately without being awaited.
                    var test = CreateNewTest((TestType)commandArgs);
                    if (test != null)
                    {
                        this.ProjectModel.DataManager.ProjectModule.OpenTestAsync(test.Id);
                    }
                }
                else if (command == ProjectExplorerCommands.CreateCodeFile)
                {
                    // Null when the language prompt is cancelled or no target folder exists.
                    // BeginEdit on the grid is called in both cases.
                    var lightCf = CreateNewCodeFile();
                    if (lightCf != null)
                    {
                        OpenCodeFile(new ProjectViewLightCodeFileItemModel(lightCf));
                    }

                    ControlView._testsListView.BeginEdit();
                }
                else if (command == ProjectExplorerCommands.AddExistingTest)
                {
                    // Null when the file dialog is cancelled or the chosen file fails validation.
                    var lightTest = ImportTest();
                    if (lightTest != null)
                    {
                        this.ProjectModel.DataManager.ProjectModule.OpenTestAsync(lightTest.Id);
                    }
                }
                else if (command == ProjectExplorerCommands.ImportProjectSettings)
                {
                    ImportProjectSettings();
                }
                else if (command == ProjectExplorerCommands.AddExistingCodeFile)
                {
                    var lightCf = ImportCodeFile();
                    if (lightCf != null)
                    {
                        OpenCodeFile(new ProjectViewLightCodeFileItemModel(lightCf));
                    }
                }
                else if (command == ProjectExplorerCommands.CreateFolder)
                {
                    CreateNewFolder();
                }
                else if (command == ProjectExplorerCommands.OpenFolderInWindowsExplorer)
                {
                    OpenFolderInWindowsExplorer();
                }
                else if (command == ProjectExplorerCommands.ShowFileInWindowsExplorer)
                {
                    ShowFileInWindowsExplorer();
                }
                else if (command == ProjectExplorerCommands.PreviewTestProperties)
                {
                    PreviewTestProperties();
                }
                else if (command == ProjectExplorerCommands.CloseProject)
                {
                    // ProjectClosed fires on the UI thread, and only when the user did not cancel
                    // the save prompt.
                    CloseProjectAsync().ContinueWith(t =>
                    {
                        if (t.Result)
                        {
                            ProjectClosed?.Invoke();
                        }
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                }
                else if (command == ProjectExplorerCommands.SourceControlOpenProject)
                {
                    OpenSourceControlledProject((SourceControlType)commandArgs);
                }
                else if (command == ProjectExplorerCommands.BindProjectToSourceControl)
                {
                    // A null parameter selects the enum's default value, the member equal to zero.
                    SourceControlType selectType = commandArgs == null
                        ? default(SourceControlType)
                        : (SourceControlType)commandArgs;
                    BindProjectToSourceControl(selectType);
                }
                else if (command == ProjectExplorerCommands.SourceControlGitCommit || command == ProjectExplorerCommands.SourceControlTFSCheckIn)
                {
                    // The Git commit and TFS check-in commands serve both views. While the
                    // data-source pane is open, only its selected data item is committed.
                    if (isDataSourcesViewOpened)
                    {
                        // The command's display text is passed on to the comment dialog.
                        CommitDataItems((((ICommand) command as RoutedUICommand).Text));
                    }
                    else
                    {
                        CommitSelectedItems((((ICommand) command as RoutedUICommand).Text));
                    }
                }
                else if (command == ProjectExplorerCommands.SourceControlGitBranch)
                {
                    ShowBranchManagementDialog(((ICommand) command as RoutedUICommand).Text);
                }
                else if (command == RibbonCommands.SourceControlGitPush)
                {
                    PushCommitedChanges();
                }                
                else if (command == ProjectExplorerCommands.SourceControlTFSCheckOut)
                {
                    TfsCheckOutSelectedItems();
                }
                else if (command == ProjectExplorerCommands.AddItemToSourceControl)
                {
                    TfsAddSelectedItems();
                }
                else if (command == ProjectExplorerCommands.SourceControlTFSGetLatest || command == RibbonCommands.SourceControlGitPull)
                {
                    if (isDataSourcesViewOpened)
                    {
                        // CanGetLatest requires a selected data item in this mode, so
                        // SelectedDataItem is expected to be set here.
                        GetLatestVersion(new List<LightProjectElement>() { ProjectModel.SelectedDataItem.DataItem });
                    }
                    else
                    {
                        GetLatestVersion();
                    }
                }
                else if (command == ProjectExplorerCommands.SourceControlRevert || command == ProjectExplorerCommands.SourceControlGitDiscard)
                {
                    RevertItemChange();
                }
                else if (command == ProjectExplorerCommands.SourceControlDisconnect)
                {
                    Host.SelectedProject.DataManager.DisconnectProject();
                }
                else if (command == ProjectExplorerCommands.SourceControlRemoveBinding)
                {
                    Host.RemoveSourceControlBinding();
                }
                else if (command == RibbonCommands.Cut)
                {
                    CopyCutSelectedItems(FileOperations.Cut);
                }
                else if (command == RibbonCommands.Copy)
                {
                    CopyCutSelectedItems(FileOperations.Copy);
                }
                else if (command == RibbonCommands.Paste)
                {
                    PasteContainerItems();
                }
                else if (command == RibbonCommands.DataAdd)
                {
                    // DataAdd and DataAddExcel both create an Excel data source.
                    DataHelper.CreateData(TestDataType.Excel, Host);
                }
                else if (command == RibbonCommands.DataAddExcel)
                {
                    DataHelper.CreateData(TestDataType.Excel, Host);
                }
                else if (command == RibbonCommands.DataAddCSV)
                {
                    DataHelper.CreateData(TestDataType.CSVFile, Host);
                }
                else if (command == RibbonCommands.DataAddXml)
                {
                    DataHelper.CreateData(TestDataType.XmlFile, Host);
                }
                else if (command == RibbonCommands.DataAddDataBase)
                {
                    DataHelper.CreateData(TestDataType.DataBaseSource, Host);
                }
                else if (command == ProjectExplorerCommands.DataBindTest)
                {
                    this.BindTest();
                }
                else if (command == ProjectExplorerCommands.UnbindTest)
                {
                    UnbindTest();
                }
                else if (command == RibbonCommands.DataViewDataSources)
                {
                    ShowDataSources();
                }
                else if (command == RibbonCommands.DataDelete)
                {
                    DeleteDataSourceItem(commandArgs);
                }
                else if (command == RibbonCommands.DataEdit)
                {
                    DataEdit(commandArgs);
                }
                else if (command == ProjectExplorerCommands.DeleteTest || command == ProjectExplorerCommands.DeleteFolder || command == ProjectExplorerCommands.DeleteItems || command == ProjectExplorerCommands.DeleteCodeFile)
                {
                    DeleteSelectedItems();
                }
                else if (command == ProjectExplorerCommands.UsedByTest)
                {
                    UsedByTest();
                }
                else if (command == ProjectExplorerCommands.RunTest || command == RibbonCommands.RunSelectedTests)
                {
                    // A non-null parameter is the chosen browser. It is tracked and passed as the
                    // only execution argument; null runs with no arguments.
                    string[] args = null;
                    if (commandArgs != null)
                    {
                        args = new string[] { commandArgs.ToString() };
                        Tracking.Utils.TrackBrowserSelection("ProjectTab", "BrowserSelectionDropDownExe", args[0]);
                    }

                    RunSelectedTests(args);
                }
                else if (command == ProjectExplorerCommands.RecordInTest)
                {
                    RecordInSelectedTest();
                }
                else if (command == ProjectExplorerCommands.InDevelopment)
                {
                    ChangeInDevelopmentState(true);
                }
                else if (command == ProjectExplorerCommands.RemoveInDevelopment)
                {
                    ChangeInDevelopmentState(false);
                }
                else if (command == ProjectExplorerCommands.ExcludeFromProject)
                {
                    ExcludeFromProject();
                }
                else if (command == RibbonCommands.ConnectProjectForScheduling)
                {
                    ConnectProjectForScheduling();
                }
                else if (command == RibbonCommands.SchedulingSetup)
                {
                    StartSchedulingSetupApp();
                }
                else if (command == ProjectExplorerCommands.EditEmbeddedApiProject)
                {
                    EditEmbeddedApiProject();
                }
                else if (e != null)
                {
                    // No branch matched, so the command is released to other handlers.
                    e.Handled = false;
                }
            }
            catch (Exception ex)
            {
                // Reported both to the trace log and through the license manager's exception
                // channel, with empty extra fields.
                TraceInfo.TestStudio.ReportException(ex);
                LicenseManager.SendUnhandledException(ex, "", "");
            }
        }

        /// <summary>
        /// Collapses the whole hierarchy, then re-expands only the first top-level item so its
        /// direct children stay visible. Does nothing when the tree is empty.
        /// </summary>
        public void Collapse()
        {
            if (ProjectModel.ProjectItems.Count < 1)
                return;
            ProjectViewItemModelBase rootItem = ProjectModel.ProjectItems.First();

            ControlView._testsListView.CollapseAllHierarchyItems();

            ControlView._testsListView.ExpandHierarchyItem(rootItem);
        }

        private void Collapse(ProjectViewItemModelBase model)
        {
            model.IsExpanded = false;

            foreach (ProjectViewItemModelBase child in model.Children)
            {
                Collapse(child);
            }
        }

        /// <summary>
        /// Opens each selected test or code file and skips other kinds such as folders. ToList
        /// snapshots the selection, so the loop does not enumerate the live collection while items
        /// open.
        /// </summary>
        private void OpenFiles()
        {
            foreach (ProjectViewItemModelBase item in ProjectModel.SelectedItems.ToList())
            {
                if (item is ProjectViewLightTestItemModel)
                {
                    OpenTest(item as ProjectViewLightTestItemModel);
                }
                else if (item is ProjectViewLightCodeFileItemModel)
                {
                    OpenCodeFile(item as ProjectViewLightCodeFileItemModel);
                }
            }
        }

        private void StartSchedulingSetupApp()
        {
            ApplicationHelper.OpenSchedulingSetup();
        }

        /// <summary>
        /// Makes sure the embedded API project exists, then launches the API application on the API
        /// tests folder inside the project folder. If the first start returns false, it retries
        /// once with the second BuildArguments flag set to true.
        /// </summary>
        private void EditEmbeddedApiProject()
        {
            Host.SelectedProject.DataManager.BootstrapApiProject();

            var folder = Path.Combine(Orchestrator.Current.Project.GetProjectFolder(), ArtOfTest.WebAii.Design.Repository.ApiTestingConstants.ApiTestsFolder);

            if (!ApplicationHelper.StartApp(ApplicationHelper.BuildArguments(folder, false, projectType: ProjectType.ApiProject), ProjectType.ApiProject))
            {
                ApplicationHelper.StartApp(ApplicationHelper.BuildArguments(folder, true, projectType: ProjectType.ApiProject), ProjectType.ApiProject);
            }
        }

        #endregion

        #region Ribbon Commands
        /// <summary>
        /// Answers enable queries. CanExecute starts false, and commands that reach no branch are
        /// left unhandled. The first block enables commands that are always available once a model
        /// exists; most of them then fall into the final else, which clears Handled but keeps
        /// CanExecute true. The if-else chain overrides the value for commands that depend on
        /// selection or state. If a helper throws, the exception is traced and the value set before
        /// the throw is returned.
        /// </summary>
        public bool CanExecuteCommand(ICommand command, CanExecuteRoutedEventArgs e)
        {
            try
            {
                e.CanExecute = false;

                // A null command, a missing model or a project still loading disables everything
                // and lets the query route on.
                if (command == null || ProjectModel == null || ProjectModel.IsProjectLoading)
                {
                    e.Handled = false;
                    return false;
                }

                e.Handled = true;

                if (command == ProjectExplorerCommands.CreateProject ||
                    command == ProjectExplorerCommands.OpenProject ||
                    command == ProjectExplorerCommands.SourceControlTFSCheckOut ||
                    command == ProjectExplorerCommands.SourceControlRevert ||
                    command == ProjectExplorerCommands.SourceControlGitDiscard ||
                    command == ProjectExplorerCommands.OpenFolderInWindowsExplorer ||
                    command == ProjectExplorerCommands.CloseProject ||
                    command == RibbonCommands.DataAdd ||
                    command == RibbonCommands.DataAddCSV ||
                    command == RibbonCommands.DataAddDataBase ||
                    command == RibbonCommands.DataAddExcel ||
                    command == RibbonCommands.DataAddXml ||
                    command == RibbonCommands.DataEdit ||
                    command == RibbonCommands.DataDelete)
                {
                    e.CanExecute = true;
                }

                if (command == ProjectExplorerCommands.OpenFiles)
                {
                    e.CanExecute =  CanOpenFiles();
                }
                else if (command == ProjectExplorerCommands.AddTest || command == ProjectExplorerCommands.AddExistingTest)
                {
                    e.CanExecute = Host.SelectedProject != null;
                }
                else if (command == ProjectExplorerCommands.DataBindTest || command == RibbonCommands.DataBind)
                {
                    e.CanExecute = CanDataBindTest();
                }
                else if (command == ProjectExplorerCommands.UnbindTest)
                {
                    e.CanExecute = CanUnbindTest();
                }
                else if (command == RibbonCommands.SavePane)
                {
                    e.CanExecute = true;
                }
                else if (command == RibbonCommands.Cut)
                {
                    e.CanExecute = CanCut();
                }
                else if (command == RibbonCommands.Copy)
                {
                    e.CanExecute = CanCopy();
                }
                else if (command == RibbonCommands.Paste)
                {
                    e.CanExecute = CanPaste();
                }
                else if (command == ProjectExplorerCommands.UsedByTest)
                {
                    e.CanExecute = IsTestAsStep();
                }
                else if (command == ProjectExplorerCommands.RenameCodeFile)
                {
                    e.CanExecute = CanRenameCodeFile();
                }
                else if (command == ProjectExplorerCommands.InDevelopment ||
                         command == ProjectExplorerCommands.RemoveInDevelopment)
                {
                    e.CanExecute = CanChangeInDevelopmentState();
                }
                else if (command == ProjectExplorerCommands.ExcludeFromProject)
                {
                    e.CanExecute = CanExcludeFromProject();
                }
                else if (command == ProjectExplorerCommands.DeleteFolder)
                {
                    e.CanExecute = CanDeleteFolder();
                }
                else if (command == ProjectExplorerCommands.DeleteCodeFile)
                {
                    e.CanExecute = CanDeleteCodeFile();
                }
                else if (command == ProjectExplorerCommands.DeleteTest)
                {
                    e.CanExecute = IsLastSelectedItemTest();
                }
                else if (command == ProjectExplorerCommands.DeleteItems)
                {
                    e.CanExecute = CanDeleteItems();
                }
                else if (command == ProjectExplorerCommands.RunTest || command == RibbonCommands.RunSelectedTests)
                {
                    e.CanExecute = CanRunTests();
                }
                else if (command == ProjectExplorerCommands.BuildProject || command == ProjectExplorerCommands.BuildAll)
                {
                    e.CanExecute = CanBuildProject();
                }
                else if (command == ProjectExplorerCommands.RecordInTest)
                {
                    e.CanExecute = IsLastSelectedItemTest();
                }
                else if (command == ProjectExplorerCommands.AddItemToSourceControl)
                {
                    e.CanExecute = CanAddItemToSourceControl();
                }
                else if (command == ProjectExplorerCommands.SourceControlTFSGetLatest)
                {
                    e.CanExecute = CanGetLatest();
                }
                else if (command == ProjectExplorerCommands.SourceControlTFSCheckIn || command == ProjectExplorerCommands.SourceControlGitCommit)
                {
                    e.CanExecute = CanCommit();
                }
                else if (command == ProjectExplorerCommands.SourceControlGitBranch)
                {
                    // Branch management needs only an online source-control session.
                    e.CanExecute = Host.IsOnline;
                }
                else if (command == RibbonCommands.SourceControlGitPush || command == RibbonCommands.SourceControlGitPull)
                {
                    e.CanExecute = CanPushOrPull(command as ArtOfTest.Common.Design.UI.RibbonUICommand);
                }
                else if (command == ProjectExplorerCommands.BindProjectToSourceControl)
                {
                    e.CanExecute = CanBindProjectToSourceControl();
                }
                else if (command == ProjectExplorerCommands.SourceControlDisconnect)
                {
                    e.CanExecute = CanDisconnectFromSourceControl();
                }
                else if (command == ProjectExplorerCommands.SourceControlRemoveBinding)
                {
                    e.CanExecute = CanRemoveSourceControlBinding();
                }
                else if (command == RibbonCommands.SchedulingSetup)
                {
                    e.CanExecute = CanStartSchedulingSetupApp();
                }
                else if (command == ProjectExplorerCommands.EditEmbeddedApiProject)
                {
                    // Enabled only when the active license SKU allows the api-projects feature.
                    e.CanExecute = Telerik.Licensing.LicenseManager.SkuManager.IsFeatureAllowedByActiveSku("api-projects");
                }
                else
                {
                    e.Handled = false;
                }
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
            }
            return e.CanExecute;
        }




        #endregion Ribbon

        #region Project and File Helper Methods

        /// <summary>
        /// Lets the user pick a settings file and shows the importer modally. Afterwards it applies
        /// whatever user settings the importer's view model holds; a null result changes nothing.
        /// </summary>
        private void ImportProjectSettings()
        {
            using (OpenFileDialog of = new OpenFileDialog())
            {
                of.Filter = "Settings file|*.aiis";
                of.Title = "Select settings file";

                if (of.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    var importer = new ImportSettings(of.FileName);
                    ModalWindow.Show(importer);

                    ApplyProjectSettings(importer.ViewModel.UserSettings);
                }
            }
        }

        /// <summary>
        /// Copies the imported values into the current project's settings and raises the
        /// project-dirtied notification for the project file.
        /// </summary>
        private void ApplyProjectSettings(UserSettings userSettings)
        {
            if (userSettings != null)
            {
                Orchestrator.Current.Project.UserSettings.CopyFrom(userSettings);
                Orchestrator.Current.OnProjectDirtied(Orchestrator.Current.Project.ProjectFileFullPath);
            }
        }

        private bool CanStartGuidanceFlow(GuidanceFlows flowName)
        {
            return flowName != GuidanceFlows.None || ProjectModel.ProjectItems.Count > 0;
        }



        /// <summary>
        /// A repository whose local path equals its remote path has no separate remote, so push and
        /// pull are disabled; for example, both paths set to C:\Repo disable the commands. As a
        /// side effect, the ribbon command's description is rewritten on every query. An offline
        /// session or no project returns false without touching the description.
        /// </summary>
        private bool CanPushOrPull(ArtOfTest.Common.Design.UI.RibbonUICommand command)
        {
            if (Host.SelectedProject == null || !Host.IsOnline)
            {
                return false;
            }

            bool isLocal =
                Host.SelectedProject.RootNode.Repository.LocalPath ==
                Host.SelectedProject.RootNode.Repository.RemotePath;

            string descriptionText = string.Empty;

            if (isLocal)
            {
                descriptionText = "Unable to push or pull with local repo.";
            }
            else if (command == RibbonCommands.SourceControlGitPush)
            {
                descriptionText = "Pushes to remote Git repository";
            }
            else if (command == RibbonCommands.SourceControlGitPull)
            {
                descriptionText = "Pulls from remote Git repository";
            }

            command.Description = descriptionText;

            return !isLocal;
        }

        private bool CanDisconnectFromSourceControl()
        {
            return Host.IsOnline;
        }

        private bool CanRemoveSourceControlBinding()
        {
            return Host.SelectedProject != null && Host.SelectedProject.UserSettings.SourceControlRepository != null;
        }

        /// <summary>
        /// Enabled when a project is selected, or when a source-control session is online even
        /// without a project.
        /// </summary>
        private bool CanBindProjectToSourceControl()
        {
            return Host.SelectedProject != null || Host.IsOnline;
        }

        /// <summary>
        /// Requires a selected project with a chosen code language, IsElementsLoading set on the
        /// model, and no test currently running at design time.
        /// </summary>
        private bool CanBuildProject()
        {
            return Host.SelectedProject != null && Host.SelectedProject.ProjectLanguage != CodeGenerationLanguage.NotSet &&
                   ProjectModel.IsElementsLoading && DesignTimeExecution.RunningTest == null;
        }

        /// <summary>
        /// Uses the same loading and running conditions as building, plus a test as the last
        /// selected item.
        /// </summary>
        private bool CanRunTests()
        {
            return ProjectModel.IsElementsLoading && IsLastSelectedItemTest() && DesignTimeExecution.RunningTest == null;
        }

        /// <summary>
        /// Bulk delete is offered only when more than one item is selected; a single item uses the
        /// delete command for its kind.
        /// </summary>
        private bool CanDeleteItems()
        {
            return ProjectModel.SelectedItems.Count > 1;
        }

        /// <summary>
        /// A single selected manual or load test cannot change its in-development state. A
        /// multi-selection is always enabled, and ChangeInDevelopmentState skips such tests one by
        /// one.
        /// </summary>
        private bool CanChangeInDevelopmentState()
        {
            if (projectModel.LastSelectedItem == null && projectModel.LastSelectedItem.Parent == null)
            {
                return false;
            }

            if (projectModel.SelectedItems.Count == 1 && projectModel.LastSelectedItem.ItemKind == ProjectViewItemKind.LightTest)
            {
                ProjectViewLightTestItemModel singleTest = projectModel.LastSelectedItem as ProjectViewLightTestItemModel;

                // cannot change enabled state on a manual or load test
                if (singleTest.Test.TestType == TestType.Manual || singleTest.Test.TestType == TestType.Load || singleTest.Test.IsManual)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// An item nested under a test, such as its code-behind, cannot be excluded on its own. The
        /// project root has no parent and is refused as well.
        /// </summary>
        private bool CanExcludeFromProject()
        {
            return projectModel.LastSelectedItem.Parent != null &&
                   projectModel.LastSelectedItem.Parent.ItemKind != ProjectViewItemKind.LightTest;
        }

        /// <summary>
        /// Only a code file whose parent is not a test qualifies; a test's code-behind is refused.
        /// </summary>
        private bool CanRenameCodeFile()
        {
            return projectModel.LastSelectedItem.ItemKind == ProjectViewItemKind.CodeBehind &&
                   projectModel.LastSelectedItem.Parent != null && projectModel.LastSelectedItem.Parent.ItemKind != ProjectViewItemKind.LightTest;
        }

        /// <summary>
        /// Enabled when either of two Windows services can be found by name.
        /// </summary>
        private bool CanStartSchedulingSetupApp()
        {
            return Utils.GetService("Telerik Storage Service") != null || Utils.GetService("Telerik Scheduling Service") != null;
        }

        /// <summary>
        /// True as soon as one selected item is a test or a code file; folders alone do not count.
        /// </summary>
        private bool CanOpenFiles()
        {
            foreach (ProjectViewItemModelBase item in ProjectModel.SelectedItems)
            {
                if (item is ProjectViewLightTestItemModel || item is ProjectViewLightCodeFileItemModel)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Offered when online and at least one selected item is uncontrolled and eligible. An
        /// eligible item has a parent, that parent is not a test, and if the parent is a folder, no
        /// sibling shares the item's display name. For example, two siblings both shown as Login in
        /// one folder block each other, and a test's code-behind never qualifies.
        /// </summary>
        private bool CanAddItemToSourceControl()
        {
            if (!Host.IsOnline)
            {
                return false;
            }

            var selectedItems = this.ProjectModel.SelectedItems;
            if (selectedItems != null)
            {
                if (selectedItems.Any(i =>
                {
                    ProjectViewItemModelBase parentItem = i.Parent;
                    if (parentItem == null)
                    {
                        return false;
                    }
                    bool isParentTest = parentItem.ItemKind == ProjectViewItemKind.LightTest;
                    bool hasChildWithSameName = parentItem.ItemKind == ProjectViewItemKind.Folder &&
                                                parentItem.Children.Any(c => c != i && c.DisplayName == i.DisplayName);
                    bool validForTfsCheckIn = !(isParentTest || hasChildWithSameName);
                    return i.SourceControlStatus == SourceControlStatus.NotControlled && validForTfsCheckIn;
                }))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Outside the data-source pane, an online session is enough; get-latest then falls back to
        /// the whole project when nothing is selected.
        /// </summary>
        private bool CanGetLatest()
        {
            if (!Host.IsOnline)
            {
                return false;
            }
            if (isDataSourcesViewOpened)
            {
                return this.ProjectModel.SelectedDataItem != null;
            }
            return true;
        }

        /// <summary>
        /// In the data-source pane, a data item must be selected and its status must not be
        /// Unmodified; the tree view needs only an online session.
        /// </summary>
        private bool CanCommit()
        {
            if (!Host.IsOnline)
            {
                return false;
            }
            if (isDataSourcesViewOpened)
            {
                if (ProjectModel.SelectedDataItem == null || ProjectModel.SelectedDataItem.SourceControlStatus == SourceControlStatus.Unmodified)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Mirrors the target resolution in PasteContainerItems: the last selected folder, else the
        /// folder holding the last selected test, else the project root. Nested items are dropped
        /// with FilterItems, and code-behinds whose parent test is also pasted are removed. For a
        /// cut, items already in the destination are removed too. The paste fails when nothing
        /// remains, or when the destination is one of the items or lies inside one. A cut also
        /// fails when ContainsItems finds an overlap.
        /// </summary>
        private bool CanPaste()
        {
            if (ProjectModel == null || FileOperationsContainer.AffectedItems.Count == 0)
            {
                return false;
            }

            ProjectViewFolderItemModel parent = this.ProjectModel.SelectedItems.OfType<ProjectViewFolderItemModel>().LastOrDefault();
            if (parent == null)
            {
                ProjectViewLightTestItemModel lTest = this.ProjectModel.SelectedItems.OfType<ProjectViewLightTestItemModel>().LastOrDefault();
                if (lTest != null)
                {
                    parent = lTest.Parent as ProjectViewFolderItemModel;
                }
            }
            if (parent == null)
            {
                parent = this.ProjectModel.ProjectFolderModel;
            }
            var itemsToPaste = FilterItems(FileOperationsContainer.AffectedItems.ToList());
            var copiedItems = itemsToPaste.ToList();
            itemsToPaste.RemoveAll(x => x is ProjectViewLightCodeFileItemModel && (x as ProjectViewLightCodeFileItemModel).Parent.ItemKind == ProjectViewItemKind.LightTest && copiedItems.Contains(x.Parent));
            if (FileOperationsContainer.CurrentOperation == FileOperations.Cut)
            {
                itemsToPaste = itemsToPaste.Where(item => item.Parent != parent).ToList();
            }
            if (itemsToPaste.Count == 0 || !ValidateParentList(itemsToPaste, parent))
            {
                return false;
            }
            return (FileOperationsContainer.CurrentOperation == FileOperations.Copy) || !ContainsItems(parent, itemsToPaste);
        }

        /// <summary>
        /// Rejects a destination that is one of the pasted items or sits below one of them. For
        /// example, pasting folder A into A/B fails because ContainsItem finds B among A's
        /// descendants.
        /// </summary>
        private bool ValidateParentList(IList<ProjectViewItemModelBase> list, ProjectViewFolderItemModel parent)
        {
            foreach (ProjectViewItemModelBase item in list)
            {
                if (item == parent || ContainsItem(parent, item))
                {
                    return false;
                }
            }

            return true;
        }

        private bool CanCopy()
        {
            return this.ProjectModel.LastSelectedItem != null;
        }

        /// <summary>
        /// A code-behind that belongs to a test can be cut only when its test is selected too;
        /// otherwise cutting just needs a last selected item.
        /// </summary>
        private bool CanCut()
        {
            List<ProjectViewItemModelBase> selectedItems = this.ProjectModel.SelectedItems.ToList();

            if (this.ProjectModel.SelectedItems.Any(
                x =>
                    x.ItemKind == ProjectViewItemKind.CodeBehind &&
                    x.Parent.ItemKind == ProjectViewItemKind.LightTest &&
                    selectedItems.Contains(x.Parent) == false))
            {
                return false;
            }

            return this.ProjectModel.LastSelectedItem != null;
        }

        /// <summary>
        /// Needs at least one data source in the project and a selected test.
        /// </summary>
        private bool CanDataBindTest()
        {
            return ProjectModel.DataItems.Count > 0 && LastSelectedTest() != null;
        }

        /// <summary>
        /// Only a selected test that is data-driven can be unbound.
        /// </summary>
        private bool CanUnbindTest()
        {
            ProjectViewLightTestItemModel lTest = LastSelectedTest();

            if (lTest == null)
            {
                return false;
            }

            return lTest.Test.IsDataDriven;
        }

        private bool IsLastSelectedItemTest()
        {
            if (this.ProjectModel.LastSelectedItem == null)
            {
                return false;
            }

            return this.ProjectModel.LastSelectedItem.ItemKind == ProjectViewItemKind.LightTest;
        }

        private bool CanDeleteCodeFile()
        {
            if (this.ProjectModel.LastSelectedItem == null)
            {
                return false;
            }

            return this.ProjectModel.LastSelectedItem.ItemKind == ProjectViewItemKind.CodeBehind;
        }

        private bool CanDeleteFolder()
        {
            if (this.ProjectModel.LastSelectedItem == null)
            {
                return false;
            }

            return this.ProjectModel.LastSelectedItem.ItemKind == ProjectViewItemKind.Folder;
        }

        /// <summary>
        /// Enabled only when the selected test is flagged as used as a step.
        /// </summary>
        private bool IsTestAsStep()
        {
            ProjectViewLightTestItemModel lTest = LastSelectedTest();

            if (lTest == null)
            {
                return false;
            }

            return lTest.TestAsStep;
        }

        /// <summary>
        /// FilterItems keeps only the top-most selected items, so a test inside a selected folder
        /// is not set separately from its folder. Manual and load tests are skipped; every other
        /// item, folders included, receives the new state. The context menu model is cleared
        /// afterwards.
        /// </summary>
        private void ChangeInDevelopmentState(bool state)
        {
            foreach (ProjectViewItemModelBase item in FilterItems(this.ProjectModel.SelectedItems.ToList()))
            {
                if (item.ItemKind == ProjectViewItemKind.LightTest)
                {
                    ProjectViewLightTestItemModel lTestModel = item as ProjectViewLightTestItemModel;

                    // cannot change in development state for manual or load tests
                    if (lTestModel.Test.TestType == TestType.Manual || lTestModel.Test.TestType == TestType.Load || lTestModel.Test.IsManual)
                    {
                        continue;
                    }
                }

                item.InDevelopment = state;
            }

            this.ProjectModel.ItemContextMenuModel = null;
        }

        /// <summary>
        /// Collects the selected folders, tests and code files to exclude, together with their
        /// unsaved elements. These are the dirty tests inside a folder, a dirty test and its dirty
        /// code-behind, or a dirty code file. The user is prompted to save them before exclusion.
        /// Items of other kinds are ignored.
        /// </summary>
        private void ExcludeFromProject()
        {
            List<LightProjectElement> dirtyLightElements = new List<LightProjectElement>();
            List<LightProjectElement> excludeList = new List<LightProjectElement>();
            foreach (ProjectViewItemModelBase item in this.ProjectModel.SelectedItems)
            {
                if (item.ItemKind == ProjectViewItemKind.Folder)
                {
                    LightFolder lFolder = (item as ProjectViewFolderItemModel).Folder;
                    dirtyLightElements.AddRange(lFolder.GetLightTestFromFolder().Where(lt => lt.IsDirty));
                    excludeList.Add(lFolder);
                }
                else if (item.ItemKind == ProjectViewItemKind.LightTest)
                {
                    LightTest lTest = (item as ProjectViewLightTestItemModel).Test;
                    if (lTest.IsDirty)
                    {
                        dirtyLightElements.Add(lTest);
                    }
                    if (lTest.LightCodeFile != null && lTest.LightCodeFile.IsDirty)
                    {
                        dirtyLightElements.Add(lTest.LightCodeFile);
                    }

                    excludeList.Add(lTest);
                }
                else if (item.ItemKind == ProjectViewItemKind.CodeBehind)
                {
                    LightCodeFile lightCodeFile = (item as ProjectViewLightCodeFileItemModel).LightCodeFile;
                    if (lightCodeFile.IsDirty)
                    {
                        dirtyLightElements.Add(lightCodeFile);
                    }

                    excludeList.Add(lightCodeFile);
                }


            }

            Host.PromptAndSaveFiles(dirtyLightElements, true);

            ProjectModel.ProgressReporter.BusyText = "Excluding items...";
            ProjectModel.ProgressReporter.IsBusy = true;
            // The busy text and flag are set before this pool-thread work starts. The excluded
            // events are raised synchronously on the UI thread for each element, and the flag is
            // cleared from the pool thread at the end.
            Task.Run(() => 
            {
                this.ProjectModel.DataManager.LightProject.ExcludeProjectElements(excludeList);
                controlView.Dispatcher.Invoke((Action)(() =>
                {
                    foreach (var lightProjectElement in excludeList)
                    {
                        if (lightProjectElement is LightTest)
                        {
                            Host.FireTestExcluded(lightProjectElement as LightTest);
                        }

                        if (lightProjectElement is LightCodeFile)
                        {
                            Host.FireCodeFileExcluded(lightProjectElement as LightCodeFile);
                        }

                        if (lightProjectElement is LightFolder)
                        {
                            Host.FireFolderExcluded(lightProjectElement as LightFolder);
                        }
                    }
                }));

                ProjectModel.ProgressReporter.IsBusy = false;
            });

        }

        /// <summary>
        /// Runs only the last selected test, which CanRunTests ensures is a test. The full test is
        /// loaded off the UI thread. When found, it is opened, made the interaction context and
        /// executed through the active package with the browser arguments. An unknown id ends
        /// silently.
        /// </summary>
        private void RunSelectedTests(string[] args)
        {
            ProjectViewLightTestItemModel lTest = this.ProjectModel.LastSelectedItem as ProjectViewLightTestItemModel;
            Task.Run(async () =>
            {
                //Run in a new test static context;
                var test = await GetTestAsync(lTest.Test.Id);
                if (test == null)
                {
                    return;
                }

                controlView.Dispatcher.BeginInvoke((Action) (() =>
                {
                    Host.OpenTest(test);
                    Host.UIInteraction.SetTestContext(test);
                    Host.Orchestrator.ActivePackage.ExecuteTestInContext(args);
                }));
            });
        }

        /// <summary>
        /// Starts opening the last selected test without waiting for it, then launches the recorder
        /// of the package registered for that test's type.
        /// </summary>
        private void RecordInSelectedTest()
        {
            ProjectViewLightTestItemModel lTest = this.ProjectModel.LastSelectedItem as ProjectViewLightTestItemModel;
            this.ProjectModel.DataManager.ProjectModule.OpenTestAsync(lTest.Test.Id);
            Orchestrator.Current.Packages[lTest.TestType].LaunchRecorder();
        }

        /// <summary>
        /// Refuses to delete a data source that data-driven tests still reference, matched by each
        /// test's provider name against the model's friendly name. The names are joined with a
        /// trailing separator that Substring trims, so tests A and B give "A, B, " and then "A, B".
        /// Otherwise, after a Yes answer, the source is deleted and removed from the pane's list,
        /// and the project's data node is refreshed.
        /// </summary>
        private void DeleteDataSourceItem(object commandArgs)
        {
            var model = commandArgs as DataItemModel;
            if (model != null)
            {
                List<LightTest> boundTests = this.ProjectModel.DataManager.LightProject.LightProjectElements.OfType<LightTest>().Where(lt => lt.IsDataDriven && lt.DataInfo.DataProvider == model.FriendlyName).ToList();
                if (boundTests.Count > 0)
                {
                    string boundTests1 = string.Empty;
                    boundTests.ForEach(lt => boundTests1 = boundTests1 + lt.FriendlyName + ", ");
                    Error error = new Error { Message = string.Format("{0} is used in bound to the following tests: " + Environment.NewLine + boundTests1.Substring(0, boundTests1.Length - 2) + Environment.NewLine + "Remove all bindings before deleting this data source.", model.FriendlyName) };
                    InteractionService.TriggerErrorRequest(error);
                    return;
                }
                var prompt = new Prompt { Message = string.Format("Are you sure you want to delete '{0}' ?", model.FriendlyName) };
                InteractionService.TriggerPromptRequest(prompt);
                if (prompt.Option == InteractionOptions.Yes)
                {
                    this.ProjectModel.DataManager.Data.DeleteDataSourceItem(model.DataItem);
                    this.ProjectModel.DataItems.Remove(model);
                    this.ProjectModel.DataManager.OwnerProject.RootNode.Data.Refresh();
                }
            }
        }

        /// <summary>
        /// When a session is online, the data file is checked out first. A file with the .dbsrc
        /// extension, compared case-insensitively, is edited in the connection dialog and saved
        /// only if the node became dirty. Any other data file is passed to explorer.exe, which
        /// opens it with its associated program.
        /// </summary>
        private void DataEdit(object commandArgs)
        {
            var model = commandArgs as DataItemModel;
            if (model != null)
            {
                if (Host.IsOnline)
                {
                    ProjectModel.DataManager.TFSCheckOutElements(new List<LightProjectElement>() { model.DataItem as LightProjectElement });
                }
                if (Path.GetExtension(model.Path).Equals(".dbsrc", StringComparison.OrdinalIgnoreCase))
                {
                    DataNode dataNode = new DataNode(model.DataItem.DataSourceItem, Host.SelectedProject.RootNode.Data, model.Path);
                    DataHelper.EditDbConnectionFile(dataNode);
                    if (dataNode.IsDirty)
                    {
                        dataNode.SaveFile();
                    }
                    model.Refresh();
                }
                else
                {
                    System.Diagnostics.Process.Start("explorer.exe", model.Path);
                }
            }
        }

        /// <summary>
        /// ModalWindow.Show blocks until the pane closes, so isDataSourcesViewOpened is true for
        /// exactly that span. The first data item, if any, is preselected.
        /// </summary>
        public void ShowDataSources()
        {
            isDataSourcesViewOpened = true;
            DataPane dataPane = new DataPane();

            dataPane.DataContext = ProjectModel;
            dataPane.Controller = this;

            if (ProjectModel.DataItems.Count > 0)
            {
                ProjectModel.SelectedDataItem = ProjectModel.DataItems.FirstOrDefault();
            }

            ModalWindow.Show(dataPane, 800, 500);
            isDataSourcesViewOpened = false;
        }

        /// <summary>
        /// Sets IsProjectLoading for the duration, so HandleCommand and CanExecuteCommand ignore
        /// other commands. Dirty elements are offered for saving, and the chosen ones are saved
        /// before the project closes. The clipboard container is cleared and command states are
        /// requeried. True is also returned when no project was open.
        /// </summary>
        public async Task<bool> CloseProjectAsync(bool openWelcomeView = true)
        {
            ProjectModel.IsProjectLoading = true;

            if (Host.SelectedProject != null)
            {
                var itemsToBeSaved = new List<LightProjectElement>();
                // A false answer from the prompt counts as a cancel: the loading flag is restored,
                // the project stays open and false is returned.
                if (Host.PromptForDirtyFiles(Host.GetDirtyElements(this.ProjectModel.DataManager.LightProject.LightProjectElements), itemsToBeSaved, false, true))
                {
                    if (itemsToBeSaved.Count > 0)
                    {
                        await this.ProjectModel.DataManager.LightProject.SaveProjectElementsAsync(itemsToBeSaved);
                    }

                    Host.CloseProject(Host.SelectedProject, true);
                }
                else
                {
                    ProjectModel.IsProjectLoading = false;
                    // Forces WPF to requery CanExecute, so ribbon buttons reflect the restored
                    // state.
                    CommandManager.InvalidateRequerySuggested();

                    return false;
                }
            }

            FileOperationsContainer.ClearContainer();

            ProjectModel.IsProjectLoading = false;
            CommandManager.InvalidateRequerySuggested();

            return true;
        }


        /// <summary>
        /// Closes without any save prompt. The tree's filter behavior instance is detached first,
        /// then the project is closed and the clipboard emptied.
        /// </summary>
        public void CloseProject()
        {
            ProjectAndTestsFilterBehavior.RemoveInstance(controlView._testsListView);
            if (Host.SelectedProject != null)
            {
                Host.CloseProject(Host.SelectedProject, true);
            }
            FileOperationsContainer.ClearContainer();
        }

        /// <summary>
        /// Closes the current project without prompting before anything else, so a cancelled dialog
        /// or a declined folder warning leaves no project open. When a path is given, the project
        /// is created there directly. Otherwise the dialog proposes a default location and name. An
        /// existing folder needs confirmation, and a missing one is created by a helper that takes
        /// the path by ref and can change it. New projects start with no code language.
        /// </summary>
        public void CreateProject(string path = null)
        {
            this.CloseProject();

            var tmpPath = path;

            if (tmpPath == null)
            {
                var cpd = new CreateProjectDialog();
                cpd.Init(Host.GetDefaultProjectLocation(), Path.GetFileName(Host.GetDefaultNewProjectName()));

                if (ModalWindow.Show(cpd) == System.Windows.Forms.DialogResult.OK)
                {
                    tmpPath = cpd.SelectedPath;

                    if (Directory.Exists(tmpPath))
                    {
                        if (MessageBoxes.ShowWarningDialog(string.Format("Folder '{0}' already exists on disk. Would you like to still use it?", tmpPath), System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            return;
                        }
                    }
                    else if (!ArtOfTest.Common.Design.SafeFileOperations.CreateFolder(ref tmpPath))
                    {
                        //Folder does not exist and is unable to create one
                        return;
                    }

                    Host.CreateNewProject(tmpPath, CodeGenerationLanguage.NotSet);
                }
            }
            else
            {
                Host.CreateNewProject(tmpPath, CodeGenerationLanguage.NotSet);
            }
        }

        /// <summary>
        /// Closes the current project without prompting. A null, empty or whitespace folder opens a
        /// picker: the native dialog owned by the main window on Vista or later, otherwise a
        /// WinForms folder browser.
        /// </summary>
        private void OpenProject(string selectedFolder = "")
        {
            this.CloseProject();
            if (string.IsNullOrWhiteSpace(selectedFolder))
            {
                DialogResult drs = DialogResult.None;

                if (ArtOfTest.Common.Utils.IsVistaOrLater())
                {
                    var handle = new WindowInteropHelper(Application.Current.MainWindow).Handle;
                    drs = FileDialogs.ShowVistaOpenFolderDialog(out selectedFolder, handle)
                        ? DialogResult.OK
                        : DialogResult.Cancel;
                }
                else
                {
                    using (FolderBrowserDialog fbd = new FolderBrowserDialog())
                    {
                        fbd.ShowNewFolderButton = false;
                        drs = fbd.ShowDialog();
                        selectedFolder = fbd.SelectedPath;
                    }
                }

                if (drs != DialogResult.OK)
                {
                    return;
                }
            }

            // A folder is accepted only if it contains Settings.aiis; otherwise an error is shown
            // and nothing is opened.
            if (!File.Exists(Path.Combine(selectedFolder, "Settings.aiis")))
            {
                MessageBoxes.ShowErrorDialog("No project found!");
                return;
            }

            Host.OpenProject(selectedFolder, null, false);
        }

        /// <summary>
        /// Declared async void, so callers cannot await it or observe its failures. With
        /// skipSaving, which every call here passes, the open project closes without a prompt.
        /// Otherwise a cancelled dirty-file prompt returns with the project still open. The
        /// clipboard is cleared and the loading flag lowered before OpenProject runs, which can
        /// still show the folder picker when the path is empty.
        /// </summary>
        private async void OpenProjectAsync(string selectedFolder = "", bool isSample = false, bool skipSaving = true)
        {
            ProjectModel.IsProjectLoading = true;

            if (Host.SelectedProject != null)
            {
                var itemsToBeSaved = new List<LightProjectElement>();
                if (skipSaving)
                {
                    Host.CloseProject(Host.SelectedProject, true);
                }
                else if (Host.PromptForDirtyFiles(Host.GetDirtyElements(this.ProjectModel.DataManager.LightProject.LightProjectElements), itemsToBeSaved, false, false))
                {
                    if (itemsToBeSaved.Count > 0)
                    {
                        await this.ProjectModel.DataManager.LightProject.SaveProjectElementsAsync(itemsToBeSaved);
                    }

                    Host.CloseProject(Host.SelectedProject, true);
                }
                else
                {
                    ProjectModel.IsProjectLoading = false;

                    return;
                }
            }

            FileOperationsContainer.ClearContainer();

            ProjectModel.IsProjectLoading = false;
            CommandManager.InvalidateRequerySuggested();

            OpenProject(selectedFolder);
        }

        /// <summary>
        /// Awaits saving every file, then shows the project dialog seeded with the current project
        /// path and name. The name box gets focus with its text selected once the dialog loads. A
        /// failure while saving to the new path is shown as an error message instead of
        /// propagating.
        /// </summary>
        private async void SaveAsProject()
        {
            if (Host.SelectedProject == null)
            {
                return;
            }

            await Host.SaveAllFilesAsync(true);
            var cpd = new CreateProjectDialog();
            cpd.Init(Host.SelectedProject.ProjectFileFullPath, Host.SelectedProject.Name);
            cpd.Loaded += (o, e) =>
            {
                cpd.NewProjName.Focus();
                cpd.NewProjName.SelectAll();
            };

            if (ModalWindow.Show(cpd) == DialogResult.OK)
            {
                try
                {
                    Host.SaveAsProject(cpd.SelectedPath);
                }
                catch (Exception ex)
                {
                    MessageBoxes.ShowErrorDialog("Unable to save the project. Error: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Opens the specified files.
        /// </summary>
        /// <param name="filesToOpen">The files to open.</param>
        public void OpenFiles(IEnumerable<OpenItem> filesToOpen)
        {
            // Flattens everything below the first top-level item. Matching uses exact,
            // case-sensitive path equality, the first hit wins, and paths with no match are
            // skipped silently.
            IEnumerable<ProjectViewItemModelBase> flattenList = Flatten(ProjectModel.ProjectItems.First().Children);
            foreach (OpenItem fileToOpen in filesToOpen)
            {
                switch (fileToOpen.OpenItemType)
                {
                    case OpenItemType.TestFile:
                        var lightTest =
                            flattenList
                                .Where(x => x is ProjectViewLightTestItemModel)
                                .FirstOrDefault(
                                    x => (x as ProjectViewLightTestItemModel).Test.Path.Equals(fileToOpen.Path));

                        if (lightTest is ProjectViewLightTestItemModel)
                        {
                            OpenTest(lightTest as ProjectViewLightTestItemModel);
                        }
                        break;
                    case OpenItemType.CodeFile:
                        var lightCodeFile =
                            flattenList
                                .Where(x => x is ProjectViewLightCodeFileItemModel)
                                .FirstOrDefault(x => (x as ProjectViewLightCodeFileItemModel).LightCodeFile.Path.Equals(fileToOpen.Path));

                        if (lightCodeFile is ProjectViewLightCodeFileItemModel)
                        {
                            OpenCodeFile(lightCodeFile as ProjectViewLightCodeFileItemModel);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Yields descendants before their parents: when children are [F] and F holds test t, the
        /// result is [t, F]. Evaluation is deferred, so each enumeration walks the tree again.
        /// </summary>
        private IEnumerable<ProjectViewItemModelBase> Flatten(IEnumerable<ProjectViewItemModelBase> e)
        {
            return
                e.SelectMany(c => Flatten(c.Children))
                    .Concat(e);
        }

        /// <summary>
        /// Starts the asynchronous open and does not await it.
        /// </summary>
        public void OpenTest(ProjectViewLightTestItemModel ltModel)
        {
            this.ProjectModel.DataManager.ProjectModule.OpenTestAsync(ltModel.Test.Id);
        }

        public void OpenCodeFile(ProjectViewLightCodeFileItemModel projectViewLightCodeFileItemModel)
        {
            // Routes through the OpenCodeFile command with the main window as the target, so
            // whichever handler serves that command opens the editor.
            ProjectExplorerCommands.OpenCodeFile.Execute(projectViewLightCodeFileItemModel.LightCodeFile, Application.Current.MainWindow);
        }

        /// <summary>
        /// Deletes the given elements, or the current selection when elements is null. Nothing
        /// happens while the project node is selected, even if an explicit list is given. A
        /// code-behind cannot be deleted alone while its test has coded steps. After an optional
        /// prompt, the busy indicator is shown and tests, then code files, then folders are deleted
        /// on a pool thread.
        /// </summary>
        public void DeleteSelectedItems(IList<ProjectViewItemModelBase> elements = null, bool prompBeforeDeleting = true)
        {
            if (this.ProjectModel.SelectedItems.Any(x => x is ProjectViewProjectItemModel))
            {
                // Cannot delete UIProject
                return;
            }

            IList<ProjectViewLightTestItemModel> tests = null;
            if (elements == null)
            {
                tests = this.ProjectModel.SelectedItems.OfType<ProjectViewLightTestItemModel>().ToList();
            }
            else
            {
                tests = elements.OfType<ProjectViewLightTestItemModel>().ToList();
            }

            List<ProjectViewLightCodeFileItemModel> codeFiles = null;
            if (elements == null)
            {
                codeFiles = this.ProjectModel.SelectedItems.OfType<ProjectViewLightCodeFileItemModel>().ToList();
            }
            else
            {
                codeFiles = elements.OfType<ProjectViewLightCodeFileItemModel>().ToList();
            }

            IList<ProjectViewFolderItemModel> folders = null;
            if (elements == null)
            {
                folders = this.ProjectModel.SelectedItems.OfType<ProjectViewFolderItemModel>().ToList();
            }
            else
            {
                folders = elements.OfType<ProjectViewFolderItemModel>().ToList();
            }

            // Code-behinds whose parent test is also being deleted are dropped from the code-file
            // list. For example, selecting test T and its code-behind leaves only T.
            codeFiles.RemoveAll(x => tests.Contains(x.Parent));
            foreach (ProjectViewLightCodeFileItemModel item in codeFiles)
            {
                ProjectViewLightTestItemModel parentLightTest = item.Parent as ProjectViewLightTestItemModel;
                // Only a code-behind under a test is checked; a code file without a test parent
                // passes.
                if (parentLightTest != null && parentLightTest.HasCodedSteps())
                {
                    MessageBoxes.ShowErrorDialog("Unable to delete the code behind. Your test contains coded steps. Please delete all coded steps first before removing the code behind file.", System.Windows.Forms.MessageBoxButtons.OK);
                    return;
                }
            }

            if (prompBeforeDeleting)
            {
                var prompt = new Prompt { Message = "Are you sure you want to delete this item(s)?" };
                InteractionService.TriggerPromptRequest(prompt);
                if (prompt.Option != InteractionOptions.Yes)
                {
                    return;
                }
            }

            ProjectModel.ProgressReporter.BusyText = "Deleting items...";
            ProjectModel.ProgressReporter.IsBusy = true;

            Task.Run(() => 
            {
                foreach (ProjectViewLightTestItemModel lTestModel in tests)
                {
                    DeleteTest(lTestModel);
                }
                foreach (ProjectViewLightCodeFileItemModel cf in codeFiles)
                {
                    DeleteCodeFile(cf);
                }
                foreach (ProjectViewFolderItemModel folder in folders)
                {
                    DeleteFolder(folder);
                }

                ProjectModel.ProgressReporter.IsBusy = false;
            });
        }


        /// <summary>
        /// Lists the references to the selected test from other tests that use it as a step. A
        /// reference that matches the test's relative path but carries another id counts as broken.
        /// For each one, the first ExecuteTest step whose TestPath equals the reference path
        /// receives the current test id, and so does the reference. The user is told how many were
        /// found, then the selector shows all references in view mode.
        /// </summary>
        private void UsedByTest()
        {
            ProjectViewLightTestItemModel lTest = LastSelectedTest();

            if (lTest == null)
            {
                return;
            }

            LightTest lightTest = lTest.Test;

            var results = this.GetTestAsStepReferences(lightTest);
            var guid = lightTest.Id;
            var brokenRefereces = results.Where(reference => reference.RefId != guid).ToList();

            if (brokenRefereces != null && brokenRefereces.Count > 0)
            {

                System.Windows.Forms.MessageBox.Show(string.Format("Test Studio detected {0} broken Test as Step references for tests in the projects. Those tests will be updated.", brokenRefereces.Count), "Broken Test As Step References", MessageBoxButtons.OK);
                foreach (var reference in brokenRefereces)
                {
                    LightTestAsStepReference lightRef = reference;

                    // Loads the full referencing test; the as-cast is null for other test classes.
                    var childTest = this.ProjectModel.DataManager.ProjectModule.GetTest(lightRef.ExtractedFrom, false) as ArtOfTest.WebAii.Design.ProjectModel.Test;

                    var testSteps = childTest.Steps.DepthFirstRecursion();

                    foreach (var step in testSteps.Where(step => (step.AutoStep is ExecuteTestActionDescriptor) && (step.AutoStep as ExecuteTestActionDescriptor).TestPath == lightRef.RefPath))
                    {
                        var invalidDescriptor = step.AutoStep as ExecuteTestActionDescriptor;
                        invalidDescriptor.TestUniqueId = guid;
                        lightRef.RefId = guid;
                        break;
                    }
                }
            }



            TestStepSelector selector = new TestStepSelector();
            selector.Init(results);
            selector.SetViewMode();
            ModalWindow.Show(selector, ControlView.ParentOfType<Window>(), 562, 440, true, false);
        }

        /// <summary>
        /// Matches each reference's target path against the test's project-relative path,
        /// case-insensitively.
        /// </summary>
        private List<LightTestAsStepReference> GetTestAsStepReferences(LightTest lightTest)
        {
            return
                this.ProjectModel.DataManager.LightProject.TestAsStepReferences.Where(
                    r => r.RefPath.Equals(lightTest.RelativePath, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        /// <summary>
        /// Passes the full test, looked up by id, to the data helper's binding flow.
        /// </summary>
        private void BindTest()
        {
            ProjectViewLightTestItemModel lTest = LastSelectedTest();

            if (lTest == null)
            {
                return;
            }

            DataHelper.BindTest(this.ProjectModel.DataManager.ProjectModule.GetTest(lTest.Test.Id, false), Host);
        }

        /// <summary>
        /// Clears the data binding of the last selected test. A test with a built-in grid is
        /// refused with a message that points to the local data view. Otherwise the data info and
        /// range are cleared, and a design-time Test is set back to default to a grid. Change
        /// listeners are notified and the light test is marked dirty.
        /// </summary>
        private void UnbindTest()
        {
            ProjectViewLightTestItemModel lTest = LastSelectedTest();

            if (lTest == null)
            {
                return;
            }

            TestBase test = this.ProjectModel.DataManager.ProjectModule.GetTest(lTest.Test.Id, false);

            if (test != null)
            {
                if (test.DataInfo.DataType == TestDataType.BuiltInGrid)
                {
                    Host.AppContainer.Resolve<IUserInteractionService>().TriggerErrorRequest(new Error
                    {
                        Message =
                            "This test has a built-in data grid. To remove the data, select \"Remove data table\" from the test's Local Data view on the Record tab."
                    });
                    return;
                }

                test.DataInfo.Clear();
                test.DataRange = string.Empty;

                var testBase = (test as ArtOfTest.WebAii.Design.ProjectModel.Test);
                if (testBase != null)
                    testBase.DefaultToGrid = true;
                test.OnTestChanged();
                lTest.Test.IsDirty = true;
            }
        }

        /// <summary>
        /// Builds a default name for the requested test type and creates the test in the target
        /// folder. Two one-shot handlers are attached before creation. The factory event selects
        /// the new item and requests a rename. During a guidance flow, the first layout update
        /// advances the flow. The created type comes from the selector's package.
        /// </summary>
        private LightTest CreateNewTest(TestType testType)
        {
            ProjectViewFolderItemModel folder = LastSelectedFolder();

            if (folder == null)
            {
                return null;
            }

            string path = string.Empty;

            ITestStudioPkg package = Orchestrator.Current.Packages[testType];
            // The selector is disposed when the using block ends, after CreateTest has returned.
            using (TestTypeSelectorViewModel selector = new TestTypeSelectorViewModel { ProbePath = folder.Path })
            {
                selector.SetDefaultTestName(package);
                // A default name of Test1 gives the file name Test1.tstest. At the root the path
                // is just that name; elsewhere it is combined with the folder path.
                string testName = selector.TestName + ".tstest";

                if (folder.IsProjectRoot)
                {
                    path = testName;
                }
                else
                {
                    path = Path.Combine(folder.Path, testName);
                }

                // Subscribed only during a guidance flow; the handler removes itself on the first
                // layout pass.
                if (GuidanceHelper.Current.HasActiveFlow)
                {
                    controlView._testsListView.LayoutUpdated += TestsListView_LayoutUpdated;
                }

                ProjectModel.Factory.LightTestItemViewModelCreated += Factory_TestItemViewModelCreated;
                return this.ProjectModel.DataManager.LightProject.CreateTest(selector.SelectedPackage.TestType, path);
            }
        }

        /// <summary>
        /// Detaches itself first, so only the next created test item is selected. A rename is
        /// requested only outside a guidance flow.
        /// </summary>
        private void Factory_TestItemViewModelCreated(ProjectViewItemModelBase item)
        {
            ProjectModel.Factory.LightTestItemViewModelCreated -= Factory_TestItemViewModelCreated;

            ControlView._testsListView.SelectedItem = item;
            if (!GuidanceHelper.Current.HasActiveFlow)
            {
                ShouldRename = true;
            }
        }

        /// <summary>
        /// Set to true after a new test item is created outside a guidance flow; nothing here
        /// clears it.
        /// </summary>
        public bool ShouldRename { get; set; }


        /// <summary>
        /// Waits half a second on a pool thread. Then, on the UI thread, it brings an unpinned pane
        /// into view, scrolls to the selected row and starts editing it.
        /// </summary>
        public void RenameSelectedItem(RadPane parentPanel)
        {
            Task.Run(async () =>
            {
                await Task.Delay(500);
                controlView.Dispatcher.BeginInvoke((Action)(() =>
                {
                    if (!parentPanel.IsPinned)
                    {
                        parentPanel.BringIntoView();
                    }

                    controlView._testsListView.ScrollIntoView(controlView._testsListView.SelectedItem);
                    controlView._testsListView.BeginEdit();
                }));
            });
        }

        /// <summary>
        /// Unsubscribes on the first layout pass. The guidance flow advances unless it is still on
        /// the step of clicking the add-test button.
        /// </summary>
        private void TestsListView_LayoutUpdated(object sender, EventArgs e)
        {
            controlView._testsListView.LayoutUpdated -= TestsListView_LayoutUpdated;
            if (GuidanceHelper.Current.HasActiveFlow)
            {
                if (!GuidanceHelper.Current.IsCurrentGuidanceFlowItem("Click on Add New Test button from the ribbon"))
                {
                    GuidanceHelper.Current.NextStep();
                }
            }
        }

        /// <summary>
        /// With no language set, the user must pick one, and cancelling returns null. The target
        /// folder is read before the pending edit is cancelled and the selection cleared. The file
        /// is named Class1 at the root or under the folder path, with a .vb or .cs extension from
        /// the project language; a C# project gets Class1.cs.
        /// </summary>
        private LightCodeFile CreateNewCodeFile()
        {
            Project project = Host.SelectedProject;
            // Short-circuit evaluation: the language dialog appears only when no language is set
            // yet.
            if (project.ProjectLanguage == CodeGenerationLanguage.NotSet && !Host.CodeService.DisplayLanguageSelector(project))
            {
                return null;
            }

            ProjectViewFolderItemModel folder = LastSelectedFolder();

            controlView._testsListView.CancelEdit();
            this.ProjectModel.SelectedItems.Clear();

            if (folder == null)
            {
                return null;
            }

            string path = string.Empty;

            if (folder.IsProjectRoot)
            {
                path = "Class1";
            }
            else
            {
                path = Path.Combine(folder.Path, "Class1");
            }

            switch (project.ProjectLanguage)
            {
                case CodeGenerationLanguage.VisualBasic:
                    path += ".vb";
                    break;

                case CodeGenerationLanguage.CSharp:
                    path += ".cs";
                    break;
            }

            return this.ProjectModel.DataManager.LightProject.CreateCodeFile(path);
        }

        /// <summary>
        /// The target is read before the selection is cleared. A folder named New Folder is created
        /// at the root or inside the target, and inline editing starts on the grid.
        /// </summary>
        private void CreateNewFolder()
        {
            ProjectViewFolderItemModel folder = LastSelectedFolder();

            controlView._testsListView.CancelEdit();
            this.ProjectModel.SelectedItems.Clear();

            if (folder != null)
            {
                string path = string.Empty;

                if (folder.IsProjectRoot)
                {
                    path = "New Folder";
                }
                else
                {
                    path = Path.Combine(folder.Path, "New Folder");
                }

                this.ProjectModel.DataManager.LightProject.CreateFolder(path, false);

                controlView._testsListView.BeginEdit();
            }
        }

        /// <summary>
        /// The dialog filter follows the project language. The chosen extension, compared
        /// case-insensitively, must match that language. A project without a language offers to
        /// adopt the language of a .cs or .vb file and stops when the user declines. The source and
        /// destination paths then go to the project's import.
        /// </summary>
        private LightCodeFile ImportCodeFile()
        {
            OpenFileDialog dlg = new OpenFileDialog();

            if (Host.SelectedProject.ProjectLanguage == CodeGenerationLanguage.NotSet)
            {
                dlg.Filter = "Code Files (*.cs, *.vb)|*.cs;*.vb";
            }
            else if (Host.SelectedProject.ProjectLanguage == CodeGenerationLanguage.CSharp)
            {
                dlg.Filter = "Code Files (*.cs)|*.cs";
            }
            else if (Host.SelectedProject.ProjectLanguage == CodeGenerationLanguage.VisualBasic)
            {
                dlg.Filter = "Code Files (*.vb)|*.vb";
            }

            dlg.DefaultExt = ".tstest".Substring(1);
            dlg.Multiselect = false;
            dlg.Title = "Select a code file";

            if (dlg.ShowDialog(new Win32Window(Host.UIInteraction.MainWindowHandle)) != System.Windows.Forms.DialogResult.OK)
            {
                return null;
            }

            string fullFilePath = dlg.FileName;

            string extension = Path.GetExtension(fullFilePath);
            switch (Host.SelectedProject.ProjectLanguage)
            {
                case CodeGenerationLanguage.VisualBasic:
                    if (!extension.Equals(".vb", StringComparison.OrdinalIgnoreCase))
                    {
                        MessageBoxes.ShowErrorDialog("Unable to add file. '" + fullFilePath + "' is not a valid Visual Basic file.");
                        return null;
                    }

                    break;

                case CodeGenerationLanguage.CSharp:
                    if (!extension.Equals(".cs", StringComparison.OrdinalIgnoreCase))
                    {
                        MessageBoxes.ShowErrorDialog("Unable to add file. '" + fullFilePath + "' is not a valid C# file.");
                        return null;
                    }

                    break;
                default:


                    if (extension.Equals(".vb", StringComparison.OrdinalIgnoreCase))
                    {
                        if (MessageBoxes.ShowDialog(string.Format("Found Visual Basic code file '{0}'.\n\nMake this a Visual Basic project?", fullFilePath), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            Host.SelectedProject.VsProjectLanguage = CodeGenerationLanguage.VisualBasic.ToString();
                            // ProjectLanguage is read back after the language string is set, so
                            // user settings store the value the project now reports.
                            Host.SelectedProject.UserSettings.ProjectLanguage = Host.SelectedProject.ProjectLanguage;
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else if (extension.Equals(".cs", StringComparison.OrdinalIgnoreCase))
                    {
                        if (MessageBoxes.ShowDialog(string.Format("Found C# code file '{0}'.\n\nMake this a C# project?", fullFilePath), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            Host.SelectedProject.VsProjectLanguage = CodeGenerationLanguage.CSharp.ToString();
                            Host.SelectedProject.UserSettings.ProjectLanguage = Host.SelectedProject.ProjectLanguage;
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        MessageBoxes.ShowErrorDialog("Unable to add file. '" + fullFilePath + "' is not a valid C# or Visual Basic file.");
                        return null;
                    }

                    break;
            }

            string toFilePath = fullFilePath;
            // A file inside the project folder keeps its path; the prefix test uses StartsWith
            // with the current culture and is case-sensitive. A file from outside goes into the
            // last selected folder under its own name, and an existing file at that destination
            // stops the import.
            if (!fullFilePath.StartsWith(this.ProjectModel.DataManager.OwnerProject.ProjectFullPath))
            {
                ProjectViewFolderItemModel folder = LastSelectedFolder();
                if (folder != null)
                {
                    toFilePath = Path.Combine(folder.Path, Path.GetFileName(fullFilePath));
                }

                if (File.Exists(toFilePath))
                {
                    InteractionService.TriggerErrorRequest(new Error { Message = string.Format("Unable to add code file {0}. File with the same path already exists in the project.", toFilePath) });
                    return null;
                }
            }

            ImportCodeFileArgs args = new ImportCodeFileArgs(fullFilePath, toFilePath);

            return this.ProjectModel.DataManager.LightProject.ImportCodeFile(args);
        }

        /// <summary>
        /// Accepts .tstest and .aii files. A code-behind is found by appending .cs or .vb to the
        /// test path, so C:\x\Login.tstest pairs with C:\x\Login.tstest.cs. A code-behind in the
        /// other language than the project's stops the import. With no language set, the user may
        /// adopt the file's language; declining imports the test without its code-behind. Adopting
        /// C# also compiles the project before element code is regenerated.
        /// </summary>
        private LightTest ImportTest()
        {
            OpenFileDialog dlg = new OpenFileDialog();

            dlg.Filter = string.Format("Test Files (*{0}, *{1})|*{0};*{1}", ".tstest", ".aii");
            dlg.DefaultExt = ".tstest".Substring(1);
            dlg.Multiselect = false;
            dlg.Title = "Select a Test";

            if (dlg.ShowDialog(new Win32Window(Host.UIInteraction.MainWindowHandle)) != System.Windows.Forms.DialogResult.OK)
            {
                return null;
            }

            string file = dlg.FileName;

            bool hasCodeBehind = false;

            string filepathCS = file + ".cs";
            string filepathVB = file + ".vb";

            switch (Host.SelectedProject.ProjectLanguage)
            {
                case CodeGenerationLanguage.VisualBasic:

                    if (File.Exists(filepathCS))
                    {
                        MessageBoxes.ShowWarningDialog("Unable add C# code-behind to a Visual Basic project.");
                        return null;
                    }

                    hasCodeBehind = File.Exists(filepathVB);
                    break;

                case CodeGenerationLanguage.CSharp:

                    if (File.Exists(filepathVB))
                    {
                        MessageBoxes.ShowErrorDialog("Unable add Visual Basic code-behind file to a C# project.");
                        return null;
                    }

                    hasCodeBehind = File.Exists(filepathCS);
                    break;

                default:

                    if (File.Exists(filepathVB))
                    {
                        if (MessageBoxes.ShowDialog(string.Format("Found Visual Basic code-behind file '{0}'.\n\nMake this a Visual Basic project?", filepathVB), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            hasCodeBehind = true;

                            Host.SelectedProject.VsProjectLanguage = CodeGenerationLanguage.VisualBasic.ToString();
                            Host.SelectedProject.UserSettings.ProjectLanguage = Host.SelectedProject.ProjectLanguage;
                            Host.SelectedProject.RegenerateElementsCode();
                        }
                    }
                    else if (File.Exists(filepathCS))
                    {
                        if (MessageBoxes.ShowDialog(string.Format("Found C# code-behind file '{0}'.\n\nMake this a C# project?", filepathCS), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            hasCodeBehind = true;

                            Host.SelectedProject.VsProjectLanguage = CodeGenerationLanguage.CSharp.ToString();
                            Host.SelectedProject.UserSettings.ProjectLanguage = Host.SelectedProject.ProjectLanguage;
                            Host.SelectedProject.Compile(true);
                            Host.SelectedProject.RegenerateElementsCode();
                        }
                    }

                    break;
            }

            string toFilePath = file;
            if (!file.StartsWith(this.ProjectModel.DataManager.OwnerProject.ProjectFullPath))
            {
                ProjectViewFolderItemModel folder = LastSelectedFolder();
                if (folder != null)
                {
                    toFilePath = Path.Combine(folder.Path, Path.GetFileName(file));
                }
            }

            // A destination that exists but is listed as excluded may be imported again at its own
            // path.
            if (!IsExcludedFile(toFilePath) && File.Exists(toFilePath))
            {
                InteractionService.TriggerErrorRequest(new Error { Message = string.Format("Unable to add test {0}. File with the same path already exists in the project.", toFilePath) });
                return null;
            }

            ImportTestArgs args = new ImportTestArgs(file, toFilePath, hasCodeBehind, Host.SelectedProject.ProjectLanguage);
            return this.ProjectModel.DataManager.LightProject.ImportTest(args);
        }

        /// <summary>
        /// Exclusions are stored relative to the project folder. Each one is combined with that
        /// folder and compared exactly and case-sensitively, so C:\P\a.tstest and C:\p\a.tstest do
        /// not match.
        /// </summary>
        private bool IsExcludedFile(string toPath)
        {
            Project owner = this.ProjectModel.DataManager.OwnerProject;

            foreach (string relativePath in owner.UserSettings.ExcludedFiles.ToList())
            {
                string fullPath = Path.Combine(owner.ProjectFullPath, relativePath);
                if (toPath == fullPath)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The path is quoted so a folder name with spaces reaches explorer.exe as one argument.
        /// </summary>
        private void OpenFolderInWindowsExplorer()
        {
            ProjectViewFolderItemModel folder = LastSelectedFolder();

            if (folder != null)
            {
                System.Diagnostics.Process.Start("explorer.exe", "\"" + folder.Path + "\"");
            }
        }

        /// <summary>
        /// A selected test takes precedence over a selected code file; nothing happens when neither
        /// is selected.
        /// </summary>
        private void ShowFileInWindowsExplorer()
        {
            ProjectViewLightTestItemModel lTest = LastSelectedTest();
            ProjectViewLightCodeFileItemModel lCf = LastSelectedCodeFile();

            if (lTest != null)
            {
                ShowFileInWindowsExplorer(lTest.Test.Path);
            }
            else if (lCf != null)
            {
                ShowFileInWindowsExplorer(lCf.LightCodeFile.Path);
            }
        }

        public void ShowFileInWindowsExplorer(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            // The /select switch opens the containing folder with the file highlighted.
            System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + path + "\"");
        }

        /// <summary>
        /// Shows the properties dialog right away while the full test loads in the background. The
        /// local OpenTest is async void and wrapped in a Task, so that Task completes at the first
        /// await and the load is never awaited here. When the load finds the test, the light test's
        /// values are copied into it and the view model is filled. A missing test shows an error
        /// and triggers a project refresh.
        /// </summary>
        private void PreviewTestProperties()
        {
            ProjectViewLightTestItemModel lTest = LastSelectedTest();
            if (lTest != null)
            {
                PreviewItemPropertiesView view = new PreviewItemPropertiesView();
                var viewModel = new PreviewItemPropertiesModel();
                view.DataContext = viewModel;
                TestBase test = null;

                async void OpenTest()
                {
                    test = await GetTestAsync(lTest.Test.Id);

                    if (test == null)
                    {
                        controlView.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            InteractionService.TriggerErrorRequest(new Error
                            {
                                Message =
                                    string.Format("The '{0}' was not found!", lTest.DisplayName)
                            });
                            // let it get refreshed
                            ProjectModel.DataManager.LightProject.SmartRefresh(true);
                        }));
                        return;
                    }

                    SyncLightTestWithTest(lTest.Test, test);
                    viewModel.Item = test.GetUserProperties();
                    viewModel.IsBusy = false;
                    viewModel.Test = test;
                }

                System.Threading.Tasks.Task task = new System.Threading.Tasks.Task(OpenTest);
                task.Start();

                // test is read after the dialog closes. If the background load has not set it by
                // then, OK changes nothing. Otherwise the edits are written to the test, copied
                // back to the light test, and change notifications follow.
                if (ModalWindow.Show(view, ControlView.ParentOfType<Window>(), 550, 600, true) == DialogResult.OK && test != null)
                {
                    test.SetUserProperties(viewModel.Item);

                    SyncLightTestWithTest(lTest, test);
                    lTest.IsDirty = true;
                    Host.FireTestPropertyChanged(new TestPropertyChangedEventArgs(test, null));
                    List<ProjectViewItemModelBase> itemsToUpdate = new List<ProjectViewItemModelBase>();
                    itemsToUpdate.Add(lTest);
                    ProjectModel.TestDetails.Overview.Update(itemsToUpdate);
                }
            }
        }

        /// <summary>
        /// Copies six properties from the light test into the loaded full test, so the dialog
        /// starts from the values the tree shows.
        /// </summary>
        private void SyncLightTestWithTest(LightTest lTest, TestBase test)
        {
            if (lTest == null || test == null)
            {
                return;
            }

            test.Owner = lTest.Owner;
            test.Description = lTest.Description;
            test.Priority = lTest.Priority;
            test.CustomProperty1 = lTest.CustomProperty1;
            test.CustomProperty2 = lTest.CustomProperty2;
            test.CustomProperty3 = lTest.CustomProperty3;
        }

        /// <summary>
        /// Works in the reverse direction: it copies the same six properties from the edited full
        /// test back into the tree's light test.
        /// </summary>
        private void SyncLightTestWithTest(ProjectViewLightTestItemModel lTestModel, TestBase test)
        {
            if (lTestModel == null || test == null)
            {
                return;
            }

            LightTest lTest = lTestModel.Test;
            lTest.Owner = test.Owner;
            lTest.Description = test.Description;
            lTest.Priority = test.Priority;
            lTest.CustomProperty1 = test.CustomProperty1;
            lTest.CustomProperty2 = test.CustomProperty2;
            lTest.CustomProperty3 = test.CustomProperty3;
        }

        #endregion

        #region Source Control

        /// <summary>
        /// The user picks a server folder. Without a local mapping, the project goes into a chosen
        /// folder plus the server folder's name, so D:\Work and Suite give D:\Work\Suite. The
        /// current project is closed with the save prompt and no welcome view. Only after a
        /// successful close is the project opened. The continuation runs on a pool thread, so the
        /// open is queued to the UI dispatcher.
        /// </summary>
        private void OpenSourceControlledProject(SourceControlType sourceControlType)
        {
            BindProjectDialog dialog = new BindProjectDialog(Host.UIInteraction.MainWindowHandle, sourceControlType, BindProjectDialog.DialogType.Open);
            if (ModalWindow.Show(dialog) == DialogResult.Cancel || dialog.SelectedItem == null)
            {
                return;
            }
            ServerFolder serverFolder = dialog.SelectedItem as ServerFolder;
            string localPath = serverFolder.LocalPath;
            if (localPath == null)
            {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                folderBrowserDialog.Description = "Select a Folder to Save the Project In";
                if (folderBrowserDialog.ShowDialog(new Win32Window(Host.UIInteraction.MainWindowHandle)) != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                localPath = System.IO.Path.Combine(folderBrowserDialog.SelectedPath, serverFolder.FriendlyName);
            }
            CloseProjectAsync(false).ContinueWith(t =>
            {
                if (t.Result)
                {
                    this.ControlView.Dispatcher.InvokeAsync(() =>
                        Host.OpenProjectFromSourceControl(serverFolder, localPath));
                }
            });
        }

        /// <summary>
        /// Without a repository binding, the bind dialog selects a server folder. For TFS, any
        /// project folder whose name contains $ blocks binding. After the project is added, a Git
        /// provider raises a branch-changed event with its current branch. A project that already
        /// has a repository is reconnected instead.
        /// </summary>
        private void BindProjectToSourceControl(SourceControlType sourceControlType)
        {
            if (Host.SelectedProject.RootNode.Repository == null)
            {
                BindProjectDialog bpd = new BindProjectDialog(Host.UIInteraction.MainWindowHandle, sourceControlType, BindProjectDialog.DialogType.Bind, Host.SelectedProject.Id);
                bpd.ProjectName = Host.SelectedProject.Name;
                bpd.ProjectFullPath = Host.SelectedProject.ProjectFullPath;
                if (ModalWindow.Show(bpd) == DialogResult.Cancel)
                {
                    return;
                }

                if (bpd.SelectedItem != null)
                {
                    if (bpd.SelectedItem.Repository.ServerType == SourceControlType.TFS && this.ProjectModel.DataManager.LightProject.LightProjectElements.OfType<LightFolder>()
                        .Any(f => f.FriendlyName.Contains("$")))
                    {
                        InteractionService.TriggerErrorRequest(new Error { Message = "Some of the project folders' names contain '$' which is illegal character for source control.\nPlease remove the '$' and try again." });
                        return;
                    }

                    ServerFolder serverFolder = (ServerFolder)bpd.SelectedItem;
                    Host.AddProjectToSourceControl(serverFolder.Repository, serverFolder.Path);

                    SourceControlProviderBase provider = projectModel.DataManager.SourceControlProvider;
                    if (provider.SourceControl.ServerType == SourceControlType.Git)
                    {
                        this.Host.FireBranchChanged(provider.CurrentBranch);
                    }
                }
            }
            else
            {
                Host.ReconnectToSourceControl(Host.SelectedProject.RootNode);
            }
        }

        /// <summary>
        /// Records the branch before the dialog and reads the result from the control's Tag
        /// afterwards. A different name, compared case-insensitively, reopens the project from its
        /// folder without saving and then raises the branch-changed event. The cursor is reset in
        /// finally, also when the control cannot be created.
        /// </summary>
        private void ShowBranchManagementDialog(string dialogTitle)
        {
            try
            {
                System.Windows.Input.Mouse.SetCursor(System.Windows.Input.Cursors.Wait);

                var branchControl =
                SourceControlFactory.GetBranchManagementControl(SourceControlType.Git, dialogTitle) as System.Windows.Controls.UserControl;

                if (branchControl == null)
                {
                    TraceInfo.TestStudio.WriteLine("Unable to load branch management dialog.");
                    return;
                }

                string initialBranch = projectModel.DataManager.SourceControlProvider.CurrentBranch;
                ModalWindow.Show(branchControl, 500, double.NaN);

                string newBranch = (string)branchControl.Tag;
                if (!string.Equals(initialBranch, newBranch, StringComparison.OrdinalIgnoreCase))
                {
                    string projectPath = projectModel.DataManager.OwnerProject.ProjectFullPath;
                    OpenProjectAsync(projectPath, false, skipSaving: true);

                    this.Host.FireBranchChanged(newBranch);
                }
            }
            finally
            {
                System.Windows.Input.Mouse.SetCursor(System.Windows.Input.Cursors.Arrow);
            }

        }

        /// <summary>
        /// The wait cursor is restored in finally, even if pushing throws.
        /// </summary>
        private void PushCommitedChanges()
        {
            try
            {
                System.Windows.Input.Mouse.SetCursor(System.Windows.Input.Cursors.Wait);
                ProjectModel.DataManager.SourceControlProvider.PushCommittedChanges();
            }
            finally
            {
                System.Windows.Input.Mouse.SetCursor(System.Windows.Input.Cursors.Arrow);
            }
        }

        /// <summary>
        /// Compares case-insensitively against the item path with its extension replaced. For
        /// C:\P\a.tstest and .resx the candidate is C:\P\a.resx.
        /// </summary>
        private bool MatchesFilePath(string changePath, string itemPath, string newExtension)
        {
            return string.Equals(changePath, Path.ChangeExtension(itemPath, newExtension), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Compares the file's last extension ordinally and case-sensitively, so a.resx matches
        /// .resx but a.RESX does not.
        /// </summary>
        private bool HasExtension(string changeFileName, params string[] extensions)
        {
            foreach (string extension in extensions)
            {
                if (string.Equals(Path.GetExtension(changeFileName), extension))
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Dirty selected items and their dirty descendants are offered for saving, and a cancel
        /// stops here. The states of the flattened selection are refreshed. A missing local test or
        /// code file aborts with an error, while remote modifications only produce a notice. Every
        /// pending change is listed, flagged when it matches a kept item, and confirmed in
        /// PromptItemsToCommit.
        /// </summary>
        private void CommitSelectedItems(string commandText)
        {
            IList<LightProjectElement> modifiedItems = new List<LightProjectElement>();
            Dictionary<PendingChangeInfo, bool> changesToCommit = new Dictionary<PendingChangeInfo, bool>();

            try
            {
                System.Windows.Input.Mouse.SetCursor(System.Windows.Input.Cursors.Wait);

                IList<ProjectViewItemModelBase> dirtySelectedItems = GetSelectedDirtyLightProjectElements(this.ProjectModel.SelectedItems);
                List<LightProjectElement> dirtyLightProjectElements = GetLightProjectElementsFromModels(dirtySelectedItems);

                if (Host.PromptAndSaveFiles(dirtyLightProjectElements, false) == false)
                {
                    return;
                }

                modifiedItems = GetAllSelectedElementsAsFlatList();
                ProjectModel.DataManager.SourceControlProvider.QueryLightProjectElementsState(modifiedItems.ToArray());

                // Only tests and code files are checked for existence on disk; folders and other
                // elements are not.
                if (modifiedItems.Any(item => (item is LightTest || item is LightCodeFile) && !File.Exists(item.Path)))
                {
                    InteractionService.TriggerErrorRequest(new Error { Message = "Some of the file selected to check-in are missing locally!" + Environment.NewLine + "Please reload the project and check-in again." });
                    return;
                }

                if (modifiedItems.Any(item => item.SourceControlStatus == SourceControlStatus.RemotelyModified))
                {
                    InteractionService.TriggerNotificationRequest(new Notification { Message = "Some of the items where modified outside of TestStudio!" + Environment.NewLine + "Please 'Get Latest' before checking-in" });
                }

                // Folders are kept whatever their status. Other items are kept only if locally
                // modified, uncontrolled, locally deleted or checked out for add.
                modifiedItems = modifiedItems.Where(item => 
                item is LightFolder ||
                item.SourceControlStatus == SourceControlStatus.LocallyModified ||
                item.SourceControlStatus == SourceControlStatus.NotControlled ||
                item.SourceControlStatus == SourceControlStatus.LocallyDeleted ||
                item.SourceControlStatus == SourceControlStatus.CheckedOutForAdd).ToList();

                // Data sources are added only when the project folder itself is part of the
                // selection.
                if (this.ProjectModel.SelectedItems.Contains(this.ProjectModel.ProjectFolderModel))
                {
                    foreach (LightDataSourceElement item in this.ProjectModel.DataManager.Data.DataSourceItems)
                    {

                        if (item.SourceControlStatus == SourceControlStatus.LocallyModified ||
                            item.SourceControlStatus == SourceControlStatus.NotControlled ||
                            item.SourceControlStatus == SourceControlStatus.LocallyDeleted ||
                            item.SourceControlStatus == SourceControlStatus.CheckedOutForAdd)
                        {
                            modifiedItems.Add(item);
                        }
                    }
                }

                // Pending changes are sorted by local path in descending order. Each is flagged
                // when any kept item matches through ShouldMarkItemForCommit; unflagged changes
                // are still passed to the dialog.
                foreach (PendingChangeInfo change in ProjectModel.DataManager.SourceControlProvider
                    .QueryPendingChanges().ToList()
                    .OrderByDescending(p => p.LocalPath).ToList())
                {
                    bool isRelatedPendingChange = false;
                    foreach (var modifiedItem in modifiedItems)
                    {
                        if (ShouldMarkItemForCommit(modifiedItem, change))
                        {
                            isRelatedPendingChange = true;
                            break;
                        }
                    }

                    changesToCommit.Add(change, isRelatedPendingChange);
                }
            }
            finally
            {
                System.Windows.Input.Mouse.SetCursor(System.Windows.Input.Cursors.Arrow);
            }

            PromptItemsToCommit(commandText, changesToCommit, modifiedItems);
        }

        /// <summary>
        /// Decides by path rules, all case-insensitive, whether a pending change belongs to an
        /// element. An element at the project root matches every change. In the same folder, an
        /// element matches its own path, its path minus the last extension, a change sharing the
        /// base name of a double-extension element, and its .resx or .imgstore companion. For
        /// example, C:\P\login.tstest.cs matches C:\P\login.tstest, and C:\P\login.tstest matches
        /// C:\P\login.resx.
        /// </summary>
        private bool ShouldMarkItemForCommit(LightProjectElement item, PendingChangeInfo change)
        {
            if (string.Equals(item.Path, item.ProjectRootPath, StringComparison.OrdinalIgnoreCase))
            {
                // if entire project is renamed (project folder is parent of the whole tree)
                return true;
            }
            if (string.Equals(change.LocalPath, item.Path, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            string changeFolder = Path.GetDirectoryName(change.LocalPath);
            string itemFolder = Path.GetDirectoryName(item.Path);
            if (string.Equals(changeFolder, itemFolder, StringComparison.OrdinalIgnoreCase))
            {
                string changeWithoutExtension = Path.Combine(changeFolder, Path.GetFileNameWithoutExtension(change.LocalPath));
                string itemWithNewExtension = Path.Combine(itemFolder, Path.GetFileNameWithoutExtension(item.Path));

                if (string.Equals(change.LocalPath, itemWithNewExtension, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }

                if (Path.HasExtension(itemWithNewExtension) &&
                    string.Equals(changeWithoutExtension, Path.Combine(itemFolder, Path.GetFileNameWithoutExtension(itemWithNewExtension)), StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }

                if (this.MatchesFilePath(change.LocalPath, item.Path, ".resx")
                    || this.MatchesFilePath(change.LocalPath, item.Path, ".imgstore"))
                {
                    return true;
                }
            }

            // additional verification for deleted items (with extensions we use are different from windows extensions, when we add it to TFS)
            if (change.IsDelete)
            {
                // Cover deleted item with extension we have
                string changeFileName = Path.GetFileName(change.LocalPath);
                string itemFileName = Path.GetFileName(item.Path);
                string changeFileNameWithoutExtension = Path.GetFileNameWithoutExtension(change.LocalPath);
                string itemFileNameWithoutExtension = Path.GetFileNameWithoutExtension(item.Path);

                // Deleted changes are also compared by file name alone, ignoring folders. A match
                // is an equal name, a change named like the element without its extension, or a
                // shared base with a double-extension element.
                if (string.Equals(changeFileName, itemFileName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                if (string.Equals(changeFileName, itemFileNameWithoutExtension, StringComparison.OrdinalIgnoreCase))
                {
                    // when deleting a folder, we get the folder path returned as well
                    return true;
                }
                if (Path.HasExtension(itemFileNameWithoutExtension) &&
                    string.Equals(changeFileNameWithoutExtension, Path.GetFileNameWithoutExtension(itemFileNameWithoutExtension), StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                // Any deleted .resx, .imgstore, .tstest or .aii file in the element's folder
                // counts as related; the extension test is case-sensitive.
                if (string.Equals(Path.GetDirectoryName(change.LocalPath), Path.GetDirectoryName(item.Path), StringComparison.OrdinalIgnoreCase))
                {
                    // only folder matches
                    if (this.HasExtension(changeFileName, ".resx", ".imgstore", ".tstest", ".aii"))
                    {
                        return true;
                    }
                }
                // For an element that is an existing folder on disk, every deleted path starting
                // with its path matches.
                if (Directory.Exists(item.Path))
                {
                    return change.LocalPath.StartsWith(item.Path);
                }
            }

            return false;
        }

        /// <summary>
        /// Commits only the files the user leaves checked, with the entered comment. Success or
        /// failure goes to the source-control output category, with the provider's error message on
        /// failure. Afterwards the committed elements' states are re-read. Test lists whose files
        /// were checked get a fresh status and have their scheduled runs updated.
        /// </summary>
        private void PromptItemsToCommit(string commandText, Dictionary<PendingChangeInfo, bool> pendingChanges, IList<LightProjectElement> elementsToCommit)
        {
            GetCommentDialog commentDialog = new GetCommentDialog(commandText, pendingChanges);
            if (ModalWindow.Show(commentDialog, 500, 600) == DialogResult.Cancel)
            {
                return;
            }

            try
            {
                System.Windows.Input.Mouse.SetCursor(System.Windows.Input.Cursors.Wait);
                // The query is deferred, so it reads the dialog's choices when the loop below
                // enumerates it, after the commit.
                var testListNodes = Host.SelectedProject.RootNode.TestLists.TestListNodes.Where(
                    list => commentDialog.AllItemsToCheckIn.Any(ftc => ftc.FilePath == list.FilePath && ftc.ShouldCheckIn));
                SourceControlProviderBase provider = ProjectModel.DataManager.SourceControlProvider;
                string message = string.Empty;
                if (provider.CommitFiles(commentDialog.Comment, commentDialog.SelectedFilePathsToCheckIn.ToArray()))
                {
                    message =
                        string.Format(
                            "{0} files have been successfully committed to source control.",
                            commentDialog.SelectedFilePathsToCheckIn.Count);

                    // The message and its category travel as a tuple through a routed command with
                    // no target.
                    OutputPanelCommands.SetInfoOutput.Execute(new System.Tuple<string, OutputCategory>(message, OutputCategory.SourceControl), null);
                }
                else
                {
                    message =
                        "Operation failed! Please resolve any conflicts out of Test Studio and try again. Error: " +
                        provider.SourceControl.ErrorMessage;
                    OutputPanelCommands.SetInfoOutput.Execute(new System.Tuple<string, OutputCategory>(message, OutputCategory.SourceControl), null);
                }

                LightProjectElement[] commitedItems =
                    GetLightProjectElementsAsFlatListByFilePath(commentDialog.SelectedFilePathsToCheckIn)
                        .ToArray();
                provider.QueryLightProjectElementsState(commitedItems);

                //Notify scheduling service about updated test lists node. Update only those that have an entry in the commit dialog.
                foreach (var list in testListNodes)
                {
                    list.SourceControlStatus = provider.SourceControl.QueryStatus(provider.Info, list.FilePath);
                    this.ProjectModel.Host.SchedulingManager.UpdateScheduledRunsForTestListAsync(list.TestList);
                }
            }
            finally
            {
                System.Windows.Input.Mouse.SetCursor(System.Windows.Input.Cursors.Arrow);
            }
        }

        /// <summary>
        /// Commits only the selected data source from the data pane. The dialog lists its path, the
        /// data manager expands it into check-in paths, and the count of those paths is reported.
        /// </summary>
        private void CommitDataItems(string commandText)
        {
            DataItemModel selectedDataSourceModel = this.ProjectModel.SelectedDataItem;

            if (selectedDataSourceModel == null)
            {
                return;
            }

            GetCommentDialog commentDialog = new GetCommentDialog(commandText, new List<string> { selectedDataSourceModel.Path });

            if (ModalWindow.Show(commentDialog, 500, 600) == DialogResult.Cancel)
            {
                return;
            }

            System.Windows.Input.Mouse.SetCursor(System.Windows.Input.Cursors.Wait);
            var elementsToCheckin = new List<LightProjectElement>() { selectedDataSourceModel.DataItem as LightProjectElement };
            List<string> checkinPaths = this.ProjectModel.DataManager.GetCheckInPathsByElements(elementsToCheckin);
            SourceControlProviderBase provider = ProjectModel.DataManager.SourceControlProvider;
            string message = string.Empty;
            if (provider.CommitFiles(commentDialog.Comment, checkinPaths.ToArray()))
            {
                message = string.Format("{0} files have been successfully committed to source control.", checkinPaths.Count);

                OutputPanelCommands.SetInfoOutput.Execute(new System.Tuple<string, OutputCategory>(message, OutputCategory.SourceControl), null);
            }
            else
            {
                message = "Operation failed! Please resolve any conflicts out of Test Studio and try again. Error: " + provider.SourceControl.ErrorMessage;
                OutputPanelCommands.SetInfoOutput.Execute(new System.Tuple<string, OutputCategory>(message, OutputCategory.SourceControl), null);
            }

            provider.QueryLightProjectElementsState(elementsToCheckin.ToArray());
            System.Windows.Input.Mouse.SetCursor(System.Windows.Input.Cursors.Arrow);
        }

        /// <summary>
        /// Checks out every selected element through the data manager, whatever its current state.
        /// </summary>
        private void TfsCheckOutSelectedItems()
        {
            List<LightProjectElement> items = GetLightProjectElementsFromModels(this.ProjectModel.SelectedItems);
            this.ProjectModel.DataManager.TFSCheckOutElements(items);
        }

        /// <summary>
        /// Adds by path only the selected elements that are not under source control, then
        /// refreshes their states.
        /// </summary>
        private void TfsAddSelectedItems()
        {
            List<LightProjectElement> items = GetLightProjectElementsFromModels(this.ProjectModel.SelectedItems.Where(i => i.SourceControlStatus == SourceControlStatus.NotControlled).ToList());
            var filePaths = items.Select(i => i.Path).ToArray();
            this.ProjectModel.DataManager.AddFilesToSourceControl(filePaths);
            this.ProjectModel.DataManager.SourceControlProvider.QueryLightProjectElementsState(items.ToArray());
        }

        /// <summary>
        /// Undoes pending deletes first. The returned paths let uncontrolled or unmodified elements
        /// whose deletion was just undone join the revert. The other candidates in the flattened
        /// selection are locally modified, locally deleted or added elements. The reverted count
        /// goes to the output panel. When anything was reverted, the project is reopened from the
        /// first element's root without saving.
        /// </summary>
        private void RevertItemChange()
        {
            var revertedDeletesPaths = ProjectModel.DataManager.UndoPendingDeletes();
            var itemsToRevert = GetAllSelectedElementsAsFlatList()
                .Where(item => item.SourceControlStatus == SourceControlStatus.LocallyModified ||
                               item.SourceControlStatus == SourceControlStatus.LocallyDeleted ||
                               item.SourceControlStatus == SourceControlStatus.CheckedOutForAdd ||
                               (item.SourceControlStatus == SourceControlStatus.NotControlled && revertedDeletesPaths.Contains(item.Path))
                               || (item.SourceControlStatus == SourceControlStatus.Unmodified && revertedDeletesPaths.Contains(item.Path))
                ).ToList();

            // The second argument is true exactly when the list is not empty.
            ProjectModel.DataManager.RevertElements(itemsToRevert, itemsToRevert.Any());

            string message = string.Format("{0} files have been successfully reverted.", itemsToRevert.Count);
            OutputPanelCommands.SetInfoOutput.Execute(new System.Tuple<string, OutputCategory>(message, OutputCategory.SourceControl), null);

            if (itemsToRevert.Any())
            {
                LightProjectElement firstItem = itemsToRevert.FirstOrDefault();

                OpenProjectAsync(firstItem.ProjectRootPath, false, skipSaving: true);
                return;
            }
            else
            {
                foreach (LightTest test in itemsToRevert.OfType<LightTest>().ToList())
                {
                    Host.FireTestReloaded(test);

                    bool testWasRenamed = this.ProjectModel.DataManager.LightProject.LightProjectElements.Any(t =>
                    {
                        var lightTest = t as LightTest;
                        return lightTest != null && lightTest.Id == test.Id &&
                             !string.Equals(lightTest.Path, test.Path, StringComparison.OrdinalIgnoreCase);
                    });
                    if (testWasRenamed)
                    {
                        ProjectViewItemModelBase modelToRemove =
                            GetModelByObject(this.ProjectModel.ProjectItems.First() as ProjectViewFolderItemModel,
                                test);
                        modelToRemove.Parent.Children.Remove(modelToRemove);
                    }
                }
            }

            foreach (LightCodeFile codeFile in itemsToRevert.OfType<LightCodeFile>().ToList())
            {
                Host.CodeService.ReloadCodeBehind(codeFile);
            }

            Host.FireCodeFilesReverted();
        }

        /// <summary>
        /// Null elements means the flattened selection, or the whole project when nothing is
        /// selected. After fetching, each test in the list is announced as reloaded, and the
        /// project-selected event is raised again for the current project.
        /// </summary>
        private void GetLatestVersion(IList<LightProjectElement> elements = null)
        {
            if (elements == null)
            {
                elements = GetAllSelectedElementsAsFlatList();
            }
            try
            {
                System.Windows.Input.Mouse.SetCursor(System.Windows.Input.Cursors.Wait);
                this.ProjectModel.DataManager.GetLatestVersionElements(elements);
            }
            finally
            {
                System.Windows.Input.Mouse.SetCursor(System.Windows.Input.Cursors.Arrow);
            }

            foreach (LightTest test in elements.OfType<LightTest>().ToList())
            {
                Host.FireTestReloaded(test);
            }

            Host.FireProjectSelected(new ProjectEventArgs(Host.SelectedProject));
        }

        #endregion Source Control

        #region Private Methods
        /// <summary>
        /// Returns the selected items plus all their descendants, with no descendant added twice.
        /// With an empty selection it returns everything below the project folder, but not the
        /// folder itself.
        /// </summary>
        private IList<LightProjectElement> GetAllSelectedElementsAsFlatList()
        {
            var allSelectedItems = new List<ProjectViewItemModelBase>();

            allSelectedItems.AddRange(this.ProjectModel.SelectedItems);

            if (this.ProjectModel.SelectedItems.Count > 0)
            {
                foreach (ProjectViewItemModelBase item in this.ProjectModel.SelectedItems)
                {
                    GetSelectedItemsChildrenRecursive(item, allSelectedItems);
                }
            }
            else
            {
                GetSelectedItemsChildrenRecursive(ProjectModel.ProjectFolderModel, allSelectedItems);
            }

            return GetLightProjectElementsFromModels(allSelectedItems);
        }

        /// <summary>
        /// Walks the whole tree and keeps the elements whose path appears in filePaths, using exact
        /// string equality.
        /// </summary>
        private IList<LightProjectElement> GetLightProjectElementsAsFlatListByFilePath(IList<string> filePaths)
        {
            var allSelectedItems = new List<ProjectViewItemModelBase>();

            allSelectedItems.AddRange(this.ProjectModel.ProjectItems);

            if (this.ProjectModel.ProjectItems.Count > 0)
            {
                foreach (ProjectViewItemModelBase item in this.ProjectModel.ProjectItems)
                {
                    GetSelectedItemsChildrenRecursive(item, allSelectedItems);
                }
            }

            return
                GetLightProjectElementsFromModels(allSelectedItems).Where(pe => filePaths.Contains(pe.Path)).ToList();
        }

        /// <summary>
        /// When any selected item is unsaved, the user may save the whole selection first;
        /// declining still records the items. The container then holds the operation and an array
        /// copy of the selection for the next paste.
        /// </summary>
        private void CopyCutSelectedItems(FileOperations operation)
        {
            var selectedItems = this.ProjectModel.SelectedItems;
            bool save = false;
            if (selectedItems.Any(item => item.IsDirty))
            {
                var interactionService = Host.ScopedContainer.Resolve<IUserInteractionService>();
                var prompt = new Prompt { Message = "Save files first?" };
                interactionService.TriggerPromptRequest(prompt);
                if (prompt.Option == InteractionOptions.Yes)
                {
                    save = true;
                }
                if (save)
                {
                    this.ProjectModel.DataManager.LightProject.SaveProjectElements(GetLightProjectElementsFromModels(selectedItems));
                }
            }
            FileOperationsContainer.AddItems(operation, this.ProjectModel.SelectedItems.ToArray());
        }

        /// <summary>
        /// Repeats the CanPaste check and resolves the same destination. A copy leaves the
        /// container filled, so it can be pasted again; a cut moves the items and empties the
        /// container. Failures are traced, and the busy flag and selection are always cleared.
        /// </summary>
        private void PasteContainerItems()
        {
            if (!CanPaste())
            {
                return;
            }

            ProjectViewFolderItemModel parent = this.ProjectModel.SelectedItems.OfType<ProjectViewFolderItemModel>().LastOrDefault();
            if (parent == null)
            {
                ProjectViewLightTestItemModel lTest = this.ProjectModel.SelectedItems.OfType<ProjectViewLightTestItemModel>().LastOrDefault();
                if (lTest != null)
                {
                    parent = lTest.Parent as ProjectViewFolderItemModel;
                }
            }

            if (parent == null)
            {
                parent = this.ProjectModel.ProjectFolderModel;
            }

            IList<ProjectViewItemModelBase> itemsToPaste = FilterItems(FileOperationsContainer.AffectedItems.ToList());

            if (FileOperationsContainer.CurrentOperation == FileOperations.Cut)
            {
                itemsToPaste = itemsToPaste.Where(item => item.Parent != parent).ToList();
            }

            if (itemsToPaste.Count == 0)
            {
                return;
            }

            // Rejects a paste whose destination is one of the pasted folders.
            if (itemsToPaste.Contains(parent))
            {
                InteractionService.TriggerErrorRequest(new Error { Message = "The destination folder is a subfolder of the source folder!" });
                return;
            }

            projectModel.ProgressReporter.IsBusy = true;

            try
            {
                if (FileOperationsContainer.CurrentOperation == FileOperations.Copy)
                {
                    this.ProjectModel.DataManager.LightProject.CopyElements(parent.Folder, GetLightProjectElementsFromModels(itemsToPaste).ToArray());
                }
                else if (FileOperationsContainer.CurrentOperation == FileOperations.Cut)
                {
                    // paste the copied items
                    MoveItems(itemsToPaste, parent);
                    FileOperationsContainer.ClearContainer();
                }
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
            }
            finally
            {
                projectModel.ProgressReporter.IsBusy = false;
                projectModel.SelectedItems.Clear();
            }
        }

        /// <summary>
        /// Helper method, does the actual delete code file other than prompt
        /// </summary>
        private void DeleteCodeFile(ProjectViewLightCodeFileItemModel lcfModel)
        {
            // Raised synchronously on the UI thread, because DeleteSelectedItems and DeleteFolder
            // call this from a pool thread. The file is deleted only after the listeners have run.
            controlView.Dispatcher.Invoke((Action)(() =>
            {
                Host.FireCodeFileDeleted(lcfModel.LightCodeFile);
            }));

            this.ProjectModel.DataManager.LightProject.DeleteExternalCodeFile(lcfModel.LightCodeFile);
        }

        /// <summary>
        /// Detaches the model found for the code file and clears its parent reference; a file with
        /// no model in the tree is ignored.
        /// </summary>
        public void RemoveCodeItemFromTree(LightCodeFile codeFile)
        {
            ProjectViewItemModelBase re = GetModelByObject(this.ProjectModel.ProjectItems.First() as ProjectViewFolderItemModel, codeFile);
            if (re != null)
            {
                re.Parent.Children.Remove(re);
                re.Parent = null;
            }
        }

        /// <summary>
        /// Selects the element's model, expands every ancestor from the parent up to the root, and
        /// scrolls the model into view. An element with no model in the tree is ignored.
        /// </summary>
        public void LocateItemInProjectTree(LightProjectElement lightObject)
        {
            ProjectViewItemModelBase model = GetModelByObject(this.ProjectModel.ProjectItems.First() as ProjectViewFolderItemModel, lightObject);
            if (model != null)
            {
                this.ProjectModel.SelectedItems.Clear();
                this.ProjectModel.SelectedItems.Add(model);
                this.ControlView._testsListView.SelectedItem = model;
                for (ProjectViewItemModelBase parent = model.Parent; parent != null; parent = parent.Parent)
                {
                    this.ControlView._testsListView.ExpandHierarchyItem(parent, true);
                }

                this.ControlView._testsListView.ScrollIntoView(model);
            }
        }

        /// <summary>
        /// Flags the test model so its methods count as changed; only test elements can match here.
        /// </summary>
        public void InvalidateTestMethods(LightProjectElement lightObject)
        {
            ProjectViewLightTestItemModel model =
                GetModelByObject(this.ProjectModel.ProjectItems.First() as ProjectViewFolderItemModel, lightObject) as
                    ProjectViewLightTestItemModel;
            if (model != null)
            {
                model.IsCodeChanged = true;
            }
        }
        /// <summary>
        /// Searches depth-first from the given folder, comparing by reference. A code-behind under
        /// a test is checked only as the test's first child. Folders are searched but never
        /// returned, so a LightFolder element always yields null. The first match wins, and no
        /// match returns null.
        /// </summary>
        private ProjectViewItemModelBase GetModelByObject(ProjectViewFolderItemModel folder,
            LightProjectElement lightObject)
        {
            foreach (var item in folder.Children)
            {
                if (item.ItemKind == ProjectViewItemKind.CodeBehind)
                {
                    var codeModel = item as ProjectViewLightCodeFileItemModel;
                    if (codeModel.LightCodeFile == lightObject)
                    {
                        return codeModel;
                    }
                    else
                    {
                        continue;
                    }
                }
                if (item.ItemKind == ProjectViewItemKind.LightTest)
                {
                    ProjectViewLightTestItemModel lTest = item as ProjectViewLightTestItemModel;
                    if (lTest.Test == lightObject)
                    {
                        return lTest;
                    }

                    var cfModel = lTest.Children.FirstOrDefault() as ProjectViewLightCodeFileItemModel;
                    if (cfModel != null && cfModel.LightCodeFile == lightObject)
                    {
                        return cfModel;
                    }

                    continue;
                }

                if (item.ItemKind == ProjectViewItemKind.Folder)
                {
                    var result = GetModelByObject(item as ProjectViewFolderItemModel, lightObject);
                    if (result != null)
                    {
                        return result;
                    }

                    continue;
                }
            }


            return null;
        }

        /// <summary>
        /// Runs on a pool thread when DeleteSelectedItems calls it. A test used as a step elsewhere
        /// needs confirmation, which lists the referencing files by name. If the full test is
        /// cached, the deleted and closed events, plus a code-file deletion when it has
        /// code-behind, are queued with BeginInvoke, so they may run after the removal below.
        /// </summary>
        private void DeleteTest(ProjectViewLightTestItemModel ltModel)
        {
            var results = this.GetTestAsStepReferences(ltModel.Test);
            if (results.Count > 0)
            {
                string referencedBy = string.Empty;
                foreach (LightTestAsStepReference r in results)
                {
                    if (!string.IsNullOrEmpty(referencedBy))
                    {
                        referencedBy += ", ";
                    }
                    referencedBy += Path.GetFileName(r.ExtractedFrom);
                }
                
                DialogResult result =
                    MessageBoxes.ShowDialog(
                        string.Format(
                            "Test '{0}' is referenced at least by: {1}. \r\n We recommend fixing the parent test(s) prior to deleting the child one. " +
                            Environment.NewLine + Environment.NewLine + "Delete anyway?", ltModel.DisplayName, referencedBy), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result == DialogResult.No)
                {
                    return;
                }
            }

            // Only a full test already in the file-system provider's cache gets these events; it
            // is matched by UniqueId.
            TestBase testToDelete = Orchestrator.Current.Project.DataManager.FileSystemProvider.CachedTests.FirstOrDefault(t => t.UniqueId == ltModel.Test.Id);
            if (testToDelete != null)
            {
                //If the item is open, close it first. Fire test closed event, so it gets removed from the list of tabs.
                controlView.Dispatcher.BeginInvoke((Action)(() =>
                {
                    Host.FireTestDeleted(new DeleteTestEventArg(testToDelete));
                    Host.FireTestClosed(new TestEventArg(testToDelete as ArtOfTest.WebAii.Design.ProjectModel.Test));
                    if ((testToDelete as ArtOfTest.WebAii.Design.ProjectModel.Test) != null && (testToDelete as ArtOfTest.WebAii.Design.ProjectModel.Test).HasCodeBehind)
                    {
                        var cf = ltModel.Test.LightCodeFile;
                        Host.FireCodeFileDeleted(cf);
                    }
                }));

            }

            // The model leaves its parent before the project deletes the element.
            ltModel.Parent.Children.Remove(ltModel);
            this.ProjectModel.DataManager.LightProject.DeleteTest(ltModel.Test, true);
        }

        /// <summary>
        /// The project root is never deleted. The folder is detached from its parent first, then
        /// its children are deleted depth-first, and finally the folder element itself.
        /// </summary>
        private void DeleteFolder(ProjectViewFolderItemModel ltFolderModel)
        {


            if (ltFolderModel.IsProjectRoot)
            {
                return;
            }

            if (ltFolderModel.Parent != null)
            {
                ltFolderModel.Parent.Children.Remove(ltFolderModel);
            }

            // ToList takes a snapshot, because DeleteTest removes child models from this
            // collection during the loop.
            foreach (ProjectViewItemModelBase child in ltFolderModel.Children.ToList())
            {
                switch (child.ItemKind)
                {
                    case ProjectViewItemKind.LightTest:
                        DeleteTest(child as ProjectViewLightTestItemModel);
                        break;
                    case ProjectViewItemKind.CodeBehind:
                        DeleteCodeFile(child as ProjectViewLightCodeFileItemModel);
                        break;
                    case ProjectViewItemKind.Folder:
                        DeleteFolder(child as ProjectViewFolderItemModel);
                        break;
                }
            }

            this.ProjectModel.DataManager.LightProject.DeleteFolder(ltFolderModel.Folder);
        }

        private void ConnectProjectForScheduling()
        {
            Host.SchedulingManager.ConnectProjectForScheduling(this);
        }

        /// <summary>
        /// Collects dirty models at any depth, including dirty descendants of clean items. A dirty
        /// item selected together with its parent is returned twice.
        /// </summary>
        private IList<ProjectViewItemModelBase> GetSelectedDirtyLightProjectElements(IList<ProjectViewItemModelBase> items)
        {
            List<ProjectViewItemModelBase> result = new List<ProjectViewItemModelBase>();
            foreach (ProjectViewItemModelBase item in items)
            {
                if (item.IsDirty)
                {
                    result.Add(item);
                }

                result.AddRange(GetSelectedDirtyLightProjectElements(item.Children));
            }

            return result;
        }

        /// <summary>
        /// Maps each model to its element by kind and skips models of other kinds, so the result
        /// can be shorter than the input.
        /// </summary>
        private List<LightProjectElement> GetLightProjectElementsFromModels(IList<ProjectViewItemModelBase> models)
        {
            List<LightProjectElement> result = new List<LightProjectElement>();

            foreach (ProjectViewItemModelBase model in models)
            {
                if (model.ItemKind == ProjectViewItemKind.Folder)
                {
                    result.Add((model as ProjectViewFolderItemModel).Folder);
                }
                else if (model.ItemKind == ProjectViewItemKind.LightTest)
                {
                    result.Add((model as ProjectViewLightTestItemModel).Test);
                }
                else if (model.ItemKind == ProjectViewItemKind.Project)
                {
                    result.Add((model as ProjectViewProjectItemModel).LightProject);
                }
                else if (model.ItemKind == ProjectViewItemKind.CodeBehind)
                {
                    result.Add((model as ProjectViewLightCodeFileItemModel).LightCodeFile);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the last selected folder in selection order. With no folder selected, it falls
        /// back to the first top-level folder item, or null when there is none.
        /// </summary>
        private ProjectViewFolderItemModel LastSelectedFolder()
        {
            ProjectViewFolderItemModel folder = this.ProjectModel.SelectedItems.OfType<ProjectViewFolderItemModel>().LastOrDefault();

            if (folder == null)
            {
                folder =
                                    this.ProjectModel.ProjectItems.FirstOrDefault(
                                        item => item is ProjectViewFolderItemModel) as ProjectViewFolderItemModel;
            }

            return folder;
        }

        private ProjectViewLightTestItemModel LastSelectedTest()
        {
            return this.ProjectModel.SelectedItems.OfType<ProjectViewLightTestItemModel>().LastOrDefault();
        }

        private ProjectViewLightCodeFileItemModel LastSelectedCodeFile()
        {
            return this.ProjectModel.SelectedItems.OfType<ProjectViewLightCodeFileItemModel>().LastOrDefault();
        }

        /// <summary>
        /// Appends every descendant of parent to flatChildren depth-first, skipping models already
        /// present; a null list starts a new one.
        /// </summary>
        private List<ProjectViewItemModelBase> GetSelectedItemsChildrenRecursive(ProjectViewItemModelBase parent, List<ProjectViewItemModelBase> flatChildren)
        {
            if (flatChildren == null)
            {
                flatChildren = new List<ProjectViewItemModelBase>();
            }

            foreach (ProjectViewItemModelBase child in parent.Children)
            {
                if (!flatChildren.Contains(child))
                {
                    flatChildren.Add(child);
                }

                if (child.Children.Count > 0)
                {
                    GetSelectedItemsChildrenRecursive(child, flatChildren);
                }
            }

            return flatChildren;
        }

        /// <summary>
        /// Loads the full test on a pool thread, so the caller's thread is not blocked by the
        /// lookup.
        /// </summary>
        private async Task<TestBase> GetTestAsync(Guid id)
        {
            return await Task.Run(() => this.ProjectModel.DataManager.ProjectModule.GetTest(id, true));
        }

        #endregion Private Methods

        #region Private Static Methods

        /// <summary>
        /// True when any item is a direct child of locationItem, is locationItem itself, or has
        /// locationItem somewhere below it. A null location never matches.
        /// </summary>
        public static bool ContainsItems(ProjectViewItemModelBase locationItem, IList<ProjectViewItemModelBase> items)
        {
            if (locationItem == null)
            {
                return false;
            }

            foreach (ProjectViewItemModelBase item in items)
            {
                if (locationItem.Children.Contains(item) || item == locationItem || ContainsItem(locationItem, item))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when locationItem is a descendant of item at any depth; item itself is not
        /// compared. ContainsItem(A/B, A) is true, while ContainsItem(A, A) is false.
        /// </summary>
        private static bool ContainsItem(ProjectViewItemModelBase locationItem, ProjectViewItemModelBase item)
        {
            foreach (ProjectViewItemModelBase child in item.Children)
            {
                if (child == locationItem || ContainsItem(locationItem, child))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Keeps only items that have no ancestor in the list, preserving their order. For A, A/B
        /// and A/B/t, both B and t are dropped. B goes because A remains. t goes because the walk
        /// up passes B, which is no longer present, and reaches A.
        /// </summary>
        public static List<ProjectViewItemModelBase> FilterItems(IList<ProjectViewItemModelBase> list)
        {
            List<ProjectViewItemModelBase> filtered = new List<ProjectViewItemModelBase>(list);
            foreach (ProjectViewItemModelBase item in list)
            {
                for (ProjectViewItemModelBase parent = item.Parent; parent != null; parent = parent.Parent)
                {
                    if (filtered.Contains(parent))
                    {
                        filtered.Remove(item);
                        break;
                    }
                }
            }
            return filtered;
        }

        /// <summary>
        /// Moves item models into targetFolder one at a time, ordered by ItemKind. The destination
        /// is the folder name or file name under the target folder's path. If something already
        /// exists there, the item is skipped with a warning. Otherwise the tree is updated first,
        /// and the element is then moved on disk through the current project's data manager.
        /// </summary>
        public static void MoveItems(IList<ProjectViewItemModelBase> items, ProjectViewFolderItemModel targetFolder)
        {
            foreach (ProjectViewItemModelBase item in items.OrderBy(i => i.ItemKind))
            {
                string newPath = string.Empty;
                bool successfulMove = false;
                LightProjectElement lightProjectElement = null;
                switch (item.ItemKind)
                {
                    case ProjectViewItemKind.Folder:
                        newPath = Path.Combine(targetFolder.Folder.Path, (item as ProjectViewFolderItemModel).DisplayName);
                        // True when a folder already exists at the destination, which blocks the
                        // move.
                        successfulMove = Directory.Exists(newPath);
                        lightProjectElement = (item as ProjectViewFolderItemModel).Folder;
                        break;

                    case ProjectViewItemKind.LightTest:
                        newPath = Path.Combine(targetFolder.Folder.Path, Path.GetFileName((item as ProjectViewLightTestItemModel).Test.Path));
                        successfulMove = File.Exists(newPath);
                        lightProjectElement = (item as ProjectViewLightTestItemModel).Test;
                        break;

                    case ProjectViewItemKind.CodeBehind:
                        newPath = Path.Combine(targetFolder.Folder.Path, Path.GetFileName((item as ProjectViewLightCodeFileItemModel).LightCodeFile.Path));
                        successfulMove = File.Exists(newPath);
                        lightProjectElement = (item as ProjectViewLightCodeFileItemModel).LightCodeFile;
                        break;
                }

                if (successfulMove)
                {
                    MessageBoxes.ShowWarningDialog(string.Format("Unable to move {0} into {1}, a test or folder with such name already exists.", item.DisplayName, targetFolder.DisplayName));
                }
                else
                {
                    // Tests and code files allow 260 characters and folders 248, so a
                    // 255-character destination is accepted for a test but refused for a folder.
                    int maxLength = item.ItemKind == ProjectViewItemKind.LightTest ||
                                    item.ItemKind == ProjectViewItemKind.CodeBehind
                        ? 260
                        : 248;

                    if (newPath.Length > maxLength)
                    {
                        MessageBoxes.ShowErrorDialog(string.Format("The path '{0}' exceeds the maximum length of '{1}' characters!", newPath, maxLength));
                    }
                    else
                    {
                        // The old parent drops the element, then the model is re-parented and
                        // appended to the target's children before the disk move.
                        item.Parent.RemoveChild(lightProjectElement);
                        item.Parent = targetFolder;
                        targetFolder.Children.Add(item);
                        if (item.ItemKind == ProjectViewItemKind.Folder)
                        {
                            Orchestrator.Current.Project.DataManager.LightProject.MoveFolder((item as ProjectViewFolderItemModel).Folder, newPath);
                        }
                        else if (item.ItemKind == ProjectViewItemKind.LightTest)
                        {
                            Orchestrator.Current.Project.DataManager.LightProject.MoveTest((item as ProjectViewLightTestItemModel).Test, newPath);
                        }
                        else if (item.ItemKind == ProjectViewItemKind.CodeBehind)
                        {
                            Orchestrator.Current.Project.DataManager.LightProject.MoveCodeFile((item as ProjectViewLightCodeFileItemModel).LightCodeFile, newPath);
                        }

                        targetFolder.IsExpanded = true;
                        targetFolder.Children.Reset();
                    }
                }
            }
        }
        #endregion
    }
}
