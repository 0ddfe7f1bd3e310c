/*
 * Keeps the test lists grid in step with the open project, turns test-list commands into actions,
 * and prepares and starts runs. Host events for loaded, deleted, changed and renamed tests update
 * each list's tests, through its Filter for dynamic lists and by path for static ones. The node is
 * then re-added to the view model's observable collection so the grid redraws it, and the
 * selection is restored. Run, schedule and remote execution all first pass through
 * AreTestsValidated, which asks to save dirty tests on the UI thread and compiles the project when
 * a test needs it. Handlers and commands read ControlView without null checks, so it must be
 * assigned before they run.
 */
namespace ArtOfTest.WebAii.Design.UI.TestLists
{
    #region using statements

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Controls;
    using System.Windows.Input;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.CodeGeneration;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.WebAii.Design.Execution.LocalExecution;
    using ArtOfTest.WebAii.Design.ProjectModel;
    using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;
    using Extensions;

    using Autofac;
    using Telerik.Licensing;
    using Telerik.TestingFramework;
    using Telerik.TestingFramework.Extensions;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using Telerik.TestStudio.BaseUI.UI;
    #endregion

    public class TestListsExplorerController
    {
        private MainTestListRunner runner; // Runs the current/active test list
        private TestListsViewModel testListsModel; // View model for the test lists grid view
        /// <summary>
        /// The explorer control whose selection, grid and builder dialogs this controller drives;
        /// it is assigned from outside through ControlView.
        /// </summary>
        private TestListExplorer controlView;
        /// <summary>
        /// Re-entrancy guard for ScheduleTestList. While an earlier call is still awaiting
        /// validation, a repeated command is ignored. It is cleared in a finally block.
        /// </summary>
        private bool schedulingTestList;
        /// <summary>
        /// Same guard for RemoteExecuteTestList. It is cleared in a finally block, including on the
        /// early return for a null node.
        /// </summary>
        private bool remoteExecutingTestList;

        /// <summary>
        /// Registers itself as the host's test lists controller and subscribes to host events. It
        /// attaches per-project test events in two ways: here for a project that is already open,
        /// and in HostProjectOpened for projects opened later.
        /// </summary>
        public TestListsExplorerController()
        {
            this.Host.TestListsController = this;
            this.Host.TestListsLoaded += new EventHandler<ArtOfTest.WebAii.Design.EventArguments.TestListNodeCollectionEventArgs>(this.HostTestListsLoaded);
            this.Host.ProjectClosed += new EventHandler<ArtOfTest.WebAii.Design.EventArguments.ProjectClosedEventArg>(this.HostProjectClosed);
            this.Host.TestPropertyChanged += new EventHandler<ArtOfTest.WebAii.Design.EventArguments.TestPropertyChangedEventArgs>(this.HostTestPropertyChanged);
            this.Host.TestRenamed += new EventHandler<ArtOfTest.WebAii.Design.EventArguments.RenameEventArg>(this.HostTestRenamed);

            this.runner = new MainTestListRunner();

            this.Host.ProjectOpened += new EventHandler<ArtOfTest.WebAii.Design.EventArguments.ProjectEventArgs>(this.HostProjectOpened);

            // A project that is already open was opened before HostProjectOpened was attached, so
            // its light-test events are hooked here directly.
            if (this.Host.SelectedProject != null)
            {
                this.Host.SelectedProject.DataManager.LightProject.LightTestDeleting += new Action<LightTest>(this.LightTestDeleting);
                this.Host.SelectedProject.DataManager.LightProject.LightTestLoaded += new Action<LightTest>(this.LightTestLoaded);
            }
        }

        #region Properties

        /// <summary>
        /// Delegates to the runner, so CanExecuteCommand enables AbortRun only while a run is in
        /// progress.
        /// </summary>
        internal bool IsRunningTestList
        {
            get { return this.runner.IsRunningTestList; }
        }
        /// <summary>
        /// True from the start to the end of AreTestsValidated, which covers the save prompt and
        /// any compilation.
        /// </summary>
        internal bool IsValidatingTestList
        {
            get;
            private set;
        }
        /// <summary>
        /// Looked up on every access rather than cached, so it follows whatever UIProject the
        /// orchestrator holds now. The as-cast yields null when that project is not a
        /// StandaloneHost.
        /// </summary>
        internal StandaloneHost Host
        {
            get
            {
                return Orchestrator.Current.UIProject as StandaloneHost;
            }
        }
        internal TestListExplorer ControlView
        {
            get { return this.controlView; }
            set { this.controlView = value; }
        }
        /// <summary>
        /// Resolved from the Autofac container on first use and then cached, so every handler works
        /// on the same TestLists collection.
        /// </summary>
        private TestListsViewModel ViewModel
        {
            get
            {
                if (this.testListsModel == null)
                {
                    this.testListsModel = this.Host.AppContainer.Resolve<TestListsViewModel>();
                }

                return this.testListsModel;
            }
        }
        #endregion

        #region Project/host event handlers
        /// <summary>
        /// A newly loaded test is offered to each dynamic list of a matching type.
        /// AddTestToDynamicList adds it only if the list's filter accepts it. Static lists are not
        /// touched.
        /// </summary>
        private void LightTestLoaded(LightTest test)
        {
            // Iterates a snapshot because AddTestToDynamicList removes and re-adds the node.
            // Enumerating the live collection while it changes would throw.
            foreach (TestListNode testList in this.ViewModel.TestLists.ToList())
            {
                if (testList.TestList.IsDynamic && MatchesTestListType(test, testList.TestList.ListType))
                {
                    this.AddTestToDynamicList(testList, test);
                }
            }
        }

