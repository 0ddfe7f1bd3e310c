using System;
using System.Collections.Generic;
using System.Linq;
using AOT = ArtOfTest.WebAii;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using System.Data;
using System.Reflection;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Design.BugTracking;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// Represents the current execution context of a test being executed by the Execution Engine.
    /// </summary>
    public sealed class ExecutionContext
    {
        /// <summary>
        /// Held per thread, so each thread running tests sees its own context; the constructor
        /// overwrites it, so the most recently built context on a thread becomes Current.
        /// </summary>
        [ThreadStatic]
        static ExecutionContext _current;

        /// <summary>
        /// Per thread and shared by every context on that thread; created lazily by Params or
        /// replaced through SetParamManager.
        /// </summary>
        [ThreadStatic]
        static ParamsManager _paramsManager;

        private ArtOfTest.WebAii.Core.Manager _manager;
        private ArtOfTest.WebAii.Core.Settings _settings;
        private BugConfigurationSet _bugConfiguration;
        private ArtOfTest.WebAii.Design.ProjectModel.Test _test;

        private AutomationStepBase _currentStep;
        private AutomationStepBase _currentLogicalStep;

        private string _deploymentDirectory;
        private string _binariesFolder;

        private IExecutionEngine _ee;

        /// <summary>
        /// Keyed by test UniqueId. A test that inherits its parent's data is stored under its own
        /// id but pointing at the same DataContext object as the parent.
        /// </summary>
        Dictionary<Guid, DataContext> dataContexts;

        private VisualDebugger _visualDebbuger;

        private bool _trackingPopups;

        /// <summary>
        /// Non-empty only while the current test reuses another test's DataContext; that key is
        /// then used to build a one-row view in ActiveDataRows and blocks SetCurrentDataRow.
        /// </summary>
        private Guid parentTestDataConsumerId = Guid.Empty;

        private Guid _firstStepGuid;
        private Guid _lastStepGuid;

        private bool _runFromHereStepExecuted;

        /// <summary>
        /// A depth counter, not a flag, so nested tests run as steps can enter and leave without
        /// clearing the state of an outer one.
        /// </summary>
        int _executingTestAsSteps;

        bool _executingLogicalStep;

        /// <summary>
        /// Package of updates made when dynamically evaluating elements
        /// </summary>
        private TestUpdatePackage _updatePackage;

        /// <summary>
        /// Stores the id of the test in which the run to step or run selected execution started
        /// </summary>
        private Guid _runToOrSelectedStepTestGuid = Guid.Empty;

        /// <summary>
        /// Instance of the TrafficRecorder used for current test
        /// </summary>
        ArtOfTest.WebAii.Design.TrafficRecording.HttpTrafficRecorder _httpRecorder;

        [CLSCompliant(false)]
        internal ExecutionContext(ExecutionEngineCreateParams eecps,
             ArtOfTest.WebAii.Core.Manager manager,
             IExecutionEngine associatedEE)
        {
            _manager = manager;
            _settings = eecps.Settings;

            _deploymentDirectory = eecps.DeploymentDirectory;
            _binariesFolder = eecps.BinariesFolder;
            dataContexts = new Dictionary<Guid, DataContext>();
            RemoteStorageUri = eecps.RemoteStorageUri;

            _bugConfiguration = eecps.BugConfiguration;
            // The bug tracking extension is added only when auto submit is on and the run is
            // manual or from Visual Studio; the ContainsType check keeps a second context from
            // registering it twice.
            if (_bugConfiguration != null && _bugConfiguration.BugAutoSubmit)
            {
                if (eecps.ExecutionType == ArtOfTest.Common.Design.ExecutionType.ManualExecution || eecps.ExecutionType == ArtOfTest.Common.Design.ExecutionType.VisualStudioExecution)
                {
                    if (!ExtensionsManager.Current.ContainsType(typeof(ArtOfTest.WebAii.Design.Execution.BugTracking.BugTrackingExecutionExtension)))
                    {
                        ExtensionsManager.Current.AddInternalExtension(new ArtOfTest.WebAii.Design.Execution.BugTracking.BugTrackingExecutionExtension(_bugConfiguration));
                    }
                }
            }

            _ee = associatedEE;

            _lastStepGuid = eecps.LastStepGuid;
            _firstStepGuid = eecps.FirstStepGuid;

            // Assigned before the VisualDebugger is created, so code reached from that constructor
            // through Current sees this instance.
            _current = this;
            _visualDebbuger = new VisualDebugger(this, eecps.DebuggerOptions, eecps.TestType);
            _updatePackage = new TestUpdatePackage();
        }

        /// <summary>
        /// Gets the value of the user binaries folder listed in the project's settings file.
        /// </summary>
        internal string BinariesFolder
        {
            get { return _binariesFolder; }
        }

        internal ArtOfTest.Common.IAutomationHost ActiveHost
        {
            get
            {
                // Depends on _test, so reading it before a test has been set throws a
                // NullReferenceException.
                if (_test.TestType == ArtOfTest.Common.Design.Extensibility.TestType.Wpf)
                {
                    return _manager.ActiveWpfWindow;
                }
                return _manager.ActiveBrowser;
            }
        }

        public bool ExecutingTestAsStep
        {
            get { return _executingTestAsSteps > 0; }
            // Each true must be paired with a false; an extra false drives the counter below zero
            // and the getter then reports false until the counts balance again.
            internal set
            {
                if (value)
                    _executingTestAsSteps++;
                else
                    _executingTestAsSteps--;
            }
        }

        internal bool ExecutingLogicalStep
        {
            get { return _executingLogicalStep; }
            set { _executingLogicalStep = value; }
        }

        internal IExecutionEngine ExecutionEngine
        {
            get { return _ee; }
        }

        /// <summary>
        /// Gets the active test parameter manager instance.
        /// </summary>
        [CLSCompliant(false)]
        public ParamsManager Params
        {
            get
            {
                if ( _paramsManager == null )
                {
                    _paramsManager = new ParamsManager();
                }
                return _paramsManager;
            }
        }

        /// <summary>
        /// Gets the active AOT Manager instance used in the test.
        /// </summary>
        public ArtOfTest.WebAii.Core.Manager Manager
        {
            get { return _manager; }
        }

        /// <summary>
        /// Gets the active AOT Settings of the AOT manager used in the test.
        /// </summary>
        public ArtOfTest.WebAii.Core.Settings Settings
        {
            get { return _settings; }
        }

        /// <summary>
        /// Gets the bug tracking configuration used in the test.
        /// </summary>
        public BugConfigurationSet BugConfiguration
        {
            get { return _bugConfiguration; }
        }

        /// <summary>
        /// Gets the currently running test.
        /// </summary>
        public ArtOfTest.WebAii.Design.ProjectModel.Test Test
        {
            get { return _test; }
        }

        /// <summary>
        /// Gets or sets the current logical step of execution
        /// </summary>
        public AutomationStepBase CurrentLogicalStep
        {
            get => _currentLogicalStep;
            internal set => _currentLogicalStep = value;
        }

        /// <summary>
        /// Gets the current step that is currently being executed.
        /// </summary>
        public AutomationStepBase CurrentStep
        {
            get { return _currentStep; }
        }

        /// <summary>
        /// Gets VisualDebbuger object which allows customizing the visual debugging experience.
        /// </summary>
        [CLSCompliant(false)]
        public VisualDebugger VisualDebugger
        {
            get { return _visualDebbuger; }
        }

        /// <summary>
        /// Gets object which contains updates made to the loaded test when dynamically evaluating values.
        /// </summary>
        [CLSCompliant(false)]
        public TestUpdatePackage UpdatePackage
        {
            get { return _updatePackage; }
        }
 
        /// <summary>
        /// Gets the deployment directory string specified for the current test.
        /// </summary>
        public string DeploymentDirectory
        {
            get { return _deploymentDirectory; }
        }

        public Dictionary<Guid, DataContext> DataContexts
        {
            get
            {
                return dataContexts;
            }
        }

        /// <summary>
        /// Gets the complete data source for the current test. The context must be created 
        /// by setting the current attribute manually using a "SetCurrent" method.
        /// </summary>
        public System.Data.DataTable DataSource
        {
            get
            {
                // These data getters read _test.UniqueId and so need SetCurrentTest to have run
                // first; with no context for the test they return null, or -1 for the index.
                if (!dataContexts.Keys.Contains(_test.UniqueId))
                {
                    return null;
                }
                else
                {
                    return dataContexts[_test.UniqueId].DataSource;
                }

            }
        }

        /// <summary>
        /// Gets the current data row for the current test. The context must be created 
        /// by setting the current attribute manually using a "SetCurrent" method.
        /// </summary>
        public System.Data.DataRow CurrentDataRow
        {
            get
            {
                if (!dataContexts.Keys.Contains(_test.UniqueId))
                {
                    return null;
                }
                else
                {
                    return dataContexts[_test.UniqueId].CurrentDataRow;
                }
            }
        }

        /// <summary>
        /// Gets the index of the current data row for the current test. The context must be created 
        /// by setting the current attribute manually using a "SetCurrent" method.
        /// </summary>
        public int CurrentIterationIndex
        {
            get
            {
                if (!dataContexts.Keys.Contains(_test.UniqueId))
                {
                    return -1;
                }
                else
                {
                    return dataContexts[_test.UniqueId].CurrentIterationIndex;
                }
            }
        }

        private bool CurrentTestConsumesParentTestData
        {
            get { return !Guid.Equals(parentTestDataConsumerId, Guid.Empty); }
        }

        /// <summary>
        /// Gets the current data source for the current test. The context must be created 
        /// by setting the current attribute manually using a "SetCurrent" method.
        /// </summary>
        public DataRowCollection ActiveDataRows
        {
            get
            {
                // For an inheriting test, the rows are a fresh single-row table that copies the
                // parent's current row. For example, a parent on row 3 of 10 gives the child a
                // one-row collection equal to row 3, so the child iterates once per parent row.
                if (CurrentTestConsumesParentTestData)
                {
                    DataContext parentContext;
                    if (dataContexts.TryGetValue(parentTestDataConsumerId, out parentContext))
                    {
                        DataRow consumerCurrentRow = parentContext.CurrentDataRow;
                        // Clone copies only the schema, so the parent's table is left unchanged;
                        // the ItemArray copy is detached from the parent row.
                        DataTable datatable = parentContext.DataSource.Clone();
                        DataRow newRow = datatable.NewRow();
                        newRow.ItemArray = consumerCurrentRow.ItemArray;
                        datatable.Rows.Add(newRow);
                        return datatable.Rows;
                    }
                }
                else if (DataSource != null)
                {
                    return DataSource.Rows;
                }
                // An inheriting test whose parent context has been removed also falls through to
                // here and gets an empty collection rather than null.
                return new DataTable().Rows;
            }
        }

        [CLSCompliant(false)]
        public Guid LastStepGuid
        {
            get { return _lastStepGuid; }
            internal set { _lastStepGuid = value; }
        }

        [CLSCompliant(false)]
        public Guid FirstStepGuid
        {
            get { return _firstStepGuid; }
            internal set { _firstStepGuid = value; }
        }

        [CLSCompliant(false)]
        public bool RunFromHereStepExecuted
        {
            get { return _runFromHereStepExecuted; }
            set { _runFromHereStepExecuted = value; }
        }

        [CLSCompliant(false)]
        public bool ShouldAbort { get; set; }

        /// <summary>
        /// Gets the instance of a http traffic recorder
        /// DO NOT REMOVE - used from extensions
        /// </summary>
        [CLSCompliant(false)]
        public ArtOfTest.WebAii.Design.TrafficRecording.HttpTrafficRecorder HttpRecorder
        {
            get { return _httpRecorder; }
            internal set { _httpRecorder = value; }
        }

        /// <summary>
        /// Gets the url of the storage service.
        /// </summary>
        [CLSCompliant(false)]
        public Uri RemoteStorageUri { get; private set; }

        /// <summary>
        /// Determines if this test is data driven or not
        /// </summary>
        [CLSCompliant(false)]
        public static bool TestHasData(ArtOfTest.WebAii.Design.ProjectModel.Test test)
        {
            // A test that inherits its parent's data counts as having data even when its own
            // data-driven flags are off.
            return (test.IsDataDriven && test.IsDataEnabled) || test.InheritParentDataSource;
        }

        internal static void SetParamManager(ParamsManager pm)
        {
            _paramsManager = pm;
        }

        /// <summary>
        /// Sets the current data settings context from the specified test.
        /// </summary>
        [CLSCompliant(false)]
        public bool SetCurrentTestAndData(ArtOfTest.WebAii.Design.ProjectModel.Test test, bool canInitializeDataSource = true)
        {
            // The current test has to be set first, because both the extension hook and
            // TestHasData read _test.
            SetCurrentTest(test);
            DataTable retval;
            if (canInitializeDataSource)
            {
                // A data table supplied by an extension takes precedence over the test's own data
                // settings and is never shared with a parent. Dictionary.Add throws if a context
                // for this test already exists.
                retval = ExtensionsManager.Current.OnInitializeDataSource(this);
                if (retval != null)
                {
                    dataContexts.Add(_test.UniqueId, new DataContext(retval));
                    return true;
                }
            }
            if (TestHasData(_test))
            {
                if (!dataContexts.Keys.Contains(_test.UniqueId))
                {
                    // Cleared before the lookup so that a value left from an earlier test does not
                    // survive when no parent is found.
                    parentTestDataConsumerId = Guid.Empty;
                    DataContext tempContext;
                    Guid parentId = Guid.Empty;
                    if ((tempContext = GetParentTestData(out parentId)) == null)//for new shared datasource
                    {
                        tempContext = new DataContext(this, _test.DataInfo, _deploymentDirectory);
                    }
                    else
                    {
                        parentTestDataConsumerId = parentId;
                    }
                    dataContexts.Add(_test.UniqueId, tempContext);
                }
                else//test is in the dictionary
                {
                    // When a test whose id matches the shared-data parent becomes current again,
                    // it goes back to its own rows.
                    if (Equals(test.UniqueId, parentTestDataConsumerId))
                    {
                        parentTestDataConsumerId = Guid.Empty;//for existing shared datasource context we just reset id
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determines whether the last step of a run to step or run selected execution has been executed
        /// in the test where that execution started.
        /// </summary>
        /// <param name="executedStepGuid">The id of the step that was just executed.</param>
        internal bool IsRunToOrSelectedStepExecuted(Guid executedStepGuid)
        {
            if (_ee.ExecutionType == ArtOfTest.Common.Design.ExecutionType.RunToStepExecution ||
                 _ee.ExecutionType == ArtOfTest.Common.Design.ExecutionType.RunSelectedExecution)
            {
                // An empty last-step guid means no end step was chosen, so nothing matches. A
                // matching step guid only counts in the test where the execution started, because
                // the same guid can occur in a called test.
                if (!_lastStepGuid.Equals(Guid.Empty) && _lastStepGuid.Equals(executedStepGuid))
                {
                    //we're in the right test
                    return Equals(_test.UniqueId, _runToOrSelectedStepTestGuid);
                }
            }
            return false;
        }

        internal bool IsRunToStepTestExecuted()
        {
            return _ee.ExecutionType == ArtOfTest.Common.Design.ExecutionType.RunToStepExecution && Equals(_test.UniqueId, _runToOrSelectedStepTestGuid);
        }

        internal void ResetCurrentTestAndData(ArtOfTest.WebAii.Design.ProjectModel.Test oldTest, ArtOfTest.WebAii.Design.ProjectModel.Test newTest)
        {
            // The old context is dropped so that the new test builds fresh data instead of reusing
            // stale rows. The extension data hook is skipped on purpose through the false
            // argument.
            if (dataContexts.Keys.Contains(oldTest.UniqueId))
            {
                dataContexts.Remove(oldTest.UniqueId);
            }

            SetCurrentTestAndData(newTest, false);
        }

        internal void SetCurrentTestNoData(ArtOfTest.WebAii.Design.ProjectModel.Test test)
        {
            SetCurrentTest(test);
        }

        /// <summary>
        /// Sets the current data row from a DataRow object.
        /// </summary>
        [CLSCompliant(false)]
        public void SetCurrentDataRow(System.Data.DataRow row)
        {
            // Ignored for inheriting tests because their rows come from the parent's current row;
            // moving this context's row would also move the shared parent context.
            if (dataContexts.Keys.Contains(_test.UniqueId) && !CurrentTestConsumesParentTestData)
            {
                dataContexts[_test.UniqueId].SetCurrentDataRow(row);
            }
        }

        public void SetDialogMonitoring(ArtOfTest.WebAii.Design.ProjectModel.Test test)
        {
            if (!test.DisableDialogMonitoring)
            {
                SetDialogMonitoring(test.Steps, test.TestType);
            }
        }

        public void SetDialogMonitoring(AutomationStepList steps, Common.Design.Extensibility.TestType testType)
        {
            if (Test != null && Test.DisableDialogMonitoring)
                return;

            if (Manager != null &&
                Manager.Settings.DisableDialogMonitoring)
                return;

            if (steps == null)
                return;

            IEnumerable<AutomationStepBase> executionSteps = steps;
            // Run-to and run-selected trim the list only in the top-level test. Steps inside a
            // test that is called as a step are all scanned.
            if ((!ExecutingTestAsStep))//if we get to a test that is not first && runToStepGuid is not in it
            {
                if (IsRunToStepTestExecuted() || _ee.ExecutionType == Common.Design.ExecutionType.RunSelectedExecution)
                    executionSteps = EnumSelectedSteps(steps);
                else if (_ee.ExecutionType == Common.Design.ExecutionType.RunFromStepExecution)
                    executionSteps = EnumFromStepSteps(steps);
            }

            // Only enabled dialog handler steps among the steps that will actually run get
            // registered, so handlers outside the range never catch dialogs.
            var steps_DialogHandlers = executionSteps.Where(step => step.AutoStep is DialogHandlerDescriptor && step.Enabled);

            List<DialogBatch> batches = new List<DialogBatch>();

            foreach (AutomationStepBase step in steps_DialogHandlers)
            {
                DialogHandlerDescriptor intrinsicDescriptor = (DialogHandlerDescriptor)step.AutoStep;
                // Html tests need Manager.ActiveBrowser here even before the null check further
                // down; WPF tests skip the browser constraint check.
                if (testType.Equals(Common.Design.Extensibility.TestType.Wpf) ||
                    Common.Design.BackwardsCompatibility.BrowserConstraintsHelper.CanRunAgainst(intrinsicDescriptor.RunsAgainst,
                                                                                                Manager.ActiveBrowser.BrowserType))
                {
                    // Binds the handler to the current data row, which may be null, so data-bound
                    // values follow the current iteration.
                    intrinsicDescriptor.Data = CurrentDataRow;

                    if (testType == Common.Design.Extensibility.TestType.Wpf)
                    {
                        if (Manager.ActiveApplication != null)
                        {
                            intrinsicDescriptor.InitializeDialogs(Manager.ActiveApplication);
                        }
                    }
                    else
                    {
                        if (Manager.ActiveBrowser != null)
                        {
                            intrinsicDescriptor.InitializeDialogs(Manager.ActiveBrowser);
                        }
                    }

                    batches.Add(intrinsicDescriptor.DialogBatch);
                }
            }

            if (batches.Count > 0)
            {
                // When running nested or inside a logical step, the flag tells the monitor the
                // batches belong to an inner scope and not the outermost test.
                Manager.DialogMonitor.AddDialogBatches(batches, ExecutingTestAsStep || _executingLogicalStep);
                // IE's notification bars need no listener of their own: the monitor looks for them with
                // the other dialogs in each browser's window (IE9NotificationBar.IsDialogActive).
            }

            // Monitoring starts even when no batches were added, so dialogs can still be tracked
            // for later registrations.
            if (!Manager.DialogMonitor.IsMonitoring)
            {
                Manager.DialogMonitor.Start();
            }
        }

        /// <summary>
        /// Yields nothing if _firstStepGuid is not in this list. Unlike EnumSelectedSteps it has no
        /// end bound and runs to the last step. The cast in the loop throws for steps that are not
        /// AutomationStep.
        /// </summary>
        IEnumerable<AutomationStepBase> EnumFromStepSteps(AutomationStepList steps)
        {
            bool intoSelection = false;
            //skip every step until getting to the selection start guid
            foreach (ArtOfTest.WebAii.Design.ProjectModel.AutomationStep step in steps)
            {
                if (!intoSelection && step.Guid == _firstStepGuid)
                    intoSelection = true;

                if (intoSelection)
                    yield return step;
            }

        }


        /// <summary>
        /// Enables dialog monitoring for the current test. Not supported in non-interactive mode.
        /// </summary>
        public void SetDialogMonitoring()
        {
            if (Manager != null &&
                Manager.Settings.DisableDialogMonitoring)
                return;

            if (Test != null && Test.DisableDialogMonitoring)
                return;

            // In non-interactive mode this throws, but only after both disable settings have been
            // checked, so disabled monitoring returns quietly even there.
            if (!Manager.Settings.IsUserInteractiveMode)
            {
                throw new AOT.Exceptions.UnsupportedNonInteractiveOperationException("Dialog monitoring can not be enabled when running in non-interactive mode. Follow the link for more information: http://docs.example/teststudio/user-guide/command-line-test-execution/continuous-integration/team-foundation-server-builds.aspx");
            }

            SetDialogMonitoring(Test);
        }

        internal bool IsTrackingPopups
        {
            get { return _trackingPopups; }
        }

        /// <summary>
        /// Only Html tests can track popups. A positive scan turns on the Manager's new browser
        /// tracking, and ResetNewBrowserTracking undoes it.
        /// </summary>
        public bool SetNewBrowserTracking(ArtOfTest.WebAii.Design.ProjectModel.Test test, object codeBehind)
        {
            if (test.TestType != ArtOfTest.Common.Design.Extensibility.TestType.Web)
            {
                return false;
            }
            SearchForHtmlDialogDescriptorStep(test.Steps, codeBehind);
            if (_trackingPopups)
            {
                Manager.SetNewBrowserTracking(true);
            }

            return _trackingPopups;
        }

        /// <summary>
        /// Recursive scan that stops as soon as any step needs popup connection: a coded step with
        /// ConnectToPopup, an open-time Html dialog handler, or an execute-test step, whose called
        /// test may open popups. Disabled steps, along with their branches, are skipped.
        /// </summary>
        private void SearchForHtmlDialogDescriptorStep(AutomationStepList steps, Object codeBehind)
        {
            foreach (ArtOfTest.WebAii.Design.ProjectModel.AutomationStep step in steps)
            {
                if (step.Enabled)
                {
                    if (step.StepState == AutomationStepState.Coded)
                    {
                        // A coded step's Id must name a public method on the code-behind; a
                        // missing method throws and stops the run before any step executes.
                        MethodInfo codeBehindMethod = codeBehind.GetType().GetMethod(step.Id);
                        if (codeBehindMethod != null)
                        {
                            CodedStepAttribute[] attributes =
                            codeBehindMethod.GetCustomAttributes(typeof(CodedStepAttribute), true) as CodedStepAttribute[];

                            // Only the first CodedStepAttribute is checked; a method without one
                            // is treated as not needing a popup.
                            if (attributes == null || attributes.Length == 0)
                            {
                                continue;
                            }
                            if (attributes[0].ConnectToPopup)
                            {
                                _trackingPopups = true;
                                break;
                            }
                        }
                        else
                        {
                            throw new ArgumentException(string.Format("The coded step method '{0}' does not exist.", step.Id));
                        }
                    }
                    else
                    {
                        if (step.AutoStep is HtmlDialogHandlerDescriptor &&
                            ((HtmlDialogHandlerDescriptor)step.AutoStep).HandleState == HandleState.Popup)
                        {
                            _trackingPopups = true;
                            break;
                        }
                        else
                        {
                            if (step.AutoStep is ArtOfTest.Common.Design.Extensibility.Descriptors.LogicalDescriptor)
                            {
                                foreach (var item in ((ArtOfTest.Common.Design.Extensibility.Descriptors.LogicalDescriptor)step.AutoStep).Branches)
                                {
                                    if (item.Value != null && item.Value.StepList != null && item.Value.StepList.Count > 0)
                                    {
                                        SearchForHtmlDialogDescriptorStep(item.Value.StepList, codeBehind);
                                    }
                                    // The flag is set by the recursive call, so it is checked
                                    // after each branch to stop early. The inner break leaves only
                                    // the branch loop, but the outer loop will also not find
                                    // anything that clears the flag.
                                    if (_trackingPopups)
                                    {
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                if (step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.ExecuteTestActionDescriptor)
                                {
                                    _trackingPopups = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        public void ResetNewBrowserTracking()
        {
            // Does nothing unless tracking was turned on, so calling it repeatedly or without a
            // prior Set is harmless.
            if (_trackingPopups)
            {
                Manager.SetNewBrowserTracking(false);
                _trackingPopups = false;
            }
        }

        /// <summary>
        /// tracking of the current step
        /// </summary>
        public void SetCurrentStep(AutomationStepBase step)
        {
            _currentStep = step;
        }

        /// <summary>
        /// Enumerates over the sequence of the steps that need to be executed, when started execution 'run to selected/step here'
        /// </summary>
        IEnumerable<AutomationStepBase> EnumSelectedSteps(IEnumerable<AutomationStepBase> steps)
        {
            //here we need to look for the first step, 
            //start returning items from there
            //until the end step guid
            bool intoSelection = false;

            //skip every step until getting to the selection start guid
            foreach (ArtOfTest.WebAii.Design.ProjectModel.AutomationStep step in steps)
            {
                // Yields steps from the first-step guid through the last-step guid, inclusive. If
                // the first guid is absent it yields nothing; if the last guid is absent it runs
                // to the end. An end guid seen before the start also stops the loop.
                if (!intoSelection && step.Guid == _firstStepGuid)
                    intoSelection = true;

                if (intoSelection)
                    yield return step;

                if (step.Guid == _lastStepGuid)
                    break;
            }
        }

        /// <summary>
        /// Gets the parent contextual data, if not found it returns null
        /// </summary>
        DataContext GetParentTestData(out Guid parentId)
        {
            parentId = Guid.Empty;
            // A data-driven test first looks for a context with equal DataInfo; otherwise it falls
            // back to the most recently added entry.
            if (!_test.InheritParentDataSource)
                return null;

            if (_test.IsDataDriven)
            {
                foreach (KeyValuePair<Guid, DataContext> item in dataContexts)
                {
                    if (_test.DataInfo.Equals(item.Value.DataInfo))
                    {
                        parentId = item.Key;
                        return item.Value;
                    }
                }
            }
            // LastOrDefault on a Dictionary relies on enumeration order, which follows insertion
            // only while nothing has been removed. An empty dictionary gives a default pair with
            // an empty key, which is treated as no parent.
            var lastContext = dataContexts.LastOrDefault();
            if (lastContext.Key == Guid.Empty)
                return null;

            parentId = lastContext.Key;
            return lastContext.Value;
        }

        void SetCurrentTest(ArtOfTest.WebAii.Design.ProjectModel.Test test)
        {
            _test = test;

            if (_ee.ExecutionType == ArtOfTest.Common.Design.ExecutionType.RunToStepExecution ||
                _ee.ExecutionType == ArtOfTest.Common.Design.ExecutionType.RunSelectedExecution)
            {
                // Only the first test set during the execution is kept, so tests entered later as
                // steps do not take over as the starting test.
                if (_runToOrSelectedStepTestGuid == Guid.Empty)
                {
                    _runToOrSelectedStepTestGuid = test.UniqueId;
                }
            }
        }

        /// <summary>
        /// Gets the current singleton instance of the context.
        /// </summary>
        public static ExecutionContext Current
        {
            get { return _current; }
            internal set { _current = value; }
        }
    }
}