        /// <summary>
        /// HostProjectClosed detaches these same two handlers. Delegate equality on target and
        /// method lets the new Action instances there remove the ones added here.
        /// </summary>
        private void HostProjectOpened(object sender, ArtOfTest.WebAii.Design.EventArguments.ProjectEventArgs args)
        {
            //subscribe to events after the project has benn created
            args.Project.DataManager.LightProject.LightTestLoaded += new Action<LightTest>(this.LightTestLoaded);
            args.Project.DataManager.LightProject.LightTestDeleting += new Action<LightTest>(this.LightTestDeleting);
        }

        /// <summary>
        /// Replaces the whole view model content with the loaded nodes. Each node gets its source
        /// control status from the host before it is added, and AreListsLoaded is set only after
        /// the add.
        /// </summary>
        private void HostTestListsLoaded(object sender, ArtOfTest.WebAii.Design.EventArguments.TestListNodeCollectionEventArgs e)
        {
            ViewModel.TestLists.Clear();
            e.TestListNodes.ForEach((testListNode) =>
            {
                testListNode.SourceControlStatus = this.Host.UpdateSourceControlStatus(testListNode.Repository, testListNode.FilePath);
            });
            ViewModel.TestLists.AddRange(e.TestListNodes);
            ViewModel.AreListsLoaded = true;
            this.Host.SetHostStatus("TestLists are loaded.");
        }

        /// <summary>
        /// Empties the grid, marks lists as not loaded, and unhooks the closing project's
        /// light-test events so they do not reach this controller afterwards.
        /// </summary>
        private void HostProjectClosed(object sender, ArtOfTest.WebAii.Design.EventArguments.ProjectClosedEventArg e)
        {
            ViewModel.TestLists.Clear();
            ViewModel.AreListsLoaded = false;
            e.Project.DataManager.LightProject.LightTestDeleting -= new Action<LightTest>(this.LightTestDeleting);
            e.Project.DataManager.LightProject.LightTestLoaded -= new Action<LightTest>(this.LightTestLoaded);
        }

        /// <summary>
        /// Removes a deleted test from every list of a matching type. Dynamic lists drop it only if
        /// their filter matched it; static lists delete it by path. Each changed list is refreshed
        /// in the grid, and a static list left empty prompts for deletion.
        /// </summary>
        private void LightTestDeleting(LightTest lTest)
        {
            foreach (TestListNode testList in this.ViewModel.TestLists.ToList())
            {
                if (MatchesTestListType(lTest, testList.TestList.ListType))
                {
                    bool wasModified = false;

                    if (testList.TestList.IsDynamic)
                    {
                        // The test is wrapped in the same anonymous match object that
                        // AddTestToDynamicList uses. A dynamic list only ever received tests its
                        // filter accepted.
                        Filter f = testList.TestList.Filter;
                        object match = CreateTestMatchFromLightTest(lTest);
                        if (f.Match(match))
                        {
                            testList.Tests.Remove(lTest);
                            wasModified = true;
                        }
                    }
                    else
                    {
                        // DeleteTest reports whether the path was present, so lists that never
                        // held the test are left alone.
                        wasModified = testList.DeleteTest(lTest.Path);
                    }

                    if (wasModified)
                    {
                        // The selection is remembered by FilePath before the node is removed and
                        // reassigned after it is re-added, so the user stays on the same list.
                        bool isSelected = false;
                        if (this.ControlView.SelectedTestList != null &&
                            this.ControlView.SelectedTestList.FilePath.Equals(testList.FilePath))
                        {
                            isSelected = true;
                        }

                        // Removing and re-adding raises collection change notifications that make
                        // the grid redraw the row. As a side effect, the node moves to the end of
                        // the collection.
                        ViewModel.TestLists.Remove(testList);
                        ViewModel.TestLists.Add(testList);

                        if (isSelected)
                        {
                            this.ControlView.SelectedTestList = testList;
                        }

                        // Only static lists are offered for deletion when emptied. A dynamic list
                        // can gain tests again through its filter.
                        if (!testList.TestList.IsDynamic && testList.Tests.Count == 0)
                        {
                            string deleteTestList = string.Format("The test list '{0}' is empty. Would you like to delete it permanently?", testList.FriendlyName);
                            this.DeleteList(testList, deleteTestList);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-evaluates dynamic lists when a saved test's other properties change, since a changed
        /// property can move the test into or out of a filter.
        /// </summary>
        private void HostTestPropertyChanged(object sender, ArtOfTest.WebAii.Design.EventArguments.TestPropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Name" || e.PropertyName == "Path" || e.PropertyName == "ResourceFilePath")
                return; // This is handled by the renamed code
            ArtOfTest.WebAii.Design.ProjectModel.Test test = e.Test as ArtOfTest.WebAii.Design.ProjectModel.Test;
            if (test == null)
                return; // We only act on saved tests since the filters can only be applied on these

            foreach (TestListNode testList in this.ViewModel.TestLists.ToList())
            {
                // The type check uses the light form of the changed test, the same form the lists
                // store.
                if (testList.TestList.IsDynamic && MatchesTestListType(e.Test.GetLightTestByTest(), testList.TestList.ListType))
                {
                    bool isSelected = false;
                    if (this.ControlView.SelectedTestList != null &&
                        this.ControlView.SelectedTestList.FilePath.Equals(testList.FilePath))
                    {
                        isSelected = true;
                    }

                    // Unlike AddTestToDynamicList, the filter here is matched against the saved
                    // Test object itself, not the anonymous match object.
                    Filter f = testList.TestList.Filter;
                    if (f.Match(test))
                    {
                        // Contains checks guard both directions, so a test is never added twice
                        // and never removed when absent.
                        if (!testList.Tests.Contains(test.GetLightTestByTest()))
                        {
                            testList.Tests.Add(test.GetLightTestByTest());
                        }
                    }
                    else
                    {
                        if (testList.Tests.Contains(test.GetLightTestByTest()))
                        {
                            testList.Tests.Remove(test.GetLightTestByTest());
                        }
                    }

                    // Every dynamic list of a matching type is moved to the end and reselected,
                    // even when its tests did not change.
                    ViewModel.TestLists.Remove(testList);
                    ViewModel.TestLists.Add(testList);

                    if (isSelected)
                    {
                        this.ControlView.SelectedTestList = testList;
                    }
                }
            }
        }

        /// <summary>
        /// After a rename, filtered dynamic lists are fully reloaded. Static lists and accept-all
        /// dynamic lists are reloaded only if UpdateTest found the old path in them.
        /// </summary>
        private void HostTestRenamed(object sender, ArtOfTest.WebAii.Design.EventArguments.RenameEventArg e)
        {
            foreach (TestListNode testList in this.ViewModel.TestLists.ToList())
            {
                bool wasModified = false;

                Filter f = testList.TestList.Filter;
                // A filter that accepts all tests is not path-dependent, so such lists fall
                // through to the UpdateTest path like static lists.
                if (testList.TestList.IsDynamic && !f.AcceptAll)
                {
                    // Since the filters are applied on saved tests and not unsaved ones (with same path) we
                    // will refresh the test to force the new tests to be loaded from our project
                    testList.RefreshTests();
                    wasModified = true;
                }
                else if (testList.UpdateTest(e.OldPath, e.NewPath))
                {
                    // When UpdateTest reports a change, the list's tests are reloaded so they
                    // point at the renamed test.
                    testList.RefreshTests();
                    wasModified = true;
                }

                if (wasModified)
                {
                    bool isSelected = false;
                    if (this.ControlView.SelectedTestList != null &&
                        this.ControlView.SelectedTestList.FilePath.Equals(testList.FilePath))
                    {
                        isSelected = true;
                    }

                    System.Collections.ObjectModel.ObservableCollection<TestListNode> testLists = ViewModel.TestLists;

                    // update test lists view model
                    int index = testLists.IndexOf(testList);
                    // The node is put back at its own index instead of being appended, so a rename
                    // keeps the list's place in the grid, unlike the other handlers.
                    testLists.RemoveAt(index);
                    testLists.Insert(index, testList);

                    if (isSelected)
                    {
                        this.ControlView.SelectedTestList = testList;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Dispatches by comparing the command with the TestListCommands instances; any other
        /// command does nothing. Exceptions are traced and also sent through LicenseManager, then
        /// swallowed, so a failing command does not propagate to the UI.
        /// </summary>
        public void HandleCommand(ICommand command, object commandArgs)
        {
            try
            {
                if (command == TestListCommands.AddNewList)
                    this.AddNewList();
                else if (command == TestListCommands.AddNewDynamicList)
                    this.AddNewFilteredList();
                else if (command == TestListCommands.EditList)
                    this.EditSelectedList();
                else if (command == TestListCommands.DeleteList)
                    this.DeleteSelectedLists();
                else if (command == TestListCommands.CopyList)
                    this.CloneSelectedList();
                else if (command == TestListCommands.RunList)
                    this.ExecuteSelectedLists();
                else if (command == TestListCommands.AbortRun)
                    this.AbortExecution();
                else if (command == TestListCommands.ScheduleList)
                    this.ScheduleTestList();
                else if (command == TestListCommands.RemoteExecuteList)
                    this.RemoteExecuteTestList();
            }
            catch (Exception ex)
            {
                // Only the synchronous part of the called method is covered here. The async void
                // methods return to this point at their first await.
                TraceInfo.TestStudio.ReportException(ex);
                LicenseManager.SendUnhandledException(ex, "", "");
            }
        }
        /// <summary>
        /// Only four commands have real conditions. AddNewList and AddNewDynamicList need an open
        /// project, AbortRun needs a run in progress, and RemoteExecuteList needs a remote schedule
        /// server that the host is connected to.
        /// </summary>
        public bool CanExecuteCommand(ICommand command)
        {
            try
            {
                if (command == TestListCommands.AddNewList)
                    return Host.SelectedProject != null;
                else if (command == TestListCommands.AddNewDynamicList)
                    return Host.SelectedProject != null;
                else if (command == TestListCommands.AbortRun)
                    return this.IsRunningTestList;
                else if (command == TestListCommands.RemoteExecuteList)
                    return Host.Orchestrator.ActiveSettings != null &&
                        Host.Orchestrator.ActiveSettings.IsScheduleServerRemote &&
                        Host.SchedulingManager.IsConnectedToServer;
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
            }

            // Every other command, and any command whose check threw, is reported as executable.
            return true;
        }

        #region Helpers

        /// <summary>
        /// Manual tests, by TestType or by the IsManual flag, belong only to Manual lists. Other
        /// tests are sorted by type: for example, a Wpf or Load test matches Automated, and a Web
        /// test matches Performance. Any other list type yields false.
        /// </summary>
        internal static bool MatchesTestListType(LightTest testNode, TestListType listType)
        {
            if (testNode.TestType == TestType.Manual || testNode.IsManual)
                return listType == TestListType.Manual;
            else
                switch (listType)
                {
                    case TestListType.Automated:
                        // default(TestType) is the enum's zero value, so tests whose type was
                        // never set count as automated.
                        return testNode.TestType == default(TestType) ||
                            testNode.TestType == TestType.Wpf ||
                            testNode.TestType == TestType.Load;
                    case TestListType.Performance:
                        return testNode.TestType == TestType.Web;
                    default:
                        return false;
                }
        }

        /// <summary>
        /// Converts the test to its light form and defers to the LightTest overload.
        /// </summary>
        private void AddTestToDynamicList(TestListNode testList, ArtOfTest.Common.Design.ProjectModel.TestBase test)
        {
            AddTestToDynamicList(testList, test.GetLightTestByTest());
        }

        /// <summary>
        /// Adds the test when the list's filter accepts the match object, then refreshes the row
        /// and restores the selection. Nothing is done when the filter rejects it.
        /// </summary>
        private void AddTestToDynamicList(TestListNode testList, LightTest lTest)
        {
            Filter f = testList.TestList.Filter;
            object match = CreateTestMatchFromLightTest(lTest);
            if (f.Match(match))
            {
                // CreateTestMatchFromLightTest returns null for a null test, and only a non-null
                // test is added. No duplicate check is made here, unlike HostTestPropertyChanged.
                if (lTest != null)
                {
                    testList.Tests.Add(lTest);
                }

                bool isSelected = false;
                if (this.ControlView.SelectedTestList != null &&
                    this.ControlView.SelectedTestList.FilePath.Equals(testList.FilePath))
                {
                    isSelected = true;
                }

                ViewModel.TestLists.Remove(testList);
                ViewModel.TestLists.Add(testList);

                if (isSelected)
                {
                    this.ControlView.SelectedTestList = testList;
                }
            }
        }

        /// <summary>
        /// Opening the static builder with editSelected false passes no list, so the builder
        /// creates a new one.
        /// </summary>
        private void AddNewList()
        {
            this.ShowTestListBuilder(false);
        }
        /// <remarks>Used by menu item controller.</remarks>
        internal void EditSelectedList()
        {
            // With nothing selected no dialog opens, but focus still returns to the grid.
            TestListNode testList = this.ControlView.SelectedTestList;
            if (testList != null)
            {
                if (testList.TestList.IsDynamic)
                    this.EditDynamicTestList();
                else
                    this.ShowTestListBuilder(true);
            }
            this.ControlView.TestListsGridView.Focus();
        }
        /// <summary>
        /// Resetting the shared smart builder with a null list makes it start a new dynamic list.
        /// </summary>
        private void AddNewFilteredList()
        {
            this.ControlView.SmartBuilder.UpdateBuilder(this, null);
            this.ShowSmartTestListBuilderDialog(this.ControlView.SmartBuilder);
        }
        /// <remarks>Used by menu item controller.</remarks>
        internal void DeleteSelectedLists()
        {
            // A single confirmation covers all selected lists.
            this.DeleteLists(this.ControlView.SelectedTestLists, "Permanently delete the selected test list?");
        }
        /// <summary>
        /// Clones the selected list, selects the clone's row, and once the row is scrolled into
        /// view puts it into edit mode so the copy can be renamed at once.
        /// </summary>
        private void CloneSelectedList()
        {
            TestListNode clone = CloneSelectedList(this.ControlView.SelectedTestList);

            if (clone != null)
            {
                // select the cloned row
                this.ControlView.TestListsGridView.SelectedItem = clone;

                // start editing
                this.ControlView.TestListsGridView.ScrollIntoViewAsync(clone, (r) => (r as GridViewRow).BeginEdit());
            }
        }
        /// <summary>
        /// Returns null for no selection. Otherwise the clone is registered in both the view model
        /// and the project root's test list nodes.
        /// </summary>
        private TestListNode CloneSelectedList(TestListNode node)
        {
            if (node == null)
                return null;

            TestListNode clone = node.Clone();

            ViewModel.TestLists.Add(clone);
            // Saving is started and not awaited, so the clone shows in the grid and project tree
            // before its file is written.
            clone.SaveFileAsync();
            this.Host.SelectedProject.RootNode.TestLists.TestListNodes.Add(clone);
            return clone;
        }
        /// <remarks>Used by menu item controller.</remarks>
        internal void CloneSelectedLists()
        {
            // A single selection goes through the edit-mode path. With several selections, each is
            // cloned without edit mode, and the grid selection is replaced by the clones.
            if (this.ControlView.TestListsGridView.SelectedItems.Count == 1)
            {
                this.CloneSelectedList();
            }
            else
            {
                List<TestListNode> clones = new List<TestListNode>();
                foreach (TestListNode node in this.ControlView.SelectedTestLists)
                {
                    clones.Add(this.CloneSelectedList(node));
                }

                this.ControlView.TestListsGridView.SelectedItems.Clear();
                this.ControlView.TestListsGridView.SelectedItems.AddRange(clones);
            }
        }
        /// <summary>
        /// Shows the app-starting cursor, validates the selected lists, calibrates their browsers,
        /// and hands them to the runner together with the start and completion callbacks.
        /// </summary>
        private async void ExecuteSelectedLists()
        {
            // Kick off the build NOW to get some of the heavy lifting out
            Mouse.OverrideCursor = Cursors.AppStarting;
            List<TestListNode> selectedLists = this.ControlView.SelectedTestLists;

            // Validation saves dirty tests and compiles when needed. A declined save or a failed
            // compile skips the run.
            if (await this.AreTestsValidated(selectedLists))
            {
                // Browsers are calibrated before the run starts. Failures there are only traced,
                // so they do not stop the run.
                this.CalibrateLocalExecutingBrowsers(selectedLists);
				this.Host.AreResultsInitialized = false;

                // RunCompleted may be called off the UI thread and handles that itself.
                this.runner.Run(selectedLists,
                                this.Host.SelectedProject,
                                this.Host.UIInteraction.MainWindowHandle,
                                this.RunStarted,
                                this.RunCompleted);
            }

            // Reached whether validation passed or failed, so the cursor override is cleared after
            // the await.
            Mouse.OverrideCursor = null;
        }

        private void AbortExecution()
        {
            this.runner.Abort();
        }

        /// <summary>
        /// With a list selected, it validates that list and schedules it. With none selected, the
        /// scheduling manager is called with no list and no validation runs here.
        /// </summary>
        private async void ScheduleTestList()
        {
            if (!schedulingTestList)
            {
                schedulingTestList = true;
				// Results are marked uninitialized before the selection or validation checks run.
				this.Host.AreResultsInitialized = false;
				try
                {
                    if (this.ControlView.SelectedTestList != null)
                    {
                        if (await this.AreTestsValidated(new List<TestListNode> { this.ControlView.SelectedTestList }))
                        {
                            this.Host.SchedulingManager.ScheduleTestList(this.ControlView.SelectedTestList.TestList);
                        }
                    }
                    else
                    {
                        Host.SchedulingManager.ScheduleTestList();
                    }
                }
                finally
                {
                    schedulingTestList = false;
                }
            }
        }

        private void RemoteExecuteTestList()
        {
            this.RemoteExecuteTestList(this.ControlView.SelectedTestList);
        }
        /// <summary>
        /// Validates a single list and then opens the remote execution dialog for it. The shared
        /// flag keeps a second request from overlapping with one still awaiting validation.
        /// </summary>
        internal async void RemoteExecuteTestList(TestListNode node)
        {
            if (!remoteExecutingTestList)
            {
                remoteExecutingTestList = true;
                try
                {
                    // Returning here still runs the finally block, so the guard is cleared.
                    if (node == null)
                    {
                        return;
                    }
                    if (await this.AreTestsValidated(new List<TestListNode> {node}))
                    {
                        RemoteExecutionViewModel viewModel = new RemoteExecutionViewModel(node.TestList);
                        // The view model is built from the node's TestList, and the dialog is
                        // titled with the list's friendly name.
                        ModalWindow.Show(new RemoteExecutionView(node.FriendlyName, viewModel), 500, 500);
                    }
                }
                finally
                {
                    remoteExecutingTestList = false;
                }
            }
        }
        #endregion

        #region Model-Changed Handlers

        /// <remarks>Reloads the test lists and focuses the control.</remarks>
        internal void LoadTestLists()
        {
            // Does nothing without an open project. Otherwise it shows a wait cursor and starts an
            // asynchronous refresh from the store. The completion callback clears the cursors,
            // fires the loaded notification, and reconciles stored test ids.
            if (this.Host.SelectedProject != null)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                IDisposable asyncCursor = CursorManager.DoAppStarting(ControlView);
                try
                {
                    // start async loading (kicks "TestListLoaded" at the end)
                    TestListFolderNode folderNode = this.Host.SelectedProject.RootNode.TestLists;
                    // The false argument asks for a refresh from the store, not just from memory,
                    // as its inline note says.
                    folderNode.Refresh(null,
                        false, /*refresh not only in memory but get latest from store*/
                        () =>
                        {
                            //release any ui lock 
                            asyncCursor.Dispose();
                            this.Host.FireTestListsLoaded(folderNode.TestListNodes);

                            Mouse.OverrideCursor = null;

                            // Runs after loading so the ids stored in static lists can be matched
                            // against the project's cached tests.
                            ResolveTestListsWithCachedTests(this.Host);

                            this.Host.SetHostStatus("TestLists are loaded.");
                        });
                }
                catch (Exception e)
                {
                    TraceInfo.Error.ReportException(e);
                }
                finally
                {
                    // Disposes the app-starting cursor as soon as Refresh returns, whether or not
                    // it threw.
                    asyncCursor.Dispose();
                }
            }
        }

        /// <summary>
        /// Stamps the project's user settings onto the new list, adds and selects it, starts an
        /// unawaited save, and then tells the host.
        /// </summary>
        internal void AddTestList(TestListNode testList)
        {
            // ApplyProjectSettings changes the node in place and returns it, so clone and testList
            // are the same object.
            TestListNode clone = this.ApplyProjectSettings(testList);

            // update test lists view model
            ViewModel.TestLists.Add(clone);
            this.ControlView.SelectedTestList = testList;
            testList.SaveFileAsync();

            // notify others and update UI
            this.Host.AddTestList(testList);
        }

        /// <summary>
        /// Static-list edit with no filter, so only the test set is replaced.
        /// </summary>
        internal void UpdateTestList(string newName, List<LightTest> newTests, TestListType type)
        {
            this.UpdateTestList(newName, newTests, type, null);
        }
        /// <summary>
        /// Dynamic-list edit with no explicit tests and always the Automated type; the tests are
        /// recomputed from the filter.
        /// </summary>
        internal void UpdateDynamicTestList(string newName, Filter filter)
        {
            this.UpdateTestList(newName, null, TestListType.Automated, filter);
        }

        /// <summary>
        /// Stops at the first list whose save prompt is declined. An empty list of lists yields
        /// true.
        /// </summary>
        private bool AllTestsAreNotDirty(List<TestListNode> testLists)
        {
            foreach (TestListNode testList in testLists)
            {
                if (!this.TestsAreNotDirty(testList))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Collects the list's tests that need saving, plus every dirty light test in the project,
        /// and asks the user to save them all on the UI thread. The result is what
        /// PromptAndSaveFiles returns.
        /// </summary>
        private bool TestsAreNotDirty(TestListNode testListNode)
        {
            HashSet<LightProjectElement> dirtyTestsSet = new HashSet<LightProjectElement>();

            // FixTestAsStepByLightTest is given the shared set and can add elements to it. The
            // HashSet keeps each element once.
            testListNode.Tests.ForEach(t =>
                Host.SelectedProject.DataManager.LightProject.FixTestAsStepByLightTest(t, dirtyTestsSet));
            // The dirty light tests of the whole project are included, not only those in this
            // list.
            dirtyTestsSet.AddRange(Host.SelectedProject.DataManager.LightProject.LightProjectElements.OfType<LightTest>()
                .Where(lt => lt.IsDirty));

            List<LightProjectElement> dirtyNodes = dirtyTestsSet.AsList();

            bool dirtyNodesSaved = false;
            // Invoke is synchronous, so dirtyNodesSaved is set before it is returned. Afterwards
            // the Test Lists view is switched back to if another view is active.
            this.ControlView.Dispatcher.Invoke(() =>
            {
                // function returns if saved or not
                // we would like to request to save dirty files from Current Project
                dirtyNodesSaved = this.Host.PromptAndSaveFiles(dirtyNodes, true);

                if (this.Host.UIInteraction.ActiveView != UIWindowsContext.TestLists)
                    this.Host.UIInteraction.SwitchUIContext(UIWindowsContext.TestLists);
            });
            return dirtyNodesSaved;
        }

        private void RunStarted()
        {
            this.Host.FireTestListExecutionStarted();
        }

        /// <summary>
        /// Reloads performance history, switches to the Results view on the UI thread, and then
        /// raises the completion event.
        /// </summary>
        private void RunCompleted()
        {
            this.Host.UIInteraction.ReloadPerformanceHistory();

            //Make sure we're calling this in the UI.
            if (this.ControlView.CheckAccess())
            {
                this.Host.UIInteraction.SwitchUIContext(UIWindowsContext.Results);
            }
            else
            {
                // BeginInvoke only queues the switch, so FireTestListExecutionCompleted can run
                // before the Results view is shown.
                this.ControlView.Dispatcher.BeginInvoke(new Action<UIWindowsContext>(this.Host.UIInteraction.SwitchUIContext), UIWindowsContext.Results);
            }

            this.Host.FireTestListExecutionCompleted();
        }

        /// <summary>
        /// Returns true only if saving was accepted and, when compilation was needed, it also
        /// succeeded. Compilation still runs even if saving was declined.
        /// </summary>
        private async Task<bool> AreTestsValidated(List<TestListNode> selectedLists)
        {
            this.IsValidatingTestList = true;

            bool dirtyNodesSaved = this.AllTestsAreNotDirty(selectedLists);

            // Tests shared by several lists are checked once. For example, lists {A, B} and {B, C}
            // give A, B, C.
            List<LightTest> lightTests = new List<LightTest>();
            foreach (TestListNode testlistNode in selectedLists)
            {
                foreach (LightTest lightTest in testlistNode.Tests)
                {
                    if (!lightTests.Contains(lightTest))
                    {
                        lightTests.Add(lightTest);
                    }
                }
            }

            bool isDirty = false;
            foreach (LightTest lightTest in lightTests)
            {
                // One test that needs compiling is enough to compile the whole project, so the
                // scan stops there.
                if (lightTest.NeedToCompile(""))
                {
                    isDirty = true;
                    break;
                }
            }

            if (isDirty)
            {
                bool compilationResult = await this.CompileProject(selectedLists);
                dirtyNodesSaved = dirtyNodesSaved && compilationResult;
            }

			this.IsValidatingTestList = false;
            return dirtyNodesSaved;
        }

        /// <summary>
        /// Projects with no code language skip compilation and count as compiled. Otherwise
        /// command-line runs compile once, and all other runs use the retrying scheduling path.
        /// </summary>
        private async Task<bool> CompileProject(List<TestListNode> selectedLists)
        {
            if (this.Host.SelectedProject.ProjectLanguage == CodeGenerationLanguage.NotSet)
                return true;

            // We need to compile a dll only in several cases:
            // 1. The test list is run from a command-line runner. In such cases the dll must be compiled in the Main thread
            // 2. There is a Server connection and the test list may be run on a client, hence the dll may be needed
            // 3. A test list is scheduled for a static execution on a machine. It's quite possible (if several customers
            //     share a lab) that the machine is used to run test tists by different projects, hence the compilation for
            //     a project must be done every time, even if the user hasn't made any changes in the TestLists.
            //     This case has a separate check.
            if (MainTestListRunner.IsCommandLineRun(selectedLists, this.Host))
            {
                return CompileCommandLineRunnerCase();
            }
            else
            {
                return await this.CompileSchedulingCase();
            }
        }

        /// <summary>
        /// Compiles once. Errors are shown through AlertCompilationErrors. An exception is traced
        /// and its message is shown on the UI thread. Both failure cases return false.
        /// </summary>
        private bool CompileCommandLineRunnerCase()
        {
            try
            {
                System.CodeDom.Compiler.CompilerResults compilerResults
                                = this.Host.SelectedProject.Compile(true);

                if (!compilerResults.Errors.HasErrors)
                {
                    return true;
                }

                this.AlertCompilationErrors(compilerResults);
                return false;
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
                this.ControlView.Dispatcher.Invoke(() =>
                {
                    MessageBoxes.ShowErrorDialog(ex.Message);
                });
                return false;
            }
        }

        /// <summary>
        /// Compiles at most twice. The first success returns true. After first-attempt errors, a
        /// lone CS0016 error leads to WaitForUnlock. The loop repeats while compilationResult is
        /// false, that is, when WaitForUnlock was not called or reported the file unlocked. Errors
        /// on the second attempt end the loop.
        /// </summary>
        private async Task<bool> CompileSchedulingCase()
        {
            bool compilationResult = false;
            int compileErrors = 0;

            int compileAttempt = 0;
            System.CodeDom.Compiler.CompilerResults compilerResults;

            do
            {
                compileAttempt++;
                compilerResults = this.Host.SelectedProject.Compile(true);

                compileErrors = compilerResults.Errors.Count;

                if (!compilerResults.Errors.HasErrors) // NO ERRORS
                {
                    return true;
                }

                if (compileAttempt > 1)
                {
                    break;
                }

                // Only a single error with this exact number causes a wait on the compiled
                // assembly. Any other errors go straight to the second compile.
                if (compileErrors == 1 && compilerResults.Errors[0].ErrorNumber == "CS0016")
                {
                    compilationResult = await WaitForUnlock(this.Host.SelectedProject.CompiledAssemblyPath, TimeSpan.FromSeconds(10), 3);
                }

            } while (!compilationResult);

            // Usually false after showing the errors. AlertCompilationErrors returns true for its
            // one special-cased message.
            return this.AlertCompilationErrors(compilerResults);
        }

        /// <summary>
        /// Builds an alert that counts all errors and lists the first ones, one per line, and shows
        /// it on the UI thread. It returns false, except for the matched CS1619 text, which returns
        /// true without any dialog.
        /// </summary>
        private bool AlertCompilationErrors(System.CodeDom.Compiler.CompilerResults compilerResults)
        {
            int errorsCountAll = compilerResults.Errors.Count;
            string alert = string.Format("Project compilation fails with {0} error(s). Please fix them in order to run the tests.", errorsCountAll);
            // The comparison is on the first error's full ToString text, so any difference in
            // wording or spacing falls through to the alert.
            if (compilerResults.Errors.Count > 0 &&
            compilerResults.Errors[0].ToString() == "error CS1619: Cannot create temporary file '' -- The data area passed to a system call is too small. ")
            {
                return true;
            }

            int AlertForSingleErrorCount = 15;
            // The listing is capped at 15. For example, with 40 errors the message says 40 but
            // lists only the first 15; with 3 errors all 3 are listed.
            int actualAlertCount = (AlertForSingleErrorCount > errorsCountAll ? errorsCountAll : AlertForSingleErrorCount);
            for (int i = 0; i < actualAlertCount; i++)
            {
                alert += "\r\n" + compilerResults.Errors[i];
            }

            this.ControlView.Dispatcher.Invoke(() =>
            {
                MessageBoxes.ShowErrorDialog(alert);
            });

            return false;
        }

        /// <summary>
        /// Probes the project's compiled assembly by opening it exclusively. It returns false as
        /// soon as an open succeeds or fails for a reason other than the sharing error, and true if
        /// the file is still locked after the retries.
        /// </summary>
        private async Task<bool> WaitForUnlock(string fileName, TimeSpan timeout, int retries = 3)
        {
            bool locked = false;
            int waitAttempt = 0;

            do
            {

                try
                {
                    FileInfo file = new FileInfo(this.Host.SelectedProject.CompiledAssemblyPath);
                    // FileShare.None fails if any other process has the file open, which is how a
                    // lock is detected.
                    using (FileStream stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    {
                        locked = false;
                    }
                }
                catch (IOException ex)
                {
                    // Only the sharing error counts as locked. Any other IOException leaves locked
                    // false and ends the wait.
                    locked = (int)ex.GetHResultByReflection() == -2147024864; // The process cannot access the file 'filePath' because it is being used by another process.
                    waitAttempt++;
                }
                if (locked == false)
                {
                    break;
                }

                // With the call's 10 seconds and 3 retries, three locked attempts each wait 10
                // seconds before the loop condition stops, about 30 seconds in total.
                await Task.Delay(timeout);

            }
            while (locked == true && waitAttempt < retries);

            return locked;
        }

        /// <summary>
        /// Copies Silverlight timeout, base URL, WPF path and image search options from the
        /// project's user settings into the list's settings, and returns the same node.
        /// </summary>
        private TestListNode ApplyProjectSettings(TestListNode node)
        {
            UserSettings us = this.Host.SelectedProject.UserSettings;

            node.TestList.Settings.Web.SilverlightConnectTimeout = us.SilverlightConnectTimeout;
            node.TestList.Settings.Web.BaseUrl = us.RecorderBaseUrl;
            node.TestList.Settings.Wpf.DefaultApplicationPath = us.ExpandedDefaultWpfAppPath;

            node.TestList.Settings.EnableImageSearch = us.EnableImageSearch;
            node.TestList.Settings.ElementImageSearchTimeout = us.ElementImageSearchTimeout;
            node.TestList.Settings.ElementImageSearchDelay = us.ElementImageSearchDelay;
            node.TestList.Settings.ScrollOnImageSearch = us.ScrollOnImageSearch;

            return node;
        }

        /// <summary>
        /// Edits the selected list in place, renaming it and then replacing either its explicit
        /// tests or its filter and filtered tests. It sets type and profiling, saves without
        /// awaiting, and re-adds and reselects the node.
        /// </summary>
        private void UpdateTestList(string newName, List<LightTest> newTests, TestListType type, Filter newFilter)
        {
            TestListNode testList = this.ControlView.SelectedTestList;
            testList.FriendlyName = newName;
            // Returns before any other change when FriendlyName does not read back equal to
            // newName after the assignment.
            if (!newName.Equals(testList.FriendlyName))
            {
                return;
            }

            // The node is taken out of the view model before its tests change and added back at
            // the end, which redraws the row.
            ViewModel.TestLists.Remove(testList);

            if (newTests != null)
                testList.UpdateTests(newTests, false);

            if (newFilter != null)
            {
                testList.TestList.Filter = newFilter;
                // The tests are recomputed from the whole project through the new filter, with
                // TestType.Manual tests excluded.
                List<LightTest> filteredTests = new List<LightTest>(TestListNode.GetTestNodesByFilter(this.Host.SelectedProject, newFilter)
                    .Where(t => t.TestType != TestType.Manual));
                testList.UpdateTests(filteredTests, false);
            }

            testList.TestList.TestListName = newName;
            testList.TestList.ListType = type;
            // Profiling is turned on for Performance lists and off for every other type.
            testList.TestList.Settings.Web.IsProfilingExecution = type == TestListType.Performance;
            testList.SaveFileAsync();
            ViewModel.TestLists.Add(testList);
            this.ControlView.SelectedTestList = testList;
        }

        /// <summary>
        /// Asks once, then removes every node from the grid and has the host delete it. Declining
        /// leaves all of them in place.
        /// </summary>
        private void DeleteLists(List<TestListNode> nodes, string dialogMessage)
        {
            //ask user confirmation
            bool confirmDelete = RadWindowConfirm.ConfirmYesNo(this.Host.UIInteraction.OwnerWindow, dialogMessage);
            if (confirmDelete)
            {
                foreach (TestListNode n in nodes)
                {
                    ViewModel.TestLists.Remove(n);
                    Host.DeleteTestList(n);
                }
            }
        }

        /// <summary>
        /// Single-node form of DeleteLists, used when a static list becomes empty after a test
        /// deletion.
        /// </summary>
        private void DeleteList(TestListNode node, string dialogMessage)
        {
            //ask user confirmation
            bool confirmDelete = RadWindowConfirm.ConfirmYesNo(this.Host.UIInteraction.OwnerWindow, dialogMessage);
            if (confirmDelete)
            {
                ViewModel.TestLists.Remove(node);
                Host.DeleteTestList(node);
            }
        }

        /// <summary>
        /// Opens the static builder as a modal 840x700 window. It gets the selected list when
        /// editing and null when creating.
        /// </summary>
        private void ShowTestListBuilder(bool editSelected)
        {
            // The first light project element is taken to be the project itself. The as-cast gives
            // null if it is not a LightProject.
            LightProject project = this.Host.SelectedProject.DataManager.LightProject.LightProjectElements[0] as LightProject;

            TestListBuilder builder
                = new TestListBuilder(this.ControlView, project, editSelected ? this.ControlView.SelectedTestList : null);

            ModalWindow.Show(builder, 840, 700);
        }

        /// <summary>
        /// Loads the selected list into the shared smart builder before showing it, so the dialog
        /// edits it instead of creating a new one.
        /// </summary>
        private void EditDynamicTestList()
        {
            this.ControlView.SmartBuilder.UpdateBuilder(this, this.ControlView.SelectedTestList);
            this.ShowSmartTestListBuilderDialog(this.ControlView.SmartBuilder);
        }

        private void ShowSmartTestListBuilderDialog(SmartTestListBuilder builder)
        {
            ModalWindow.Show(builder, 700, 480);
        }

        /// <summary>
        /// Returns null for a null test. Callers pass the result straight to Filter.Match.
        /// </summary>
        private object CreateTestMatchFromLightTest(LightTest lTest)
        {
            if (lTest == null)
                return null;
            // The anonymous object exposes the fields filters can match on, plus the test itself, under the names the
            // lists' own filtering gives them (TestListNode.GetFilteredList).
            return new
            {
                FriendlyName = lTest.FriendlyName,
                OwnerName = lTest.Owner,
                RelativePath = lTest.RelativePath,
                Priority = lTest.Priority,
                CustomProperty1 = lTest.CustomProperty1,
                CustomProperty2 = lTest.CustomProperty2,
                CustomProperty3 = lTest.CustomProperty3,
                Test = lTest
            };
        }

        /// <summary>
        /// For static lists only, replaces each stored test Id that differs from the Id of the
        /// cached light test with the same original stored path. Each changed list is saved once.
        /// </summary>
        public static void ResolveTestListsWithCachedTests(IUIProject host)
        {
            var lightTestList = host.SelectedProject.DataManager.LightProject.LightProjectElements.OfType<LightTest>();

            foreach (TestListNode testListNode in host.SelectedProject.RootNode.TestLists.TestListNodes)
            {
                bool listUpdated = false;
                TestList testList = testListNode.TestList;
                if (!testList.IsDynamic)
                {
                    foreach (TestInfo test in testList.Tests)
                    {
                        // Paths are compared case-insensitively against OriginalStoredTestPath,
                        // and the first match wins.
                        LightTest storedLightTest = lightTestList
                            .FirstOrDefault(lt => string.Compare(lt.OriginalStoredTestPath, test.Path, true) == 0);

                        if (storedLightTest != null)
                        {
                            // The ids are compared as case-insensitive strings, so a difference
                            // only in letter case is not treated as a change.
                            if (string.Compare(test.Id, storedLightTest.Id.ToString(), true) != 0)
                            {
                                test.Id = storedLightTest.Id.ToString();
                                listUpdated = true;
                            }
                        }
                    }

                    if (listUpdated)
                    {
                        // Saving starts once per list after all its tests are checked, and is not
                        // awaited.
                        testListNode.SaveFileAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Gathers the browsers of every selected list with AutoCalibrateBrowsers set, and
        /// configures each one whose status is NotConfigured.
        /// </summary>
        private void CalibrateLocalExecutingBrowsers(IList<TestListNode> selectedTestListNodes)
        {
            try
            {
                string message;
                HashSet<BrowserType> browsers = new HashSet<BrowserType>();
                foreach (var testlistNode in selectedTestListNodes)
                {
                    if (testlistNode != null &&
                        testlistNode.TestList != null &&
                        testlistNode.TestList.Settings != null &&
                        testlistNode.TestList.Settings.Web.AutoCalibrateBrowsers)
                    {
                        // The HashSet keeps each browser once even when several lists use it, so
                        // each is configured at most once.
                        browsers.AddRange(ArtOfTest.WebAii.Design.Utils.GetExecutionBrowsersFromTestlistSettings(testlistNode.TestList.Settings));
                    }
                }

                foreach (var browser in browsers)
                {
                    if (BrowserConfigurationUtils.GetBrowserConfigurationStatus(browser) == BrowserConfigurationStatus.NotConfigured)
                    {
                        // The message returned by ConfigureBrowser is not used.
                        BrowserConfigurationUtils.ConfigureBrowser(browser, out message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are traced and swallowed, so calibration problems never stop
                // ExecuteSelectedLists from starting the run.
                TraceInfo.Execution.ReportException(ex);
            }
        }
        #endregion
    }
}
