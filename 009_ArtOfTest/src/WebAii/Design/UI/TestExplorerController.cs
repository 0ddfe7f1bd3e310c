/*
 * Runs the step tree of the test editor: it decides whether each routed command may run and
 * carries it out, binds a test to the tree, and drives design-time runs whose results it paints
 * onto the steps. Edits are recorded as StepData (the owning test's data index plus a path of view
 * indices from the root list) inside do/undo items keyed by the view. Each undo or redo therefore
 * finds its steps again by position instead of by reference. BindScenario must attach a test (and
 * RegisterContainer a container) before most commands do anything. Shared state includes the bound
 * test, the clipboard and cut list, the last query response in _response, and flags that steer
 * selection handling and code generation while steps are added.
 */
namespace ArtOfTest.WebAii.Design.UI
{
    #region Api

    #region Using Directives

    using System;
    using System.CodeDom;
    using System.Windows.Input;
    using ArtOfTest.WebAii.Design.ProjectModel;
    using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;
    using ArtOfTest.WebAii.Core;
    using System.Windows.Threading;
    using System.Collections.ObjectModel;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.WebAii.Xaml;
    using ArtOfTest.WebAii.Design.BugTracking;
    using System.Collections.Generic;
    using ArtOfTest.WebAii.Design.EventArguments;
    using System.Windows.Controls;
    using System.Collections;
    using System.Windows.Media.Imaging;
    using ArtOfTest.WebAii.Design.CodeGeneration;
    using ArtOfTest.WebAii.Wpf;
    using ArtOfTest.Common.Design;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows.Media;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using System.Windows.Forms;
    using Telerik.Windows.Controls.DragDrop;
    using WpfControls = System.Windows.Controls;
    using System.Diagnostics;
    using Telerik.TestingFramework.Interop.Win32;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Documents;
    using Telerik.Windows.Controls.GridView;
    using ArtOfTest.WebAii.Design.Tracking;
    using System.Windows;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.Common.Surface;
    using ArtOfTest.WebAii.BrowserSpecialized.InternetExplorer;
    using ArtOfTest.Common.Design.UI;
    using System.Threading;
    using System.Xml;
    using AutomationStepState = ArtOfTest.Common.Design.ProjectModel.AutomationStepState;
    using LogicalBranchData = ArtOfTest.Common.Design.ProjectModel.LogicalBranchData;
    using UnitTestType = ArtOfTest.Common.Design.ProjectModel.UnitTestType;
    using DialogType = ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.DialogType;
    using MetricsMap = Telerik.TestStudio.Analytics.MetricsMap;
    #endregion

    /// <summary>
    /// Represents the test explorer controller.
    /// </summary>
    public partial class TestExplorerController : ITestExplorerController
    {
        #region Fields (18)

        /// <summary>
        /// Glyphs are built once from bundled bitmaps and shared by all controllers. FailImage,
        /// PassImage and NotRunImage mark individual step rows, while the three Test* images mark
        /// the overall summary in the results panel.
        /// </summary>
        static internal BitmapSource FailImage = ArtOfTest.Common.Utils.BitmapToSource(ArtOfTest.WebAii.Design.Properties.Resources.Fail);
        static internal BitmapSource NotRunImage = ArtOfTest.Common.Utils.BitmapToSource(ArtOfTest.WebAii.Design.Properties.Resources.notRun_16);
        static internal BitmapSource PassImage = ArtOfTest.Common.Utils.BitmapToSource(ArtOfTest.WebAii.Design.Properties.Resources.Pass);
        static internal BitmapSource TestFailImage = ArtOfTest.Common.Utils.BitmapToSource(ArtOfTest.WebAii.Design.Properties.Resources.testFailed_16);
        static internal BitmapSource TestNotRunImage = ArtOfTest.Common.Utils.BitmapToSource(ArtOfTest.WebAii.Design.Properties.Resources.testNotRun_16);
        static internal BitmapSource TestPassImage = ArtOfTest.Common.Utils.BitmapToSource(ArtOfTest.WebAii.Design.Properties.Resources.testPassed_16);
        /// <summary>
        /// StepPassedText goes on steps and taken branches after a pass. StepNotRunText goes on
        /// every step when results are cleared, and on any step for which a run produced no
        /// matching result.
        /// </summary>
        private static string StepPassedText = "Step completed with no errors";
        private static string StepNotRunText = "Step did not execute";
        /// <summary>
        /// These two help targets are opened by the ViewCodeIntroduction and ViewApiReference
        /// commands through StartProcess, which turns a launch failure into an error dialog.
        /// </summary>
        private static string CodeIntroductionUrl = "http://docs.example/user-guide/coded_steps.aspx";
        private static string ApiReferenceUrl = "http://docs.example/online-api-reference/index.html";
        /// <summary>
        /// Matches a coded step description of the form "[text without a closing bracket] : rest"
        /// and captures "rest". For example "[Click_Btn] : Submit the form" yields "Submit the
        /// form". Before a coded function is created, the step description is replaced by the
        /// captured part.
        /// </summary>
        private static Regex functionDescription = new Regex(@"^\[[^\]]+\]\s:\s(.+)$", RegexOptions.Compiled);

        /// <summary>
        /// Used to keep track of the steps that have been cut until a paste operation.
        /// </summary>
        internal const string ClipboardDataType = "Telerik.TestStudio.TestExplorer.CopiedSteps";
        /// <summary>
        /// View models dimmed by the last Cut. They stay in the tree until Paste, which also uses
        /// this list to reach cut steps that sit in another test; Paste and ClearCutItems empty it.
        /// </summary>
        private List<StepViewModel> _cutSteps = new List<StepViewModel>();
        /// <summary>
        /// Output of the last query-style command (FindStepById, PositionCodedStep), read back
        /// through RetrieveCommandResponse. Each such command overwrites it, so it must be read
        /// before the next one runs.
        /// </summary>
        private object _response;
        private ITestExplorerView _view;
        /// <summary>
        /// Set by RegisterContainer. ExecuteScenario, RunToHere and SelectiveExecution return
        /// without doing anything while it is null, and it supplies the browser and annotation
        /// choices for each run.
        /// </summary>
        internal ITestExplorerContainer _container;
        /// <summary>
        /// Kind of the last run started. ApplyPerStepResult replaces storyboard images only when
        /// this is Recapture, and applying results sets it back to QuickExecution.
        /// </summary>
        private ExecutionType _currentExecutionType;
        private Test _currentTest;
        /// <summary>
        /// Flipped by ToggleHighlighting. While true, selecting a step highlights its first bound
        /// element on the surface.
        /// </summary>
        private bool _selectionHighlighting;
        /// <summary>
        /// Last result shown in the results panel, opened by ViewResults. ClearResults sets it to
        /// null, and DisplayCompilationErrors sets it to a result holding only the error text.
        /// </summary>
        private TestResult _masterResult;
        /// <summary>
        /// One settings object reused for every design-time run. The constructor fixes logging and
        /// dialog handling, BindScenario and PromptDebuggerOptions set its timeouts, and
        /// ExecuteScenario overwrites browser, delay, proxy and path values before each run.
        /// </summary>
        private ArtOfTest.WebAii.Core.Settings _debugSettings;
        /// <summary>
        /// Marked volatile because a manual test runs ExecuteTest, and so SetInExecution, on a
        /// worker thread, while CanExecute reads the flag on the UI thread.
        /// </summary>
        private volatile bool _inExecution;
        private DebuggerOptions _debuggerOptions;
        /// <summary>
        /// True while code behind is being created for a step (conversion, paste of coded steps,
        /// script-step add). SyncSteps uses it to decide whether new steps take the record position
        /// and whether undo history is cleared.
        /// </summary>
        private bool _inConvertToCodeOperation;
        /// <summary>
        /// True only inside AddScriptStepInternal, where the convert flag is also set. In SyncSteps
        /// it restores the record-position behaviour that the convert flag alone would switch off.
        /// </summary>
        private bool _inAddScriptStepOperation;
        /// <summary>
        /// Logical step waiting to have a verification attached by
        /// AssociateVerificationWithLogicalDescriptor. Every command except SetLogicalContext
        /// resets it to null at the end of ExecuteCommand.
        /// </summary>
        private StepViewModel _logicalContext;
        /// <summary>
        /// Flag used during RecordNextDescriptorBefore
        /// </summary>
        private bool shouldAddBeforeFirst = false;
        /// <summary>
        /// Raised while this controller tells the bound test about a new selection. The test's
        /// AutomationStepSelected echo then reaches _currentTest_AutomationStepSelected and is
        /// ignored instead of reselecting the row.
        /// </summary>
        private bool _disableSelectionPropogation;
        /// <summary>
        /// While true, RadTreeListView_SelectionChanged returns at once. It is set around code
        /// generation, so selections made as a side effect raise no step-selected events.
        /// </summary>
        private bool shouldIgnoreSelectionChange = false;
        /// <summary>
        /// Last step selected in the tree. Only this step's AutomationStep has PropertyChanged
        /// wired to AutomationStep_PropertyChanged; selecting another step moves the subscription.
        /// </summary>
        private StepViewModel prevSelectedItem;
        /// <summary>
        /// When true in a non-manual test, AddStepInternal selects the last tree row and starts
        /// editing it instead of selecting the new step. The flag is reset only on the other path,
        /// after a normal selection.
        /// </summary>
        internal bool IgnoreSelectionOfTheStepAfterCreation = false;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the TestExplorerController class.
        /// </summary>
        /// <param name="view">The <see cref="ITestExplorerView"/> associated with the controller.</param>
        public TestExplorerController(ITestExplorerView view)
        {
            // Every undo item this controller creates is keyed by the view, so the view is
            // registered and both stacks start empty.
            UndoRedoHelper.RegisterObject(view);
            UndoRedoHelper.ClearUndoList(view);
            UndoRedoHelper.ClearRedoList(view);

            _view = view;

            // The tree's drag-and-drop manager routes drop info to treeList_OnDropInfo and both
            // drag and drop queries to treeList_OnDropQuery. The two query handlers pass true for
            // handledEventsToo, so they fire even when another handler already marked the event
            // handled.
            _view.RadTreeListView.AddHandler(RadDragAndDropManager.DropInfoEvent, new EventHandler<DragDropEventArgs>(treeList_OnDropInfo));
            _view.RadTreeListView.AddHandler(RadDragAndDropManager.DropQueryEvent, new EventHandler<DragDropQueryEventArgs>(treeList_OnDropQuery), true);
            _view.RadTreeListView.AddHandler(RadDragAndDropManager.DragQueryEvent, new EventHandler<DragDropQueryEventArgs>(treeList_OnDropQuery), true);

            // Settings for design-time runs: no log file, a fixed LogLocation value, XMultiMgr on,
            // and unexpected dialogs handled while the run continues. The per-run values are
            // filled in later.
            _debugSettings = new ArtOfTest.WebAii.Core.Settings();
            _debugSettings.CreateLogFile = false;
            _debugSettings.LogLocation = "PAUSE";
            _debugSettings.XMultiMgr = true;
            _debugSettings.UnexpectedDialogAction = UnexpectedDialogAction.HandleAndContinue;

            _debuggerOptions = new DebuggerOptions();
        }

        #endregion Constructors

        #region Properties (1)

        /// <summary>
        /// Specifies the <see cref="Test"/> that the controller is optimized for.
        /// </summary>
        public Test CurrentTest
        {
            get { return _currentTest; }
        }

        /// <summary>
        /// When true, ExecuteCommand returns straight after the command body. This skips the
        /// current-item fix-up, the scroll into view and the logical-context reset.
        /// </summary>
        public bool ShouldSkipSetCurrent { get; set; }

        /// <summary>
        /// While true, the Undo command returns at once without undoing or running the common tail
        /// of ExecuteCommand.
        /// </summary>
        public bool InProgress { get; set; }

        /// <summary>
        /// The debugger options the next debug run of the test uses (set by the debugger options prompt).
        /// </summary>
        public DebuggerOptions DebuggerOptions
        {
            get { return _debuggerOptions; }
        }

        /// <summary>
        /// Raised with true when a run of the test starts and with false when it ends.
        /// </summary>
        public event Action<bool> IsInExecutionChanged;

        #endregion Properties

        #region Methods (17)

        /// <summary>
        /// Registers a container for the controller
        /// </summary>
        public void RegisterContainer(ITestExplorerContainer container)
        {
            // The container is needed for any run; until it is set, execution commands are silent
            // no-ops.
            _container = container;
        }

        /// <summary>
        /// Returns whether or not the specified command is enabled.
        /// </summary>
        /// <param name="command">The <see cref="ICommand"/> to evaluate.</param>
        /// <param name="parameters">Additional state information regarding the evaluation of the command.</param>
        /// <returns>True if the command should be enabled; false otherwise.</returns>
        public bool CanExecute(ICommand command, object parameters)
        {
            #region Commands

            // Each branch answers for one command. A branch that does not return, such as
            // DisplayEditDialog when the selection is not a single primary branch, falls through
            // to the final return true, as do commands with no branch.
            if (command == TestExplorerCommands.ConvertStepsToCode)
            {
                FlatListViewModel flatListViewModel = parameters as FlatListViewModel;
                if (flatListViewModel != null)
                {
                    // Every selected step must be a real step that is still uncoded and whose
                    // descriptor supports conversion. An empty FlatListViewModel satisfies All, so
                    // it yields true.
                    return flatListViewModel.All(delegate(StepViewModel s) { return !s.IsEmptyStep && s.AutomationStep.StepState == AutomationStepState.NoCode && s.AutomationStep.AutoStep.SupportsConvertToCode; });
                }

                return false;
            }
            else if (command == TestExplorerCommands.Cut || command == TestExplorerCommands.Copy)
            {
                // When the placeholder empty step is among the selected rows, cut and copy are
                // refused outright.
                StepViewModel stepViewModel = _view.RadTreeListView.SelectedItems.FirstOrDefault(o => { StepViewModel svm = o as StepViewModel; if (svm.IsEmptyStep) return true; return false; }) as StepViewModel;
                if (stepViewModel != null && stepViewModel.IsEmptyStep)
                {
                    return false;
                }

                // Otherwise at least one selected row must be something other than a dependent
                // branch; a selection of dependent branches alone has nothing to copy, because
                // Copy also skips them.
                return _view.RadTreeListView.SelectedItems.Any(o =>
                {
                    StepViewModel svm = o as StepViewModel;

                    return svm != null && svm.StepViewModelType != StepViewModelType.DependentBranch;
                });
            }
            else if (command == TestExplorerCommands.DisplayEditDialog)
            {
                FlatListViewModel flatListViewModel = parameters as FlatListViewModel;
                // Only a single selected primary branch can open the edit dialog, and only when
                // its logical descriptor has a verification the user may edit.
                if (flatListViewModel != null && flatListViewModel.SingleSelectionIsPrimaryBranch)
                {
                    LogicalDescriptor ld = flatListViewModel[0].AutomationStep.AutoStep as LogicalDescriptor;
                    return ld != null && ld.UserEditableVerification && ld.Verification != null;
                }
            }
            else if (command == TestExplorerCommands.SubmitBug)
            {
                // Bug submission needs a selected step that carries a run result, and exactly one
                // selected row.
                StepViewModel stepViewModel = _view.RadTreeListView.SelectedItem as StepViewModel;

                if (stepViewModel == null || stepViewModel.Result == null)
                {
                    return false;
                }
                else
                {
                    return _view.RadTreeListView.SelectedItems.Count == 1;
                }
            }
            else if (command == TestExplorerCommands.ExecuteScenario ||
                command == TestExplorerCommands.ExecuteScenarioNoDebugger ||
                command == TestExplorerCommands.RecaptureStoryboard)
            {
                // A full run, a run without the debugger, or a storyboard recapture needs a bound
                // test and no run already in progress.
                if (_inExecution) return false;

                if (_currentTest == null) return false;

                return true;
            }
            else if (command == TestExplorerCommands.LoadCustomEditor)
            {
                StepViewModel stepViewModel = parameters as StepViewModel;

                if (stepViewModel == null) return false;

                // The step's own descriptor decides whether it can build a custom editor for this
                // view model.
                return stepViewModel.AutomationStep.AutoStep.CanGenerateCustomEditor(stepViewModel);
            }
            else if (command == TestExplorerCommands.MoveStepsUp || command == TestExplorerCommands.MoveStepsDown)
            {
                // A move needs the view and tree to exist and the selection to form one contiguous
                // block.
                bool canExecute = _view != null && _view.RadTreeListView != null;
                FlatListViewModel selectedItems = new FlatListViewModel(_view.RadTreeListView.SelectedItems);
                canExecute &= selectedItems != null && selectedItems.AreStepsContiguous;

                // In a manual test with more than one row, a selection that includes the last row
                // cannot move.
                if (_currentTest != null && _currentTest.IsManual && _view.RadTreeListView.Items.Count > 1)
                {
                    canExecute &= !selectedItems.Contains((_view.RadTreeListView.Items[_view.RadTreeListView.Items.Count - 1] as StepViewModel));
                }

                if (canExecute)
                {
                    if (command == TestExplorerCommands.MoveStepsUp)
                    {
                        // Moving up needs a row above the last selected step in its own list. For
                        // example a block at list positions 2 to 4 passes because 4 > 0, while a
                        // step at position 0 cannot move up.
                        StepViewModel lastStepviewModel = selectedItems.Last();
                        ListViewModel listViewModel = lastStepviewModel.Container;
                        int lastStepIndex = listViewModel.IndexOf(lastStepviewModel);

                        canExecute &= (lastStepIndex > 0);
                    }
                    else
                    {
                        StepViewModel firstStepviewModel = selectedItems.First();
                        ListViewModel listViewModel = firstStepviewModel.Container;
                        int firstStepIndex = listViewModel.IndexOf(firstStepviewModel);

                        //This is to ensure that if we are moving a primary branch there is no dependent branch after it.
                        if (firstStepviewModel.StepViewModelType == StepViewModelType.PrimaryBranch)
                        {
                            //Finds the step after the selected one that is not a dependent branch.
                            StepViewModel viewModel = listViewModel.Skip(firstStepIndex + 1).FirstOrDefault(s => s.StepViewModelType != StepViewModelType.DependentBranch);
                            //Means there are no more primary branch steps below and the selected one can only be moved 1 position lower.
                            canExecute &= (viewModel != null);
                        }
                        else
                        {
                            // For a standard first step, the block can move down only while it is
                            // not already the last row of its list.
                            canExecute &= (firstStepIndex < (listViewModel.Count - 1)); //but we are not the last step in the list
                        }

                        if (_currentTest.IsManual)
                        {
                            // In a manual test the lowest selected row must lie at least two rows
                            // above the end. With 6 rows, the highest allowed row index is 3.
                            int i = selectedItems.Max(s => _view.RadTreeListView.Items.IndexOf(s));
                            canExecute &= (i < _view.RadTreeListView.Items.Count - 2);
                        }
                    }

                    // A selection made only of dependent branches cannot move, since moves carry
                    // dependent branches with their primary branch.
                    canExecute &= selectedItems.Any(s => s.StepViewModelType != StepViewModelType.DependentBranch);
                }

                return canExecute;
            }
            else if (command == TestExplorerCommands.Paste)
            {
                // Paste needs this controller's clipboard format and a bound tree; the loop below
                // can still veto it.
                ListViewModel listViewModel = GetRootListViewModel();

                bool canExecute = ClipboardWrapper.ContainsData(ClipboardDataType) && listViewModel != null;

                if (listViewModel != null)
                {
                    //pasting a primary branch
                    StepViewModel selectedStep = _view.RadTreeListView.SelectedItem as StepViewModel;

                    // Walk every row looking for ones still marked as cut; a dependent branch is
                    // judged through its primary branch.
                    foreach (StepViewModel s in listViewModel.DepthFirstRecursion())
                    {
                        StepViewModel viewModel = s;
                        if (viewModel.StepViewModelType == StepViewModelType.DependentBranch)
                        {
                            viewModel = viewModel.PrimaryBranch;
                        }

                        if (viewModel.HasBeenCut)
                        {
                            // For a cut primary branch the branch and all its dependent branches
                            // form the set that a paste target must not sit inside. For a cut
                            // standard step the set stays empty.
                            List<StepViewModel> stepViewModels = new List<StepViewModel>();
                            if (viewModel.StepViewModelType == StepViewModelType.PrimaryBranch)
                            {
                                stepViewModels.Add(viewModel);
                                stepViewModels.AddRange(viewModel.DependentBranches.Values);
                            }

                            FlatListViewModel cutSteps = new FlatListViewModel(stepViewModels);

                            //Edge cases:
                            //if the step is a child of a cut step or the selected step then the copied steps can't be pasted
                            if (selectedStep != null)
                            {
                                // Pasting onto the cut row itself, or onto a row nested under a
                                // cut logical block, would put steps inside what is being moved,
                                // so it is refused.
                                if (selectedStep == s || selectedStep.IsParentInList(cutSteps))
                                {
                                    canExecute = false;
                                }
                            }

                            //reset all cut steps in the previous case of cutting and escaping, opacity reset to 1.
                            if (!ClipboardWrapper.ContainsData(ClipboardDataType))
                            {
                                viewModel.HasBeenCut = false;
                                SetStepOpacity(viewModel, 1.0);
                            }
                        }
                    }
                }

                // Without this controller's clipboard format, paste is disabled whatever the loop
                // above found.
                if (ClipboardWrapper.ContainsData(ClipboardDataType))
                {
                    return canExecute;
                }

                return false;
            }
            else if (command == TestExplorerCommands.RecordNextDescriptorBefore)
            {
                FlatListViewModel viewModel = parameters as FlatListViewModel;
                // Recording before a step needs a single selection that is not a dependent branch
                // and whose CurrentOrder is at least 1.
                return viewModel != null && viewModel.SingleSelection && viewModel[0].CurrentOrder >= 1 && viewModel[0].StepViewModelType != StepViewModelType.DependentBranch;
            }
            else if (command == TestExplorerCommands.Redo)
            {
                // Redo and Undo are enabled only when the view's stack holds at least one item.
                return UndoRedoHelper.GetRedoCount(_view) > 0;
            }
            else if (command == TestExplorerCommands.InsertStep)
            {
                return _currentTest != null && _currentTest.IsManual;
            }
            else if (command == TestExplorerCommands.RemoveSteps)
            {
                // The parameter can be a single StepViewModel or a FlatListViewModel. A list
                // holding any step that is no longer a tree row is rejected.
                StepViewModel selectedStepSingle = parameters as StepViewModel;
                FlatListViewModel flatListViewModel = parameters as FlatListViewModel;
                if (flatListViewModel != null && flatListViewModel.Any(s => !_view.RadTreeListView.Items.Contains(s)))
                {
                    return false;
                }

                // A single standard or primary step may always be removed. Otherwise a list must
                // contain at least one step that is neither a dependent branch nor the empty step.
                if (selectedStepSingle == null || selectedStepSingle.StepViewModelType == StepViewModelType.DependentBranch)
                {
                    if (flatListViewModel != null)
                    {
                        return flatListViewModel.Any(s => s.StepViewModelType != StepViewModelType.DependentBranch && !s.IsEmptyStep);
                    }

                    return false;
                }

                return true;
            }
            else if (command == TestExplorerCommands.RunFromHere)
            {
                // Partial runs are not offered for manual tests or when no test is bound.
                if (_currentTest == null || _currentTest.IsManual)
                {
                    return false;
                }

                FlatListViewModel flatListViewModel = parameters as FlatListViewModel;
                if (flatListViewModel == null || !flatListViewModel.SingleSelection)
                {
                    return false;
                }

                // Run-from-here attaches to a live recorder window, so a recorder must be
                // registered for the test's type and be active.
                return Orchestrator.Current.Recorders.ContainsKey(_currentTest.TestType) &&
                Orchestrator.Current.Recorders[_currentTest.TestType].GetActiveRecorderOrNull() != null;
            }
            else if (command == TestExplorerCommands.RunSelected)
            {
                if (_currentTest == null || _currentTest.IsManual)
                {
                    return false;
                }

                FlatListViewModel flatListViewModel = parameters as FlatListViewModel;
                // Run-selected applies the same recorder check as run-from-here, but accepts a
                // multi-row selection as long as it is contiguous.
                if (flatListViewModel == null || !flatListViewModel.AreStepsContiguous)
                {
                    return false;
                }

                return Orchestrator.Current.Recorders.ContainsKey(_currentTest.TestType) &&
                Orchestrator.Current.Recorders[_currentTest.TestType].GetActiveRecorderOrNull() != null;
            }
            else if (command == TestExplorerCommands.RunToHere)
            {
                if (_currentTest == null || _currentTest.IsManual)
                {
                    return false;
                }

                FlatListViewModel flatListViewModel = parameters as FlatListViewModel;
                // Run-to-here needs no active recorder: ExecuteScenario starts it with the
                // configured browser type instead of an existing window handle.
                return flatListViewModel != null && flatListViewModel.SingleSelection;
            }
            else if (command == TestExplorerCommands.SetAsExtraction)
            {
                FlatListViewModel flatListViewModel = parameters as FlatListViewModel;
                // Set-as-extraction, set-as-verification and set-as-wait are enabled when at least
                // one selected step can take that role; ChangeVerificationRole later acts only on
                // those steps.
                return flatListViewModel != null && flatListViewModel.AnyStepCanSetAsExtraction;
            }
            else if (command == TestExplorerCommands.SetAsVerification)
            {
                FlatListViewModel flatListViewModel = parameters as FlatListViewModel;
                return flatListViewModel != null && flatListViewModel.AnyStepCanSetAsVerification;
            }
            else if (command == TestExplorerCommands.SetAsWait)
            {
                FlatListViewModel flatListViewModel = parameters as FlatListViewModel;
                return flatListViewModel != null && flatListViewModel.AnyStepCanSetAsWait;
            }
            else if (command == TestExplorerCommands.StopExecution)
            {
                // Stopping is possible only while a run is marked as in progress.
                return _inExecution;
            }
            else if (command == TestExplorerCommands.Undo)
            {
                return UndoRedoHelper.GetUndoCount(_view) > 0;
            }
            else if (command == TestExplorerCommands.ViewStepCode)
            {
                FlatListViewModel flatListViewModel = parameters as FlatListViewModel;
                if (flatListViewModel != null)
                {
                    // Viewing code needs every selected step to be a real coded step; an empty
                    // list passes All and yields true.
                    return flatListViewModel.All(delegate(StepViewModel s) { return !s.IsEmptyStep && s.AutomationStep.StepState == AutomationStepState.Coded; });
                }

                return false;
            }
            else if (command == TestExplorerCommands.EditCustomDescription)
            {
                // A custom description is edited in place on exactly one selected row.
                return _view.RadTreeListView.SelectedItems.Count == 1;
            }
            else if (command == TestExplorerCommands.RemoveCustomDescription)
            {
                // Enabled as soon as any selected step carries a custom description.
                foreach (StepViewModel svm in _view.RadTreeListView.SelectedItems)
                {
                    if (svm != null && svm.CustomDescription != null)
                    {
                        return true;
                    }
                }

                return false;
            }
            else if (command == TestExplorerCommands.LoadPage)
            {
                // LoadPage sets IsConnectingRecorder and its callback clears it, so the command
                // stays disabled while a page load is connecting.
                return parameters != null && !Orchestrator.Current.IsConnectingRecorder;
            }
            else if (command == TestExplorerCommands.CreateTestAsStep)
            {
                return _view.RadTreeListView.SelectedItems.Count > 0;
            }

            #endregion

            // Any command without its own branch above is always enabled.
            return true;
        }

        /// <summary>
        /// Executes the specified command.
        /// </summary>
        /// <param name="command">The <see cref="ICommand"/> to execute.</param>
        /// <param name="parameters">Additional state information regarding the execution of the command.</param>
        public void ExecuteCommand(ICommand command, object parameters)
        {
            // One try covers every command. An exception is shown in an error dialog and traced
            // instead of escaping to the command system.
            try
            {
                RoutedCommand routedCommand = command as RoutedCommand;
                // The branches set three flags for the common tail: resetLogicalContext clears a
                // pending logical association, scrollIntoView brings an item into view, and
                // useSelectedItem picks the selected item instead of the current item for that.
                bool resetLogicalContext = true;
                bool scrollIntoView = true;
                bool useSelectedItem = false;

                if (routedCommand == TestExplorerCommands.AddGenericDescriptor)
                {
                    AddGenericDescriptor((AutomationDescriptor)parameters);
                }
                else if (routedCommand == TestExplorerCommands.AddIfThenElse)
                {
                    AddIfThenElse();
                }
                else if (routedCommand == TestExplorerCommands.AddLoop)
                {
                    AddLoop();
                }
                else if (routedCommand == TestExplorerCommands.AddWhileLoop)
                {
                    AddWhileLoop();
                }
                else if (routedCommand == TestExplorerCommands.AddScriptStep)
                {
                    AddScriptStep();
                }
                else if (routedCommand == TestExplorerCommands.AddStep)
                {
                    StepViewModel currentStep = _view.RadTreeListView.CurrentItem as StepViewModel;
                    // The new step is placed after the current item, becomes the record position,
                    // is undoable, and is then made the current item.
                    _view.RadTreeListView.CurrentItem = AddStep((AutomationStep)parameters, TreeListViewDropPosition.After, currentStep, true, true);
                }
                else if (routedCommand == TestExplorerCommands.AddTestAsStep)
                {
                    AddTestAsStep();
                }
                else if (routedCommand == TestExplorerCommands.AssociateVerificationWithLogicalDescriptor)
                {
                    AssociateVerificationWithLogicalDescriptor(parameters as StepViewModel);
                }
                else if (routedCommand == TestExplorerCommands.BindScenario)
                {
                    // After binding, the last row becomes current. The same choice is repeated on
                    // each Loaded event of the tree, and every BindScenario command adds one more
                    // such handler.
                    BindScenario((Test)parameters);
                    if (_view.RadTreeListView.Items.Count > 0)
                    {
                        _view.RadTreeListView.CurrentItem = _view.RadTreeListView.Items[_view.RadTreeListView.Items.Count - 1];
                    }

                    _view.RadTreeListView.Loaded += delegate(object o, RoutedEventArgs args)
                    {
                        if (_view.RadTreeListView.Items.Count > 0)
                        {
                            _view.RadTreeListView.CurrentItem = _view.RadTreeListView.Items[_view.RadTreeListView.Items.Count - 1];
                        }
                    };
                    scrollIntoView = false;
                }
                else if (routedCommand == TestExplorerCommands.ClearAllSteps)
                {
                    ClearAll();
                }
                else if (routedCommand == TestExplorerCommands.ClearResults)
                {
                    ClearResults();
                }
                else if (routedCommand == TestExplorerCommands.ConvertStepsToCode)
                {
                    ConvertStepsToCode((FlatListViewModel)parameters);
                    useSelectedItem = true;
                }
                else if (routedCommand == TestExplorerCommands.ConvertToIfThenElse)
                {
                    // Only verification steps from the selection are captured, and the first one
                    // is converted. An empty result makes First throw, and the catch below reports
                    // it.
                    IEnumerable<StepData> steps = ParseFlatListViewModel((FlatListViewModel)parameters, false, false, false, s => s.AutomationStep.AutoStep is VerificationDescriptor);
                    ConvertToIfThenElse(steps.First());
                }
                else if (routedCommand == TestExplorerCommands.ConvertToWhileLoop)
                {
                    IEnumerable<StepData> steps = ParseFlatListViewModel((FlatListViewModel)parameters, false, false, false, s => s.AutomationStep.AutoStep is VerificationDescriptor);
                    ConvertToWhileLoop(steps.First());
                }
                else if (routedCommand == TestExplorerCommands.Copy || routedCommand == TestExplorerCommands.Cut)
                {
                    scrollIntoView = false;
                    FlatListViewModel flatListViewModel = parameters as FlatListViewModel;
                    if (flatListViewModel == null)
                    {
                        flatListViewModel = new FlatListViewModel(_view.RadTreeListView.SelectedItems);
                    }

                    // An explicit FlatListViewModel parameter wins; without one, the tree's
                    // selected rows are copied or cut.
                    Copy(flatListViewModel, routedCommand == TestExplorerCommands.Cut);
                }
                else if (routedCommand == TestExplorerCommands.DataDropDownIndexChanged)
                {
                    DataDropDownIndexChanged();
                }
                else if (routedCommand == TestExplorerCommands.DebugStepFailure)
                {
                    DebugStepFailure(parameters as StepViewModel);
                }
                else if (routedCommand == TestExplorerCommands.SubmitBug)
                {
                    SubmitBug(_view.RadTreeListView.SelectedItem as StepViewModel);
                }
                else if (routedCommand == TestExplorerCommands.DisplayCompilationErrors)
                {
                    object[] args = parameters as object[];
                    // The parameter is a four-element array: the parsed coded steps, the files in
                    // error, the full error text, and whether the error lies outside any step.
                    DisplayCompilationErrors((ParsedCodeStepsCollection)args[0], (string)args[1], (string)args[2], (bool)args[3]);
                }
                else if (routedCommand == TestExplorerCommands.DisplayEditDialog)
                {
                    scrollIntoView = false;
                    OnAutomationStepEdit(((FlatListViewModel)parameters).First());
                }
                else if (routedCommand == TestExplorerCommands.ExecuteScenario)
                {
                    // The boolean enables the debugger. ExecuteScenarioNoDebugger and
                    // RecaptureStoryboard pass false, and none of these start from an existing
                    // window.
                    ExecuteScenario((ExecutionType)parameters, true, IntPtr.Zero, null);
                }
                else if (routedCommand == TestExplorerCommands.ExecuteScenarioNoDebugger)
                {
                    ExecuteScenario((ExecutionType)parameters, false, IntPtr.Zero, null);
                }
                else if (routedCommand == TestExplorerCommands.InsertStep)
                {
                    // Insertion of a new row is left to the tree's own insert mode.
                    _view.RadTreeListView.BeginInsert();
                }
                else if (routedCommand == TestExplorerCommands.FindStepById)
                {
                    // The found step, or null, waits in _response for RetrieveCommandResponse.
                    FindStepById((string)parameters, GetRootListViewModel());
                    scrollIntoView = false;
                }
                else if (routedCommand == TestExplorerCommands.LoadCustomEditor)
                {
                    scrollIntoView = false;
                    LoadCustomEditor((StepViewModel)parameters);
                }
                else if (routedCommand == TestExplorerCommands.LoadPage)
                {
                    LoadPage(((FlatListViewModel)parameters).First());
                }
                else if (routedCommand == TestExplorerCommands.MoveStepsDown)
                {
                    MoveStepsDown();
                    useSelectedItem = true;
                }
                else if (routedCommand == TestExplorerCommands.MoveStepsUp)
                {
                    MoveStepsUp();
                    useSelectedItem = true;
                }
                else if (routedCommand == TestExplorerCommands.PositionCodedStep)
                {
                    PositionCodedStep((StepViewModel)parameters);
                    scrollIntoView = false;
                }
                else if (routedCommand == TestExplorerCommands.Paste)
                {
                    // Pasting goes after the selected row with the highest Order. With nothing
                    // selected, pasteStep is null and PasteInternal appends after the last row.
                    StepViewModel pasteStep = _view.RadTreeListView.SelectedItems.Cast<StepViewModel>().OrderBy(x => x.Order).LastOrDefault();
                    Paste(pasteStep);
                }
                else if (routedCommand == TestExplorerCommands.PreviewCode)
                {
                    PreviewCode();
                }
                else if (routedCommand == TestExplorerCommands.PromptAndAddComment)
                {
                    PromptAndAddComment();
                    scrollIntoView = false;
                }
                else if (routedCommand == TestExplorerCommands.PromptAndAddManualStep)
                {
                    PromptAndAddManualStep();
                    scrollIntoView = false;
                }
                else if (routedCommand == TestExplorerCommands.RecaptureStoryboard)
                {
                    ExecuteScenario((ExecutionType)parameters, false, IntPtr.Zero, null);
                }
                else if (routedCommand == TestExplorerCommands.RecordDialogHandler)
                {
                    RecordDialogHandler((DialogType)parameters);
                }
                else if (routedCommand == TestExplorerCommands.RecordNextDescriptorAfter)
                {
                    // Each recording command clears the flag first, so only
                    // RecordNextDescriptorBefore on the first row can make the next added step go
                    // to position 0.
                    shouldAddBeforeFirst = false;
                    RecordNextDescriptorAfter(parameters);
                }
                else if (routedCommand == TestExplorerCommands.RecordNextDescriptorLast)
                {
                    shouldAddBeforeFirst = false;
                    // Recording continues after the last row. In an empty tree the current item
                    // stays null and the next step goes at the end.
                    _view.RadTreeListView.CurrentItem = null;
                    if (_view.RadTreeListView.Items.Count > 0)
                    {
                        _view.RadTreeListView.CurrentItem = _view.RadTreeListView.Items[_view.RadTreeListView.Items.Count - 1];
                    }
                }
                else if (routedCommand == TestExplorerCommands.RecordNextDescriptorBefore)
                {
                    shouldAddBeforeFirst = false;
                    RecordNextDescriptorBefore(parameters);
                }
                else if (routedCommand == TestExplorerCommands.Redo)
                {
                    Redo();
                    useSelectedItem = true;
                }
                else if (routedCommand == TestExplorerCommands.RemoveSteps)
                {
                    object target = parameters;
                    // An array with more than one element carries the removal target in its first
                    // element.
                    if (parameters is object[] && ((object[])parameters).Length > 1)
                    {
                        object[] args = (object[])parameters;
                        target = args[0];
                    }

                    FlatListViewModel flatListViewModel;
                    if (target is StepViewModel)
                    {
                        flatListViewModel = new FlatListViewModel(target as StepViewModel);
                    }
                    else
                    {
                        flatListViewModel = target as FlatListViewModel;
                    }

                    // The neighbour to select is found before removal, while the rows still exist.
                    // After removal the selection moves to that neighbour only when the selected
                    // row was among the removed ones.
                    bool selectionRemoved = flatListViewModel.Contains(_view.RadTreeListView.SelectedItem as StepViewModel);
                    StepViewModel itemToBeSelected = GetItemToBeSelected();
                    RemoveSteps(flatListViewModel, true, true, true);
                    if (selectionRemoved)
                    {
                        _view.RadTreeListView.SelectedItems.Clear();
                        _view.RadTreeListView.SelectedItems.Add(itemToBeSelected);
                        useSelectedItem = true;
                    }
                    else
                    {
                        scrollIntoView = false;
                    }
                }
                else if (routedCommand == TestExplorerCommands.RunFromHere)
                {
                    // Each partial run starts only when the project agrees to prepare the bound
                    // test for execution.
                    if (Orchestrator.Current.UIProject.PrepareToExecuteTest(_currentTest, true))
                    {
                        RunFromHere(((FlatListViewModel)parameters).First());
                    }
                }
                else if (routedCommand == TestExplorerCommands.EditCustomDescription)
                {
                    scrollIntoView = false;
                    EditCustomDescription();
                }
                else if (routedCommand == TestExplorerCommands.RemoveCustomDescription)
                {
                    scrollIntoView = false;
                    RemoveCustomDescription();
                }
                else if (routedCommand == TestExplorerCommands.RunSelected)
                {
                    if (Orchestrator.Current.UIProject.PrepareToExecuteTest(_currentTest, true))
                    {
                        RunSelected((FlatListViewModel)parameters);
                    }
                }
                else if (routedCommand == TestExplorerCommands.RunToHere)
                {
                    if (Orchestrator.Current.UIProject.PrepareToExecuteTest(_currentTest, true))
                    {
                        RunToHere(((FlatListViewModel)parameters).First());
                    }
                }
                else if (routedCommand == TestExplorerCommands.SetAsExtraction)
                {
                    // After the role change the first step's custom editor is rebuilt, so the
                    // editor matches the step's new role.
                    ChangeVerificationRole((FlatListViewModel)parameters, VerificationDescriptorRole.Extraction);
                    LoadCustomEditor(((FlatListViewModel)parameters).First());
                }
                else if (routedCommand == TestExplorerCommands.SetAsVerification)
                {
                    ChangeVerificationRole((FlatListViewModel)parameters, VerificationDescriptorRole.Verification);
                    LoadCustomEditor(((FlatListViewModel)parameters).First());
                }
                else if (routedCommand == TestExplorerCommands.SetAsWait)
                {
                    ChangeVerificationRole((FlatListViewModel)parameters, VerificationDescriptorRole.Wait);
                    LoadCustomEditor(((FlatListViewModel)parameters).First());
                }
                else if (routedCommand == TestExplorerCommands.SetLogicalContext)
                {
                    // This is the only command that keeps the logical context; every other command
                    // clears it at the end.
                    SetLogicalContext(parameters as StepViewModel);
                    resetLogicalContext = false;
                }
                else if (routedCommand == TestExplorerCommands.ShowDebuggerOptions)
                {
                    PromptDebuggerOptions();
                    scrollIntoView = false;
                }
                else if (routedCommand == TestExplorerCommands.StopExecution)
                {
                    StopExecution();
                }
                else if (routedCommand == TestExplorerCommands.SyncSteps)
                {
                    scrollIntoView = false;
                    object[] args = parameters as object[];
                    // The parameter holds a table keyed by the ids of coded steps that still have
                    // code, and the new automation steps to insert.
                    SyncSteps((Hashtable)args[0], (List<AutomationStep>)args[1]);
                }
                else if (routedCommand == TestExplorerCommands.ToggleHighlighting)
                {
                    ToggleHighlighting();
                }
                else if (routedCommand == TestExplorerCommands.UnBind)
                {
                    UnBind();
                }
                else if (routedCommand == TestExplorerCommands.Undo)
                {
                    // Undo is skipped entirely while InProgress is set, including the current-item
                    // fix-up and scrolling.
                    if (InProgress)
                    {
                        return;
                    }

                    Undo();
                    useSelectedItem = true;
                }
                else if (routedCommand == TestExplorerCommands.ViewResults)
                {
                    ViewResults();
                    scrollIntoView = false;
                }
                else if (routedCommand == TestExplorerCommands.ViewStepCode)
                {
                    ViewStepCode(((FlatListViewModel)parameters).First());
                    useSelectedItem = true;
                }
                else if (routedCommand == TestExplorerCommands.ViewApiReference)
                {
                    StartProcess(ApiReferenceUrl);
                }
                else if (routedCommand == TestExplorerCommands.ViewCodeIntroduction)
                {
                    StartProcess(CodeIntroductionUrl);
                }
                else if (routedCommand == TestExplorerCommands.AddEmptyDescriptorStep)
                {
                    object[] args = (object[])parameters;
                    StepViewModel toStep;
                    // The parameter holds a descriptor list, a drop position and an optional
                    // target step. A null target falls back to the tree's current item.
                    if (args[2] == null)
                    {
                        toStep = _view.RadTreeListView.CurrentItem as StepViewModel;
                    }
                    else
                    {
                        toStep = args[2] as StepViewModel;
                    }

                    AddEmptyStepList(args[0] as List<AutomationDescriptor>, (TreeListViewDropPosition)args[1], toStep);
                }
                else if (routedCommand == TestExplorerCommands.CreateTestAsStep)
                {
                    this.CreateTestAsStep();
                    scrollIntoView = false;
                }

                if (ShouldSkipSetCurrent)
                {
                    return;
                }

                // After any command, a cleared current item is reset to the last root row. Then
                // either the current or the selected item is scrolled into view.
                SetCurrentItem();

                object itemToShow = _view.RadTreeListView.CurrentItem;
                if (useSelectedItem)
                {
                    itemToShow = _view.RadTreeListView.SelectedItem;
                }

                if (itemToShow != null && scrollIntoView)
                {
                    _view.RadTreeListView.ScrollIntoView(itemToShow);
                }

                if (resetLogicalContext)
                {
                    SetLogicalContext(null);
                }
            }
            catch (Exception ex)
            {
                // In the standalone SKU the message adds a note that the error will be reported,
                // and the exception is also sent through the licensing manager's
                // unhandled-exception call.
                string message = string.Format("Unexpected error occurred{0}: ", Orchestrator.Current.SKU == DesignSKU.Standalone ? " and will be reported to Examplesoft" : string.Empty);
                MessageBoxes.ShowErrorDialog(message + ex.Message);
                ArtOfTest.Common.TraceInfo.TestStudio.ReportException(ex);
                if (Orchestrator.Current.SKU == DesignSKU.Standalone)
                {
                    Telerik.Licensing.LicenseManager.SendUnhandledException(ex);
                }
            }
        }

        /// <summary>
        /// Moves the selected steps into a new test and leaves in their place one step that
        /// executes that test. The user names the test, the originals are replaced here, and clones
        /// are added to the new test in their original order.
        /// </summary>
        private void CreateTestAsStep()
        {
            Test current = CurrentTest;

            // The new test is created in the same folder as the current one.
            string directory = System.IO.Path.GetDirectoryName(CurrentTest.GetFullPath());

            List<StepViewModel> stepsRaw = new List<StepViewModel>();
            // Logical steps are always taken whole: a selected primary branch brings all its
            // dependent branches, and a selected dependent branch brings its primary branch.
            foreach (StepViewModel item in _view.RadTreeListView.SelectedItems)
            {
                //We want to add all the selected steps, in the case of a primary branch or a dependent branch
                //get all the steps for that branch as well.
                if (!stepsRaw.Contains(item))
                {
                    stepsRaw.Add(item);
                    if (item.AutomationStep.AutoStep is LogicalDescriptor)
                    {
                        //load all branches of that statement
                        if (item.StepViewModelType == StepViewModelType.PrimaryBranch)
                        {
                            foreach (StepViewModel sibling in item.DependentBranches.Values)
                            {
                                stepsRaw.Add(sibling);
                            }
                        }
                        else
                        {
                            stepsRaw.Add(item.PrimaryBranch);
                        }
                    }
                }

            }
            FlatListViewModel selectedSteps = new FlatListViewModel(stepsRaw);
            // Sorting by Order restores test order regardless of the order of selection.
            // orderedSteps[0], the earliest step, is where the call step is inserted.
            List<StepViewModel> orderedSteps = new List<StepViewModel>(selectedSteps.OrderBy(r => r.Order));

            CreateTestAsStep form = new CreateTestAsStep(CurrentTest, orderedSteps);

            // Cancelling the naming dialog leaves the current test unchanged.
            if (ModalWindow.Show((WpfControls.UserControl)form, null, null) == DialogResult.Cancel)
                return;

            string name = form.TestName;
            Test test = Orchestrator.Current.UIProject.CreateTest(System.IO.Path.Combine(directory, name), CurrentTest);
            if (test == null) return;

            // The call step refers to the new test by its unique id, so an empty id is replaced
            // with a new Guid.
            if (test.UniqueId == Guid.Empty)//empty guid
            {
                test.UniqueId = Guid.NewGuid();
            }

            ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.ExecuteTestActionDescriptor execTestStep =
                new ExecuteTestActionDescriptor(test.Path, test.Name, test.UniqueId);

            AutomationStep newExecutionStep = new AutomationStep(execTestStep, execTestStep.FriendlyDescription, test);

            // The call step goes before the first moved step and the originals are removed with
            // their code behind; neither change is placed on the undo stack.
            StepViewModel newStep = AddStep(newExecutionStep, TreeListViewDropPosition.Before, orderedSteps[0], true, false);

            //remove old stuff
            RemoveSteps(selectedSteps, false, true, true);

            //set the new test context
            Orchestrator.Current.UIProject.UIInteraction.SetTestContext(test);
            // After the context switch the new test has its own controller. All additions below go
            // through that controller so they land in the new test's tree.
            TestExplorerController t = test.TestView.Controller as TestExplorerController;

            StepViewModel lastStep = null;
            for (int i = 0; i < orderedSteps.Count; i++)
            {
                StepViewModel step = orderedSteps[i];
                // Dependent branch rows are skipped. Each standard or primary step is cloned and
                // added after the previous one, so the new test keeps the original order.
                if (step.StepViewModelType != StepViewModelType.DependentBranch)
                {
                    AutomationStep aStep = (step.AutomationStep as AutomationStep).Clone();
                    lastStep = t.AddStep(aStep, TreeListViewDropPosition.After, lastStep, false, false);
                    // A coded step also needs its function in the new test. AutoFormat is enabled
                    // only for empty code in the standalone SKU, the description is cut down by
                    // the description pattern, and the step made by AddCodedFunction is read back
                    // as the next insertion point.
                    if ((step.AutomationStep as AutomationStep).StepState == AutomationStepState.Coded)
                    {
                        string code = ((aStep.AutoStep as CodedStepDescriptor).Code);
                        if (Orchestrator.Current.SKU == DesignSKU.Standalone)
                        {
                            Orchestrator.Current.UIProject.CodeService.AutoFormat = code.Length == 0;
                        }

                        Match match = functionDescription.Match(aStep.Description);
                        if (match.Success && match.Groups.Count > 1)
                        {
                            aStep.Description = match.Groups[1].Value;
                        }

                        Orchestrator.Current.UIProject.AddCodedFunction(test, aStep, code + '\n', true);
                        lastStep = t.RetrieveCommandResponse() as StepViewModel;
                        if (Orchestrator.Current.SKU == DesignSKU.Standalone)
                        {
                            Orchestrator.Current.UIProject.CodeService.AutoFormat = true;
                        }
                    }
                }
            }

            // The original test context is restored, and its controller selects and shows the new
            // call step.
            Orchestrator.Current.UIProject.UIInteraction.SetTestContext(current);
            t = current.TestView.Controller as TestExplorerController;
            t._view.RadTreeListView.SelectedItem = newStep;
            t._view.RadTreeListView.ScrollIntoView(newStep);

        }

        private void RemoveCustomDescription()
        {
            foreach (StepViewModel svm in _view.RadTreeListView.SelectedItems)
            {
                if (svm != null)
                {
                    svm.SetCustomDescription(null, false);
                }
            }
        }

        private void EditCustomDescription()
        {
            // Editing starts only if the selected item has a realized row; otherwise nothing
            // happens.
            GridViewRow row = _view.RadTreeListView.ItemContainerGenerator.ContainerFromItem(_view.RadTreeListView.SelectedItem) as GridViewRow;

            if (row != null)
            {
                StepViewModel svm = _view.RadTreeListView.SelectedItem as StepViewModel;
                // Without a custom description, the template starts from the step's current
                // generated description.
                if (svm != null && svm.CustomDescription == null)
                {
                    svm.TemplateDescription = svm.Description;
                }

                // Focus goes to the row's last cell before row editing begins, so the edit opens
                // in that cell.
                row.Cells.Last().Focus();
                row.BeginEdit();
            }
        }

        /// <summary>
        /// Returns the temp if the selected items are primary and last, or the one after the last selected.
        /// Otherwise, returns null.
        /// </summary>
        private StepViewModel GetItemToBeSelected()
        {
            // With a single row, or with nothing selected, no neighbour is chosen.
            if (_view.RadTreeListView.Items.Count == 1 || _view.RadTreeListView.SelectedItems.Count == 0)
            {
                return null;
            }

            IEnumerable<StepViewModel> orderedSelection = _view.RadTreeListView.SelectedItems.OrderBy(s => (s as StepViewModel).CurrentOrder).Select(s => s as StepViewModel);
            StepViewModel last = orderedSelection.Last();
            int indexLast = _view.RadTreeListView.Items.IndexOf(last);
            // The row right after the last selected row is preferred. For example, with rows 0 to
            // 5 and rows 2 and 3 selected, row 4 is returned.
            if (_view.RadTreeListView.Items.Count - 1 > indexLast)
            {
                return _view.RadTreeListView.Items[indexLast + 1] as StepViewModel;
            }

            // When the selection reaches the last row, the search walks back to the nearest
            // unselected row. With rows 0 to 5 and rows 4 and 5 selected, row 3 is returned; if
            // every row is selected, the result is null.
            for (int a = _view.RadTreeListView.Items.IndexOf(last); a >= 0; a--)
            {
                if (!_view.RadTreeListView.SelectedItems.Contains(_view.RadTreeListView.Items[a]))
                {
                    return _view.RadTreeListView.Items[a] as StepViewModel;
                }
            }

            return null;
        }

        /// <summary>
        /// Used to retrieve response from a queried command.
        /// </summary>
        public object RetrieveCommandResponse()
        {
            return _response;
        }

        /// <summary>
        /// Clears the cut items.
        /// </summary>
        public void ClearCutItems()
        {
            // Clears only when there are cut steps and the clipboard still holds this format.
            // ClipboardWrapper.Clear then empties the clipboard.
            if (_cutSteps.Count > 0 && ClipboardWrapper.ContainsData(ClipboardDataType))
            {
                _cutSteps.Clear();
                ClipboardWrapper.Clear();
            }
        }

        public object GetCurrentItem()
        {
            return _view.RadTreeListView.CurrentItem as StepViewModel;
        }

        public void RemoveStep(object step)
        {
            // Goes through the same check and command path as the UI. An invalid target is ignored
            // silently, and a valid removal lands on the undo stack.
            if (CanExecute(TestExplorerCommands.RemoveSteps, step))
            {
                ExecuteCommand(TestExplorerCommands.RemoveSteps, step);
            }
        }

        public IList<object> GetStepList(object step)
        {
            // Returns the list view model that holds the step, typed as IList<object>. The as-cast
            // gives null when the container does not implement that interface.
            return (step as StepViewModel).Container as IList<object>;
        }

        /// <summary>
        /// Provides a change to the verification role of the specified step, updates the StepViewModel annd Logical descriptor if necessary
        /// and supports undo/redo.
        /// </summary>
        private void ChangeVerificationRole(FlatListViewModel flatListViewModel, VerificationDescriptorRole stepRole)
        {
            Predicate<StepViewModel> predicate;

            // Only steps that may take the new role are kept. An unlisted role keeps none, which
            // yields an undo item with an empty list.
            switch (stepRole)
            {
                case VerificationDescriptorRole.Extraction:
                    predicate = s => s.CanSetAsExtraction;
                    break;
                case VerificationDescriptorRole.Verification:
                    predicate = s => s.CanSetAsVerification;
                    break;
                case VerificationDescriptorRole.Wait:
                    predicate = s => s.CanSetAsWait;
                    break;
                default:
                    predicate = s => false;
                    break;
            }

            List<RoleData> stepDataList = ParseFlatListViewModel(flatListViewModel, false, false, false, predicate).Select
                                            (step =>
                                              {
                                                  VerificationDescriptorRole oldRole;
                                                  // The old role comes from the descriptor's current
                                                  // step type. Anything that is neither extraction nor
                                                  // verification counts as wait.
                                                  switch (step.AutomationStep.AutoStep.StepType)
                                                  {
                                                      case AutomationDescriptorType.Extraction:
                                                          oldRole = VerificationDescriptorRole.Extraction;
                                                          break;
                                                      case AutomationDescriptorType.Verification:
                                                          oldRole = VerificationDescriptorRole.Verification;
                                                          break;
                                                      default:
                                                          oldRole = VerificationDescriptorRole.Wait;
                                                          break;
                                                  }

                                                  return new RoleData(step, stepRole, oldRole);
                                              }
                        ).ToList();

            // The same method serves as do and undo. Each call applies NewRole and then swaps
            // NewRole and OldRole in the stored data, so the next call reverses it. For example,
            // verification to wait first sets wait; undo then sets verification and swaps back.
            Action<DoUndoItem> doAction = ChangeVerificationRoleInternal;
            Action<DoUndoItem> undoAction = ChangeVerificationRoleInternal;

            UndoRedoHelper.CreateDoUndoItem<List<RoleData>>
                (stepDataList,
                doAction,
                undoAction,
                true,
                true,
                _view
                );
        }

        private void ChangeVerificationRoleInternal(DoUndoItem doUndo)
        {
            List<RoleData> roleDataList = doUndo.Data as List<RoleData>;

            for (int i = 0; i < roleDataList.Count; i++)
            {
                RoleData roleData = roleDataList[i];

                // Each step is found again from its stored view indices every time, so the data
                // works after undo and redo have rebuilt view models.
                StepViewModel viewModel = GetStepViewModelFromStepData(roleData.ViewIndices);
                VerificationDescriptor vd = viewModel.AutomationStep.AutoStep as VerificationDescriptor;

                vd.SetRole(roleData.NewRole);
                // Clearing TypeGlyph and re-reading the descriptor's FriendlyDescription update
                // the row for the new role.
                viewModel.TypeGlyph = null;
                viewModel.Description = viewModel.AutomationStep.AutoStep.FriendlyDescription;

                // A step that becomes an extraction gets a unique data-bind variable name if it
                // has none. Reverting the role does not remove the name.
                if (roleData.NewRole == VerificationDescriptorRole.Extraction && string.IsNullOrEmpty(vd.DataBindVariableName))
                {
                    vd.DataBindVariableName = GenerateDataBindVariableName(vd);
                }

                ArtOfTest.Common.Utils.Swap<VerificationDescriptorRole>(ref roleData.NewRole, ref roleData.OldRole);
                // The changed copy is written back, so the swap persists in the list even if
                // RoleData is a value type.
                roleDataList[i] = roleData;
            }
        }

        private void ConvertStepsToCode(FlatListViewModel flatListViewModel)
        {
            // Only uncoded, convertible steps are captured, with removeCodeBehind and
            // retrieveCodeBehind set. Undo removes each converted step, deleting its code when the
            // flag holds, and re-adds it from the stored data.
            List<StepData> dataList = ParseFlatListViewModel(flatListViewModel, false, true, true, s => s.AutomationStep.StepState == AutomationStepState.NoCode && s.AutomationStep.AutoStep.SupportsConvertToCode).ToList();

            Action<DoUndoItem> doAction = ConvertStepsToCodeInternal;
            Action<DoUndoItem> undoAction =
                delegate(DoUndoItem doUndo)
                {
                    foreach (StepData stepData in doUndo.Data as List<StepData>)
                    {
                        RemoveStepInternal(stepData);
                        AddStepInternal(stepData);
                    }
                };

            UndoRedoHelper.CreateDoUndoItem<List<StepData>>
                (dataList,
                doAction,
                undoAction,
                true,
                true,
                _view
                );
        }

        /// <summary>
        /// Converts a set of no code steps to steps that have test coded behind them
        /// </summary>
        /// <param name="doUndo"></param>
        private void ConvertStepsToCodeInternal(DoUndoItem doUndo)
        {
            // The flag is visible to SyncSteps for as long as the code events below run.
            this._inConvertToCodeOperation = true;
            List<StepData> dataList = doUndo.Data as List<StepData>;

            // An empty list counts as failure, so its undo item is dropped at the end.
            bool shouldAdd = dataList.Count > 0;

            StepViewModel stepToSelect;

            // The list is reversed in place so steps are converted from last to first. A change at
            // a later position then leaves the stored indices of earlier steps valid.
            dataList.Reverse();
            ListViewModel listViewModel;
            foreach (StepData step in dataList)
            {
                listViewModel = GetListViewModelFromStepData(step);

                // The view model is looked up from the stored indices and selected. Selection
                // events are muted only while the generate-code event runs.
                StepViewModel stepViewModel = listViewModel[step.ViewIndices.Last()];
                _view.RadTreeListView.SelectedItem = GetStepViewModelFromStepData(step);
                this.shouldIgnoreSelectionChange = true;
                OnAutomationStepCodeEvent(AutomationStepCodeEventType.GenerateStepCode, stepViewModel);
                this.shouldIgnoreSelectionChange = false;
                stepToSelect = GetStepViewModelFromStepData(step);
                // Unless the step is now coded, conversion stops at this step. Steps further along
                // the list are left untouched, and the undo item is removed below.
                if (stepToSelect.AutomationStep.StepState != AutomationStepState.Coded)
                {
                    shouldAdd = false;
                    break;
                }
                // The converted step takes back the custom description captured before conversion.
                stepToSelect.CustomDescription = step.CustomDescription;
                _view.RadTreeListView.SelectedItem = stepToSelect;
            }

            // Removing the last undo entry discards the item created for this conversion when the
            // conversion failed.
            if (!shouldAdd)
            {
                //the deafult behavior if the operation stills fails will require the code editor to remain open
                //this can be changed by moving the code to a completly seperate thread but at this point it is easier
                //to remove the undo operation that was already added early
                UndoRedoHelper.RemoveLastUndo(_view);
            }

            this._inConvertToCodeOperation = false;
        }

        //All steps still need to be deleted and readded because of the replace
        private void PositionCodedStep(StepViewModel oldStep)
        {
            // The freshly generated coded step is the selected row. It inherits the break,
            // continue-on-failure and enabled flags and the element descriptors of the step it
            // replaces.
            StepViewModel newStep = _view.RadTreeListView.SelectedItem as StepViewModel;

            if (oldStep != null)
            {
                newStep.BreakOnExecution = oldStep.BreakOnExecution;
                newStep.ContinueOnFailure = oldStep.ContinueOnFailure;
                newStep.Enabled = oldStep.Enabled;

                (newStep.AutomationStep as AutomationStep).CopyElementDescriptors(oldStep.AutomationStep as AutomationStep);

                // The replaced step is removed without undo and without deleting code behind.
                RemoveSteps(new FlatListViewModel(oldStep), false, false, false);
            }

            // The new step is handed back to the caller through _response.
            _response = newStep;
        }

        /// <summary>
        /// Reconciles the tree with the code file. Coded steps whose ids are missing from ht are
        /// removed, and stepsToAdd are inserted in order at the rows the removed steps held, taking
        /// over their custom descriptions.
        /// </summary>
        private void SyncSteps(Hashtable ht, List<AutomationStep> stepsToAdd)
        {
            List<StepViewModel> stepsToRemove = new List<StepViewModel>();

            //all locations where no code step exists
            //remove the step
            //add new step in the same position with custom description of original step
            List<int> viewIndices = new List<int>();
            List<string> stepDescriptions = new List<string>();

            foreach (StepViewModel step in GetRootListViewModel().DepthFirstRecursion())
            {
                // Row positions come from the flat tree items and are recorded before any removal
                // takes place.
                if (!step.IsEmptyStep && step.AutomationStep.StepState == AutomationStepState.Coded && !ht.ContainsKey((step.AutomationStep as AutomationStep).Id))
                {
                    stepsToRemove.Add(step);
                    viewIndices.Add(_view.RadTreeListView.Items.IndexOf(step));
                    stepDescriptions.Add(step.CustomDescription);
                }
            }

            foreach (StepViewModel vm in stepsToRemove)
            {
                RemoveSteps(new FlatListViewModel(vm), false, false, false);
            }

            for (int i = 0; i < stepsToAdd.Count; i++)
            {
                // The i-th new step goes before whatever now sits at the row index of the i-th
                // removed step. New steps beyond the removed count go after the selected row and
                // take a description only if one exists for that index.
                if (i < viewIndices.Count && _view.RadTreeListView.Items.Count > viewIndices[i])
                {
                    // A step removed from the very top is put back before the first row.
                    if (viewIndices[i] == 0 && _view.RadTreeListView.Items.Count > 0)
                    {
                        // New steps take the record position unless a convert-to-code operation is
                        // running, and a script-step add counts as not converting. None of these
                        // additions is undoable.
                        AddStep(stepsToAdd[i], TreeListViewDropPosition.Before, (_view.RadTreeListView.Items[0] as StepViewModel), _inAddScriptStepOperation || !_inConvertToCodeOperation, false).CustomDescription = stepDescriptions[i];
                    }
                    else if (viewIndices[i] < _view.RadTreeListView.Items.Count)
                    {
                        AddStep(stepsToAdd[i], TreeListViewDropPosition.Before, (_view.RadTreeListView.Items[viewIndices[i]] as StepViewModel), _inAddScriptStepOperation || !_inConvertToCodeOperation, false).CustomDescription = stepDescriptions[i];
                    }
                    else
                    {
                        AddStep(stepsToAdd[i], TreeListViewDropPosition.After, null, _inAddScriptStepOperation || !_inConvertToCodeOperation, false).CustomDescription = stepDescriptions[i];
                    }
                }
                else
                {
                    StepViewModel stepAdded = AddStep(stepsToAdd[i], TreeListViewDropPosition.After, (_view.RadTreeListView.SelectedItem as StepViewModel), _inAddScriptStepOperation || !_inConvertToCodeOperation, false);
                    if (i < stepDescriptions.Count)
                    {
                        stepAdded.CustomDescription = stepDescriptions[i];
                    }
                }
            }

            //do not want to clear undo/redo list if only a step is dragged over (ex: decompile)
            if ((!_inConvertToCodeOperation && stepsToAdd.Count > 0) || stepsToRemove.Count > 0)
            {
                // Undo history is cleared after any removal, or after additions outside a
                // convert-to-code operation, because these unrecorded changes shift the positions
                // that stored StepData rely on.
                UndoRedoHelper.ClearUndoList(_view);
                UndoRedoHelper.ClearRedoList(_view);
            }
        }

        private void FindStepById(string id, ListViewModel listViewModel)
        {
            // A miss leaves _response null, and the first match in depth-first order wins.
            _response = default(StepViewModel);

            if (listViewModel != null)
            {
                foreach (StepViewModel step in listViewModel.DepthFirstRecursion())
                {
                    if (step != null && !step.IsEmptyStep && step.AutomationStep != null && step.AutomationStep.Id.Equals(id))
                    {
                        _response = step;
                        return;
                    }
                }
            }
        }

        private void ViewStepCode(StepViewModel step)
        {
            // Only coded steps jump to their code. For other steps the command does nothing.
            if (step.AutomationStep.StepState == AutomationStepState.Coded)
            {
                OnAutomationStepCodeEvent(AutomationStepCodeEventType.GotoCodedStep, step);
            }
        }

        private void ClearAll()
        {
            // Confirmation is asked only when the test has steps. The removal is undoable and
            // deletes code behind, keeping it for restoring.
            if (_currentTest.Steps.Count > 0 && MessageBoxes.ShowWarningDialog("Are you sure you want all steps cleared?", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                //When you clear all itmes the root listviewmodel is no longer valid and doesn't contain the 'empty step'. I need to create a flat list of all
                //of the step view models that are in the tree list view.
                ObservableCollection<object> flatListCollection = new ObservableCollection<object>();
                foreach (object model in _view.RadTreeListView.Items)
                {
                    flatListCollection.Add(model);
                }

                // The flat list holds every tree row, including the empty step, which RemoveSteps
                // then drops.
                FlatListViewModel flatListViewModel = new FlatListViewModel(flatListCollection);
                RemoveSteps(flatListViewModel, true, true, true);
            }
        }

        private void Copy(FlatListViewModel flatListViewModel, bool cut)
        {
            if (flatListViewModel.Count > 0)
            {
                // Dependent branches are left out because their primary branch carries them. The
                // remaining steps are sorted by the automation step's Order, so a paste keeps test
                // order.
                List<StepData> dataList = new List<StepData>(ParseFlatListViewModel(flatListViewModel, false, false, false, s => s.StepViewModelType != StepViewModelType.DependentBranch));

                dataList = new List<StepData>(dataList.OrderBy(r => r.AutomationStep.Order));

                for (int i = 0; i < dataList.Count; i++)
                {
                    // Coded steps are rebuilt with both code-behind flags set, and the rest of
                    // their data is kept.
                    if (dataList[i].AutomationStep.AutoStep is CodedStepDescriptor)
                    {
                        dataList[i] = new StepData(dataList[i].AutomationStep, dataList[i].DataIndex, dataList[i].ViewIndices, dataList[i].SetAsCurrentRecorder, dataList[i].Image, true, true, dataList[i].CustomDescription);
                    }
                }

                // Earlier cut marks are cleared first, so only the latest cut appears dimmed.
                _cutSteps.Clear();
                foreach (StepViewModel item in GetRootListViewModel().DepthFirstRecursion())
                {
                    item.HasBeenCut = false;
                    SetStepOpacity(item, 1.0);
                }

                // A cut only marks steps: they are dimmed to half opacity and listed in _cutSteps,
                // and they stay in the tree until Paste.
                if (cut)
                {
                    //necessary for executing the cut command.
                    foreach (StepData step in dataList)
                    {
                        StepViewModel viewModel = GetStepViewModelFromStepData(step);

                        viewModel.HasBeenCut = true;
                        SetStepOpacity(viewModel, 0.5);
                        _cutSteps.Add(viewModel);
                    }
                }

                // The StepData list goes onto the clipboard under this controller's format, and
                // Paste reads it back.
                ClipboardWrapper.SetData(ClipboardDataType, dataList);
            }
        }

        private void Paste(StepViewModel pasteStep)
        {
            // Without this format on the clipboard nothing is pasted, but _cutSteps is still
            // cleared.
            bool canPaste = ClipboardWrapper.ContainsData(ClipboardDataType);

            if (canPaste)
            {
                ListViewModel rootListViewModel = GetRootListViewModel();
                List<StepData> copiedSteps = new List<StepData>();
                // Every row still marked as cut is captured, with code behind removed and
                // retrieved and its automation step stored, then un-dimmed. Insert(0) reverses the
                // depth-first order.
                foreach (StepViewModel item in rootListViewModel.DepthFirstRecursion())
                {
                    if (item.HasBeenCut)
                    {
                        StepData cutStep = GetStepDataFromStepViewModel(item, false, true, true, true);
                        copiedSteps.Insert(0, cutStep);
                        SetStepOpacity(item, 1.0);
                        item.HasBeenCut = false;
                    }
                }

                // The automation steps already captured prevent the loop below from adding the
                // same step twice.
                List<AutomationStep> duplicates = new List<AutomationStep>(copiedSteps.Select(sd => sd.AutomationStep));

                //this handles the clipboard case. as it will be empty from a copy.
                foreach (StepViewModel item in _cutSteps)
                {
                    //this cut step is contained in a separate test or is still shown in the list.
                    if (item.AutomationStep.OwnerTest != CurrentTest || _view.RadTreeListView.Items.Contains(item))
                    {
                        StepData cutStep = GetStepDataFromStepViewModel(item, false, true, true, true);
                        if (!duplicates.Contains(cutStep.AutomationStep)) //and not already in a list
                        {
                            copiedSteps.Insert(0, cutStep);
                        }
                    }
                }

                StepData pasteData = new StepData();
                if (pasteStep != null) //this is an insert at the end of a list, have an implied StepData
                {
                    // A default StepData has no automation step, and PasteInternal reads that as
                    // "no target". A real target is captured with its automation step stored.
                    pasteData = GetStepDataFromStepViewModel(pasteStep, false, false, false, true);
                }

                //calls the paste internal on each of the stepviewmodel.
                List<StepData> stepsToRemove = ClipboardWrapper.GetData(ClipboardDataType) as List<StepData>;
                // The clipboard list, the captured cut steps and the target travel together in
                // PasteData. Undo removes every added step and then re-adds the removed ones in
                // reverse of their stored order.
                UndoRedoHelper.CreateDoUndoItem<PasteData<StepData>>(new PasteData<StepData>(stepsToRemove, copiedSteps, null, pasteData),
                    PasteInternal,
                    delegate(DoUndoItem doUndo)
                    {
                        PasteData<StepData> data = doUndo.Data as PasteData<StepData>;

                        data.StepsAdded.ForEach(delegate(StepData s) { RemoveStepInternal(s); });
                        List<StepData> reverseRemove = new List<StepData>(data.StepsToRemove);
                        reverseRemove.Reverse();
                        reverseRemove.ForEach(delegate(StepData s) { AddStepInternal(s); });
                    },
                    true,
                    true,
                    _view
                    );
            }

            _cutSteps.Clear();
        }

        private void PasteInternal(DoUndoItem doUndo)
        {
            PasteData<StepData> data = doUndo.Data as PasteData<StepData>;

            StepViewModel pasteStepViewModel = null;
            // The target is resolved from its stored indices before anything is removed.
            if (data.PasteLocation.AutomationStep != null)
            {
                pasteStepViewModel = GetStepViewModelFromStepData(data.PasteLocation);
            }


            // Removal runs before any addition. When the removed steps belong to a test other than
            // the active one, the list is emptied afterwards, so an undo will not re-add them
            // here.
            data.StepsToRemove.ForEach(delegate(StepData s) { RemoveStepInternal(s); });
            if (data.StepsToRemove.Count > 0 && data.StepsToRemove[0].AutomationStep.OwnerTest != Orchestrator.Current.ActiveTest)
            {
                data.StepsToRemove.Clear(); //Not cutting, just copying. Not necessary to delete the owner test
            }

            data.StepsAdded = new List<StepData>();
            //pasting into an empty test case
            if (data.PasteLocation.AutomationStep == null && _view.RadTreeListView.Items.Count > 0)
            {
                // With no target and at least one row, pasting goes after the last row.
                pasteStepViewModel = _view.RadTreeListView.Items[_view.RadTreeListView.Items.Count - 1] as StepViewModel;
            }

            List<StepViewModel> stepsAdded = new List<StepViewModel>();

            // Selecting the target first lets later additions that depend on the selection, such
            // as those made through AddCodedFunction, land near it.
            if (pasteStepViewModel != null && _view.RadTreeListView.Items.Contains(pasteStepViewModel))
            {
                _view.RadTreeListView.SelectedItem = pasteStepViewModel;
            }

            foreach (StepData step in data.StepsToAdd)
            {
                if (pasteStepViewModel != null)
                {
                    // After a primary branch, new steps go after its last dependent branch, so the
                    // logical block stays together.
                    if (pasteStepViewModel.StepViewModelType == StepViewModelType.PrimaryBranch
                        && pasteStepViewModel.DependentBranches.Count > 0)
                    {
                        pasteStepViewModel = pasteStepViewModel.DependentBranches.Last().Value;
                    }
                }

                //in case we are copying from another test. We need to clone the automation step and set the new test as the owner.
                AutomationStep stepClone = step.AutomationStep.Clone();
                // The clone is given the original step state and made part of this test before it
                // is added.
                stepClone.StepState = step.AutomationStep.StepState;
                stepClone.OwnerTest = _currentTest;

                StepViewModel newStep = null;
                //the event args during to convert to code operation fail when the step.AutomationStep is called
                if (stepClone.StepState == AutomationStepState.Coded)
                {
                    // A coded step is added through AddCodedFunction, which creates its function
                    // and its row, and the row is read back from _response. The standalone SKU
                    // enables auto-format only for empty code and turns it back on afterwards.
                    string code = (stepClone.AutoStep as CodedStepDescriptor).Code;
                    if (Orchestrator.Current.SKU == DesignSKU.Standalone)
                    {
                        Orchestrator.Current.UIProject.CodeService.AutoFormat = code.Length == 0;
                    }
                    _inConvertToCodeOperation = true;
                    Match match = functionDescription.Match(stepClone.Description);
                    if (match.Success && match.Groups.Count > 1)
                    {
                        stepClone.Description = match.Groups[1].Value;
                    }

                    Orchestrator.Current.UIProject.AddCodedFunction(_currentTest, stepClone, code + '\n', true);
                    newStep = RetrieveCommandResponse() as StepViewModel;
                    _inConvertToCodeOperation = false;
                    if (Orchestrator.Current.SKU == DesignSKU.Standalone)
                    {
                        Orchestrator.Current.UIProject.CodeService.AutoFormat = true;
                    }

                    pasteStepViewModel = newStep;
                }
                else
                {
                    // A non-coded step gets its stored image and is added after the target. It
                    // takes the record position only when there was no target.
                    stepClone.AddImageState(step.Image);
                    pasteStepViewModel = newStep = AddStep(stepClone, TreeListViewDropPosition.After, pasteStepViewModel, pasteStepViewModel == null, false);

                    if (newStep.StepViewModelType == StepViewModelType.PrimaryBranch)
                    {
                        //fail case 33: Copying and pasting a logical step that has child steps that are coded to a new test will cause
                        //compile errors.
                        if (newStep.Items != null)
                        {
                            // The nested rows are copied into a list before code is created for
                            // the coded children, with positioning off and the found name used as
                            // id.
                            foreach (StepViewModel child in new List<StepViewModel>(newStep.Items.DepthFirstRecursion()))
                            {
                                if (child.AutomationStep.StepState == AutomationStepState.Coded)
                                {
                                    _inConvertToCodeOperation = true;
                                    this.CreateCodeForExistingCodedStep(child, false, true);
                                    _inConvertToCodeOperation = false;
                                }
                            }
                        }

                        //Create codedfunctions for each of the dependent branches too.
                        foreach (KeyValuePair<LogicalBranchData, StepViewModel> child in newStep.DependentBranches)
                        {
                            if (child.Value.Items != null)
                            {
                                foreach (StepViewModel grandchild in new List<StepViewModel>(child.Value.Items.DepthFirstRecursion()))
                                {
                                    if (grandchild.AutomationStep.StepState == AutomationStepState.Coded)
                                    {
                                        _inConvertToCodeOperation = true;
                                        this.CreateCodeForExistingCodedStep(grandchild, false, true);
                                        _inConvertToCodeOperation = false;
                                    }
                                }
                            }
                        }
                    }
                }

                // Each pasted step becomes the target of the next one, so a multi-step paste keeps
                // its order.
                if (pasteStepViewModel != null)
                {
                    pasteStepViewModel = newStep;
                }

                newStep.CustomDescription = step.CustomDescription;

                // Each added step is recorded with only the remove-code-behind flag set and no
                // automation step, enough for undo to find it and delete its code.
                data.StepsAdded.Add(GetStepDataFromStepViewModel(newStep, false, true, false, false));//does not store
                stepsAdded.Add(newStep);
                if (_cutSteps != null)
                {
                    _cutSteps.Clear();
                }
            }

            // All pasted steps become the selection, and the last selected becomes current and is
            // scrolled to.
            _view.RadTreeListView.SelectedItems.Clear();
            _view.RadTreeListView.SelectedItems.AddRange(stepsAdded);
            // Sorting by descending data index makes undo remove the highest position first. For
            // example 7, 6, 5: each removal leaves the lower indices still pointing at the right
            // steps.
            data.StepsAdded.Sort((s1, s2) => s2.DataIndex.CompareTo(s1.DataIndex)); //callbacks in descending order

            _view.RadTreeListView.CurrentItem = _view.RadTreeListView.SelectedItems[_view.RadTreeListView.SelectedItems.Count - 1];
            _view.RadTreeListView.ScrollIntoView((_view.RadTreeListView.CurrentItem));
        }

        /// <summary>
        /// Moves the steps next to referenceStep through an undo item. The item records each step's
        /// position before the move and the target position computed as for an insert.
        /// </summary>
        private void MoveSteps(FlatListViewModel flatListViewModel, TreeListViewDropPosition relativeLocation, StepViewModel referenceStep, bool addToUndoStack)
        {
            StepData stepRef = new StepData();

            // The reference step cannot move relative to itself, so it is dropped from the set.
            if (flatListViewModel.Contains(referenceStep))
            {
                flatListViewModel.Remove(referenceStep);
            }

            List<StepData> stepsToMove = ParseFlatListViewModel(flatListViewModel, false, false, false, s => s.StepViewModelType != StepViewModelType.DependentBranch).ToList();

            int dataIndex;
            List<int> viewIndices = new List<int>();
            // The target is the data index and view-index path an insert at relativeLocation would
            // use.
            GetDataAndViewIndices(out dataIndex, ref viewIndices, relativeLocation, referenceStep);

            stepRef = new StepData(dataIndex, viewIndices);

            //cancel move if any of the steps will end up on the same location
            if (stepsToMove.Any(delegate(StepData s)
            {
                if (s.ViewIndices.Count != stepRef.ViewIndices.Count)
                {
                    return false;
                }

                bool result = true;

                // The empty-bodied loop compares index by index and stops at the first mismatch.
                for (int a = 0; a < s.ViewIndices.Count && result != false; result &= (s.ViewIndices[a] == stepRef.ViewIndices[a]), a++)
                {
                }

                return result;
            }))
            {
                return;
            }

            // StepsOnUnexecute starts as null; MoveStepsInternal fills it with the positions after
            // each move, which this undo delegate reads.
            UndoRedoHelper.CreateDoUndoItem<MoveData>(new MoveData(stepsToMove, new StepData(dataIndex, viewIndices), null),
                MoveStepsInternal,
                delegate(DoUndoItem doUndo)
                {
                    //reorganize the steps
                    MoveData data = doUndo.Data as MoveData;

                    //any of the steps will work as a placeholder (reference) since they all have the same parent list.
                    StepData reference = data.StepsOnExecute.Last<StepData>();
                    List<StepViewModel> temp = new List<StepViewModel>();
                    //first remove the original locations of all the steps and put them in a list.
                    data.StepsOnUnexecute.ForEach(delegate(StepData s) { temp.AddRange(GetStepViewModelFromStepData(s).Container.ExtractStep(s.DataIndex, s.ViewIndices.Last<int>(), false)); });

                    //readd them all
                    ListViewModel listViewModel = GetListViewModelFromStepData(reference);
                    temp.ForEach(delegate(StepViewModel s) { listViewModel.AddExistingStep(s, reference.DataIndex, reference.ViewIndices.Last<int>()); });
                    // Both the move and its undo mark the test dirty, since they change step order
                    // without going through add or remove.
                    _currentTest.SetTestDirty();
                },
                addToUndoStack,
                true,
                _view
                );
        }

        /// <summary>
        /// Moves the steps (given last first, all of one list) to the reference place: each is taken out of its list,
        /// last first, and put in at the place, which keeps their order; then the places they took are kept, last first,
        /// for the undo, which takes them out the same way and puts them back at the first step's old place.
        /// </summary>
        private void MoveStepsInternal(DoUndoItem doUndo)
        {
            MoveData data = doUndo.Data as MoveData;

            ListViewModel targetList = GetListViewModelFromStepData(data.ExecuteReference);
            int targetViewIndex = data.ExecuteReference.ViewIndices.Last<int>();
            // The target is pinned to the step now at that view index, because extracting steps
            // can shift indices. A null anchor means appending at the end of the list.
            StepViewModel anchor = targetViewIndex < targetList.Count ? targetList[targetViewIndex] : null;
            int targetDataIndex = data.ExecuteReference.DataIndex;

            List<StepViewModel> moved = new List<StepViewModel>();
            List<StepViewModel> movedSteps = new List<StepViewModel>();
            foreach (StepData s in data.StepsOnExecute)
            {
                StepViewModel step = GetStepViewModelFromStepData(s);
                // A step taken out before the place in the same list moves the place one up in the data.
                if (step.Container == targetList && s.DataIndex < targetDataIndex)
                {
                    // For example, target data index 5 with moved steps at 2 and 3 in the same
                    // list gives 3.
                    targetDataIndex--;
                }
                movedSteps.Add(step);
                moved.AddRange(step.Container.ExtractStep(s.DataIndex, s.ViewIndices.Last<int>(), false));
            }

            // The view index is re-read from the anchor after extraction, or set to the list's new
            // length when there is no anchor.
            int viewIndex = anchor != null ? targetList.IndexOf(anchor) : targetList.Count;
            // The steps came out last first: each put in at the same place ends up before the ones put in earlier.
            moved.ForEach(delegate(StepViewModel s) { targetList.AddExistingStep(s, targetDataIndex, viewIndex); });

            // Undo positions are taken after the move, ordered by last view index descending.
            data.StepsOnUnexecute = movedSteps.Select(s => GetStepDataFromStepViewModel(s)).OrderByDescending(s => s.ViewIndices.Last<int>()).ToList();
            _currentTest.SetTestDirty();
        }

        private void MoveStepsUp()
        {
            FlatListViewModel flatListViewModel = new FlatListViewModel(_view.RadTreeListView.SelectedItems);
            StepViewModel lastStepviewModel = flatListViewModel.Last();
            ListViewModel listViewModel = lastStepviewModel.Container;
            int lastStepIndex = listViewModel.IndexOf(lastStepviewModel);

            // Counting back from just above the selection's last step, the first row that is not a
            // dependent branch becomes the reference, and the block moves before it.
            StepViewModel stepViewModel = listViewModel.Take(lastStepIndex).Reverse().First(s => s.StepViewModelType != StepViewModelType.DependentBranch);
            MoveSteps(flatListViewModel, TreeListViewDropPosition.Before, stepViewModel, true);
        }

        private void MoveStepsDown()
        {
            FlatListViewModel flatListViewModel = new FlatListViewModel(_view.RadTreeListView.SelectedItems);
            StepViewModel firstStepviewModel = flatListViewModel.First();
            ListViewModel listViewModel = firstStepviewModel.Container;
            int firstStepIndex = listViewModel.IndexOf(firstStepviewModel);

            StepViewModel stepViewModel;
            if (firstStepviewModel.StepViewModelType == StepViewModelType.PrimaryBranch)
            {
                // A selected primary branch moves after the first later row that is not a
                // dependent branch, so its block passes one whole step or block.
                stepViewModel = listViewModel.Skip(firstStepIndex + 1).First(s => s.StepViewModelType != StepViewModelType.DependentBranch);
            }
            else
            {
                //Finds the first primary branch to last, will end up being the next step
                stepViewModel = listViewModel[firstStepIndex + 1];

                //If it happens that the next step is a "primary branch" step then we need to find the end of the dependent branches associated with it.
                //We can do this by simply finding the next primary branch step and positioning our step before it.
                if (stepViewModel.StepViewModelType == StepViewModelType.PrimaryBranch)
                {
                    // Once the next row is a primary branch, the reference becomes the row before
                    // the next non-dependent row, which is that block's last dependent branch. For
                    // rows A, P, D1, D2, B with A selected, the reference is D2. A block that ends
                    // the list uses the list's last row.
                    stepViewModel = listViewModel.Skip(firstStepIndex + 2).FirstOrDefault(s => s.StepViewModelType != StepViewModelType.DependentBranch);
                    if (stepViewModel == null)
                    {
                        stepViewModel = listViewModel.Last();
                    }
                    else
                    {
                        firstStepIndex = listViewModel.IndexOf(stepViewModel);
                        stepViewModel = listViewModel[firstStepIndex - 1];
                    }
                }
            }

            MoveSteps(flatListViewModel, TreeListViewDropPosition.After, stepViewModel, true);
        }

        /// <param name="flatListViewModel">The <see cref="StepViewModel"/>s related to the operation.</param>
        /// <param name="addToUndoStack">True if the operation should be added to the undo stack; false otherwise.</param>
        /// <param name="removeCodeBehind">True if the underlying code behind methods should be deleted; false otherwise.</param>
        /// <param name="storeCodeBehind">True if the underlying code behind should be kept for restoring; false otherwise.</param>
        private void RemoveSteps(FlatListViewModel flatListViewModel, bool addToUndoStack, bool removeCodeBehind, bool storeCodeBehind)
        {
            //Do not want to remove the empty string step.
            StepViewModel emptyStep = flatListViewModel.SingleOrDefault(s => s.IsEmptyStep);
            // The placeholder empty step is never removed.
            if (emptyStep != null && emptyStep.IsEmptyStep)
            {
                flatListViewModel.Remove(emptyStep);
            }

            // Dependent branches are not recorded, because removing their primary branch takes
            // them along. Do removes in descending DataIndex and undo re-adds in ascending order;
            // for indices 1 and 4, do removes 4 then 1 and undo adds 1 then 4.
            UndoRedoHelper.CreateDoUndoItem<List<StepData>>(ParseFlatListViewModel(flatListViewModel, false, removeCodeBehind, storeCodeBehind, s => s.StepViewModelType != StepViewModelType.DependentBranch).ToList(),
                delegate(DoUndoItem doUndo) { ((List<StepData>)doUndo.Data).OrderBy(x => x.DataIndex).Reverse().ToList().ForEach(delegate(StepData s) { RemoveStepInternal(s); }); },
                delegate(DoUndoItem doUndo)
                {
                     // Clearing the current item before re-adding keeps a multi-selection from
                     // staying highlighted after redo.
                     _view.RadTreeListView.CurrentItem = null; //this solves a bug with mutliselect staying highlighted after redo
                     List<StepData> tempList = new List<StepData>((doUndo.Data as List<StepData>));
                     tempList = tempList.OrderBy(x => x.DataIndex).ToList();
                     tempList.ForEach(delegate(StepData s) { AddStepInternal(s); });
                },
                addToUndoStack, true, _view);
        }

        /// <summary>
        /// Removes one step described by StepData. A step owned by another test is taken straight
        /// out of that test's list; a step in this tree has its nested descriptors and code cleaned
        /// up before its row is removed.
        /// </summary>
        private void RemoveStepInternal(StepData stepIdentification)
        {
            //In this case, the operation is a cut and paste to a different test. All that needs to change is the list (previous and new) and
            //the code behind.
            ListViewModel listViewModel = GetListViewModelFromStepData(stepIdentification);
            // A step from another test arrives here when it was cut there and pasted here. Only
            // that test's step list, its coded function and its dirty flag change; this tree is
            // untouched.
            if (stepIdentification.AutomationStep != null && stepIdentification.AutomationStep.OwnerTest != _currentTest)
            {
                //The binding list will automatically update
                stepIdentification.AutomationStep.OwnerTest.Steps.Remove(stepIdentification.AutomationStep);
                if (stepIdentification.AutomationStep.AutoStep as CodedStepDescriptor != null && stepIdentification.RemoveCodeBehind)
                {
                    Orchestrator.Current.UIProject.DeleteCodedFunction(stepIdentification.AutomationStep.OwnerTest, stepIdentification.AutomationStep);
                }

                stepIdentification.AutomationStep.OwnerTest.SetTestDirty();
                return;
            }

            StepViewModel viewModel = GetStepViewModelFromStepData(stepIdentification);

            List<StepViewModel> stepsWithCode = new List<StepViewModel>();

            // For a primary branch, every nested step in it and in its dependent branches gives up
            // its element descriptors to the project, and the coded ones are gathered for code
            // deletion.
            if (viewModel.StepViewModelType == StepViewModelType.PrimaryBranch)
            {
                if (viewModel.Items != null)
                {
                    //delete element descriptors
                    foreach (StepViewModel item in viewModel.Items.DepthFirstRecursion())
                    {
                        foreach (ElementDescriptor ed in item.AutomationStep.AutoStep.ElementDescriptors.Values)
                        {
                            _currentTest.Project.Elements.Remove(ed);
                        }

                        if (item.AutomationStep.StepState == AutomationStepState.Coded)
                        {
                            stepsWithCode.Add(item);
                        }
                    }
                }

                foreach (KeyValuePair<LogicalBranchData, StepViewModel> stepViewModel in viewModel.DependentBranches)
                {
                    if (stepViewModel.Value.Items != null)
                    {
                        foreach (StepViewModel item in stepViewModel.Value.Items.DepthFirstRecursion())
                        {
                            foreach (ElementDescriptor ed in item.AutomationStep.AutoStep.ElementDescriptors.Values)
                            {
                                _currentTest.Project.Elements.Remove(ed);
                            }

                            if (item.AutomationStep.StepState == AutomationStepState.Coded)
                            {
                                stepsWithCode.Add(item);
                            }
                        }
                    }
                }
            }
            else if (viewModel.StepViewModelType == StepViewModelType.Standard && viewModel.AutomationStep.StepState == AutomationStepState.Coded)
            {
                stepsWithCode.Add(viewModel);
            }

            if (stepIdentification.RemoveCodeBehind)
            {
                // Code is deleted in descending ParsedStepIdx order. For example, steps at 0, 3
                // and 5 are deleted as 5, 3, then 0.
                stepsWithCode.Sort((x, y) => y.AutomationStep.ParsedStepIdx.CompareTo(x.AutomationStep.ParsedStepIdx));

                foreach (StepViewModel avm in stepsWithCode)
                {
                    OnAutomationStepCodeEvent(AutomationStepCodeEventType.DeleteStepCode, avm);
                }
            }

            object current = null;
            // The selection survives unless it is the empty step or the step being removed; in
            // those cases both selection and current item become null.
            if (_view.RadTreeListView.SelectedItem != null && !(_view.RadTreeListView.SelectedItem as StepViewModel).IsEmptyStep && (_view.RadTreeListView.SelectedItem as StepViewModel).AutomationStep != stepIdentification.AutomationStep)
            {
                current = _view.RadTreeListView.SelectedItem;
            }

            //when all of the code behind items are gone, we can remove the steps
            listViewModel.RemoveStep(stepIdentification.DataIndex, stepIdentification.ViewIndices.Last());

            _view.RadTreeListView.SelectedItem = current;
            _view.RadTreeListView.CurrentItem = current;
            _currentTest.SetTestDirty();
        }

        private void ConvertToWhileLoop(StepData step)
        {
            // Undo removes the new logical step, which now holds the stored position, and re-adds
            // the original verification from the stored data.
            UndoRedoHelper.CreateDoUndoItem<StepData>(step,
                ConvertToWhileLoopInternal,
                delegate(DoUndoItem doUndo)
                {
                    StepData stepData = (StepData)doUndo.Data;

                    RemoveStepInternal(stepData);
                    AddStepInternal(stepData);
                },
                true,
                true,
                _view
                );
        }

        private void ConvertToWhileLoopInternal(DoUndoItem doUndo)
        {
            StepData stepData = (StepData)doUndo.Data;
            StepViewModel viewModel = GetStepViewModelFromStepData(stepData);

            // The verification is cloned into a new while-loop descriptor. That step is added
            // right after the original, and the original is removed, so the loop takes its place.
            AutomationStep clone = (viewModel.AutomationStep as AutomationStep).Clone();
            VerificationDescriptor vd = clone.AutoStep as VerificationDescriptor;

            WhileLoopLogicalDescriptor logical = new WhileLoopLogicalDescriptor(vd);
            string description = vd.FriendlyDescription;
            
            // The step is added without its own undo item and without taking the record position;
            // the surrounding item covers undo.
            StepViewModel stepViewModel = AddStep(new AutomationStep(logical, description, _currentTest), TreeListViewDropPosition.After, viewModel, false, false);
            RemoveStepInternal(stepData);
        }

        private void AddWhileLoop()
        {
            // The do action stores the new step's position in doUndo.Data, so undo can remove it.
            // Each redo builds a fresh while-loop descriptor after the current item.
            UndoRedoHelper.CreateDoUndoItem<StepData>(new StepData(),
                delegate(DoUndoItem doUndo)
                {
                    AutomationStep step = new AutomationStep(new WhileLoopLogicalDescriptor(), string.Empty, _currentTest);
                    doUndo.Data = GetStepDataFromStepViewModel(AddStep(step, TreeListViewDropPosition.After, _view.RadTreeListView.CurrentItem as StepViewModel, true, false));
                },
                delegate(DoUndoItem doUndo) { RemoveStepInternal((StepData)doUndo.Data); },
                true,
                true,
                _view
                );
        }

        private void AddLoop()
        {
            // Same pattern as AddWhileLoop, with a LoopLogicalDescriptor. The inner AddStep is not
            // stacked, so only this item reaches the undo stack.
            UndoRedoHelper.CreateDoUndoItem<StepData>(new StepData(),
                delegate(DoUndoItem doUndo)
                {
                    AutomationStep step = new AutomationStep(new LoopLogicalDescriptor(), string.Empty, _currentTest);
                    doUndo.Data = GetStepDataFromStepViewModel(AddStep(step, TreeListViewDropPosition.After, _view.RadTreeListView.CurrentItem as StepViewModel, true, false));
                },
                delegate(DoUndoItem doUndo) { RemoveStepInternal((StepData)doUndo.Data); },
                true,
                true,
                _view
                );
        }

        /// <summary>
        /// Same pattern as ConvertToWhileLoop: undo removes the new logical step from the stored
        /// position and re-adds the original verification.
        /// </summary>
        private void ConvertToIfThenElse(StepData step)
        {
            UndoRedoHelper.CreateDoUndoItem<StepData>(step,
                ConvertToIfThenElseInternal,
                delegate(DoUndoItem doUndo)
                {
                    StepData stepData = (StepData)doUndo.Data;

                    RemoveStepInternal(stepData);
                    AddStepInternal(stepData);
                },
                true,
                true,
                _view);
        }

        private void ConvertToIfThenElseInternal(DoUndoItem doUndo)
        {
            StepData stepData = (StepData)doUndo.Data;

            StepViewModel viewModel = GetStepViewModelFromStepData(stepData);
            
            // The verification is cloned into a new if-then-else descriptor, added right after the
            // original, and the original is removed.
            AutomationStep clone = (viewModel.AutomationStep as AutomationStep).Clone();
            VerificationDescriptor vd = clone.AutoStep as VerificationDescriptor;

            IfThenElseLogicalDescriptor logical = new IfThenElseLogicalDescriptor(vd);
            string description = vd.FriendlyDescription;

            StepViewModel stepViewModel = AddStep(new AutomationStep(logical, description, _currentTest), TreeListViewDropPosition.After, viewModel, false, false);
            RemoveStepInternal(stepData);
        }

        private void AddIfThenElse()
        {
            // The new if-then-else goes after the current item, and its position is stored for
            // undo.
            UndoRedoHelper.CreateDoUndoItem<StepData>(new StepData(),
                delegate(DoUndoItem doUndo)
                {
                    AutomationStep step = new AutomationStep(new IfThenElseLogicalDescriptor(), string.Empty, _currentTest);
                    doUndo.Data = GetStepDataFromStepViewModel(AddStep(step, TreeListViewDropPosition.After, _view.RadTreeListView.CurrentItem as StepViewModel, true, false));
                },
                delegate(DoUndoItem doUndo) { RemoveStepInternal((StepData)doUndo.Data); },
                true,
                true,
                _view
                );
        }

        private void AssociateVerificationWithLogicalDescriptor(StepViewModel verification)
        {
            // Works on the logical step chosen by SetLogicalContext. Its current verification is
            // cloned, or null when it has none, so undo can restore it.
            LogicalDescriptor logicalDescriptor = _logicalContext.AutomationStep.AutoStep as LogicalDescriptor;

            VerificationDescriptor vd = logicalDescriptor.Verification;

            // Both the verification step and the logical step are captured with their automation
            // steps stored.
            LogicalVerificationData data = new LogicalVerificationData(GetStepDataFromStepViewModel(verification, false, false, false, true),
                GetStepDataFromStepViewModel(_logicalContext, false, false, false, true),
                vd != null ? vd.Clone() as VerificationDescriptor : null);

            UndoRedoHelper.CreateDoUndoItem<LogicalVerificationData>(data,
                AssociateVerificationWithLogicalDescriptorInternal,
                delegate(DoUndoItem doUndo)
                {
                    LogicalVerificationData d = doUndo.Data as LogicalVerificationData;

                    // Undo gives the old descriptor back its owners, re-adds the verification
                    // step, and restores the old descriptor on the logical step; null means none.
                    if (d.OldDescriptor != null)
                    {
                        d.OldDescriptor.OwnerStep = d.Logical.AutomationStep;
                        d.OldDescriptor.OwnerTest = _currentTest;
                    }

                    AddStepInternal(d.Verification);
                    StepViewModel viewModel = GetStepViewModelFromStepData(d.Logical);
                    viewModel.SetLogicalVerification(d.OldDescriptor);
                },
                true,
                true,
                _view
                );
        }

        private void AssociateVerificationWithLogicalDescriptorInternal(DoUndoItem doUndo)
        {
            LogicalVerificationData data = doUndo.Data as LogicalVerificationData;

            // A clone of the verification step's automation step supplies the descriptor that
            // becomes the logical step's condition, and the original verification row is removed.
            AutomationStep clonedStep = data.Verification.AutomationStep.Clone();

            StepViewModel logicalViewModel = GetStepViewModelFromStepData(data.Logical);
            logicalViewModel.SetLogicalVerification(clonedStep.AutoStep as VerificationDescriptor);

            RemoveStepInternal(data.Verification);
        }

        private void AddScriptStep()
        {
            // AddScriptStepInternal fills in the item's data. Afterwards, if the selected step is
            // coded, its code opens.
            UndoRedoHelper.CreateDoUndoItem<StepData>(new StepData(),
                AddScriptStepInternal,
                delegate(DoUndoItem doUndo) { RemoveStepInternal((StepData)doUndo.Data); },
                true,
                true,
                _view
                );

            StepViewModel viewModel = _view.RadTreeListView.SelectedItem as StepViewModel;

            if (viewModel != null)
            {
                FlatListViewModel flatListViewModel = new FlatListViewModel(viewModel);
                if (CanExecute(TestExplorerCommands.ViewStepCode, flatListViewModel))
                {
                    ExecuteCommand(TestExplorerCommands.ViewStepCode, flatListViewModel);
                }
            }
        }

        private void AddScriptStepInternal(DoUndoItem doUndo)
        {
            // Both flags stay on while AddCodedFunction runs, so SyncSteps treats resulting
            // additions as a script-step add.
            _inConvertToCodeOperation = _inAddScriptStepOperation = true;

            StepViewModel newStep = null;
            Orchestrator.Current.UIProject.AddCodedFunction(_currentTest, new AutomationStep(new CodedStepDescriptor(), "New Coded Step", _currentTest), string.Empty, true);
            newStep = RetrieveCommandResponse() as StepViewModel;
            // A null response means no step was created, and the undo item already pushed is
            // removed.
            if (newStep == null)
            {
                //the deafult behavior if the operation stills fails will require the code editor to remain open
                //this can be changed by moving the code to a completly seperate thread but at this point it is easier
                //to remove the undo operation that was already added early
                UndoRedoHelper.RemoveLastUndo(_view);
            }

            _inConvertToCodeOperation = _inAddScriptStepOperation = false;

            if (newStep != null)
            {
                // Only a created step's position is stored, giving undo something to remove.
                doUndo.Data = GetStepDataFromStepViewModel(newStep);
            }
        }

        private StepViewModel AddStep(AutomationStep step, TreeListViewDropPosition relativeLocation, StepViewModel referenceStep, bool setAsCurrentRecordIndicator, bool addToUndoStack)
        {
            // Reference adjustments: an empty step becomes the row above it (or no reference). For
            // an if-then-else, After on the primary branch moves to the row below it, and Before
            // on a dependent branch moves to its primary branch.
            if (referenceStep != null)
            {
                if (referenceStep.IsEmptyStep)
                {
                    // The empty step at row 3 of 4 yields row 2. A lone empty step yields no
                    // reference, so GetViewIndicesInternal picks the position.
                    if (_view.RadTreeListView.Items.Count > 1)
                        referenceStep = _view.RadTreeListView.Items[_view.RadTreeListView.Items.IndexOf(referenceStep) - 1] as StepViewModel;
                    else
                        referenceStep = null;
                }
                else if (referenceStep.AutomationStep.AutoStep as IfThenElseLogicalDescriptor != null)
                {
                    //Primary branch in an if then else.
                    if (referenceStep.StepViewModelType == StepViewModelType.PrimaryBranch && relativeLocation == TreeListViewDropPosition.After)
                    {
                        referenceStep = _view.RadTreeListView.Items[_view.RadTreeListView.Items.IndexOf(referenceStep) + 1] as StepViewModel;
                    }
                    else if (referenceStep.StepViewModelType == StepViewModelType.DependentBranch && relativeLocation == TreeListViewDropPosition.Before)
                    {
                        referenceStep = referenceStep.PrimaryBranch;
                    }
                }
            }

            int dataIndex;
            List<int> viewIndices = new List<int>();
            GetDataAndViewIndices(out dataIndex, ref viewIndices, relativeLocation, referenceStep);

            // Creating the item runs the do delegate at once. Its RetVal is returned even when
            // addToUndoStack is false, and the stored data carries the step's current image.
            return UndoRedoHelper.CreateDoUndoItem<StepData>(new StepData(step, dataIndex, viewIndices, setAsCurrentRecordIndicator, step.GetImage() as System.IO.MemoryStream, true, false),
                delegate(DoUndoItem doUndo) { doUndo.RetVal = AddStepInternal((StepData)doUndo.Data); },
                delegate(DoUndoItem doUndo) { RemoveStepInternal((StepData)doUndo.Data); },
                addToUndoStack,
                true,
                _view
                ).RetVal as StepViewModel;
        }

        /// <summary>
        /// Adds a clone of the stored step at the stored position. The clone and every step inside
        /// its logical branches are re-owned by this test.
        /// </summary>
        private StepViewModel AddStepInternal(StepData stepIdentification)
        {
            //Clone is necessary when steps are being pasted in automation steps.
            AutomationStep stepToAdd = stepIdentification.AutomationStep.Clone();
            // The clone keeps the original Id and step state, so FindStepById and SyncSteps still
            // match it.
            stepToAdd.Id = stepIdentification.AutomationStep.Id;

            stepToAdd.StepState = stepIdentification.AutomationStep.StepState;

            //need to re parent the logical descriptor
            if (stepToAdd.OwnerTest != _currentTest)
            {
                stepToAdd.OwnerTest = _currentTest;
            }

            LogicalDescriptor logicalDescriptor = stepToAdd.AutoStep as LogicalDescriptor;
            if (logicalDescriptor != null)
            {
                foreach (LogicalBranchData logicalBranchData in logicalDescriptor.Branches.Values)
                {
                    foreach (AutomationStep itemStep in logicalBranchData.StepList.DepthFirstRecursion())
                    {
                        itemStep.OwnerTest = _currentTest;
                    }
                }
            }

            ListViewModel listViewModel = GetListViewModelFromStepData(stepIdentification);
            // A clone without an image takes the image stored in the StepData.
            if (stepToAdd.GetImage() == null)
            {
                stepToAdd.AddImageState(stepIdentification.Image);
            }

            int dataIndex = stepIdentification.DataIndex;
            int viewIndex = stepIdentification.ViewIndices.Last<int>();

            //pasting a tree view. will insert at the reference step and not necessarily at the first step.
            if (shouldAddBeforeFirst)
            {
                // RecordNextDescriptorBefore on the first row sets the flag, and the first add
                // after that uses position 0 and clears it.
                dataIndex = 0;
                viewIndex = 0;
            }

            StepViewModel newStep = listViewModel.AddStep(stepToAdd, dataIndex, viewIndex);
            shouldAddBeforeFirst = false;

            VerificationDescriptor vd = newStep.AutomationStep.AutoStep as ArtOfTest.Common.Design.Extensibility.Descriptors.VerificationDescriptor;

            // New extraction steps get a unique data-bind variable name.
            if (vd != null && vd.StepType == AutomationDescriptorType.Extraction && string.IsNullOrEmpty(vd.DataBindVariableName))
            {
                vd.DataBindVariableName = GenerateDataBindVariableName(vd as VerificationDescriptor);
            }

            if (stepIdentification.SetAsCurrentRecorder)
            {
                // As record position, a primary branch with dependents hands over to its last
                // dependent branch, so later steps go after the whole block.
                if (newStep.StepViewModelType == StepViewModelType.PrimaryBranch
                    && newStep.DependentBranches.Count > 0)
                {
                    _view.RadTreeListView.CurrentItem = newStep.DependentBranches.Last().Value;
                }
                else
                {
                    _view.RadTreeListView.CurrentItem = newStep;
                }
            }

            //delaying the creation of the coded step until the step view model is created
            if (stepIdentification.RetrieveCodeBehind)
            {
                List<StepViewModel> codeSteps = new List<StepViewModel>();

                // Coded steps, the new one and any nested inside it, are first all set to NoCode
                // and then switched back to Coded one at a time as their functions are created.
                if (newStep.AutomationStep.StepState == AutomationStepState.Coded)
                {
                    // delay insertion of the code
                    codeSteps.Add(newStep);
                    this.shouldIgnoreSelectionChange = true;
                }
                if (newStep.Items != null)
                {
                    foreach (StepViewModel vm in newStep.Items.DepthFirstRecursion())
                    {
                        if (vm.AutomationStep.StepState == AutomationStepState.Coded)
                        {
                            // delay insertion of the code
                            codeSteps.Add(vm);
                        }
                    }
                }

                codeSteps.ForEach(delegate(StepViewModel s) { s.AutomationStep.StepState = AutomationStepState.NoCode; });
                codeSteps.ForEach(delegate(StepViewModel s) { s.AutomationStep.StepState = AutomationStepState.Coded; this.CreateCodeForExistingCodedStep(s, false, false); });
                this.shouldIgnoreSelectionChange = false;
            }

            //we have hidded the element discriptors parsed in from the code behind above so this will now retrieve the originals
            Orchestrator.Current.SmartMergeElements(newStep.AutomationStep as AutomationStep);
            //needed to jump to coded editing window
            if (IgnoreSelectionOfTheStepAfterCreation && !_currentTest.IsManual)
            {
                _view.RadTreeListView.SelectedItems.Clear();

                _view.RadTreeListView.SelectedItem = _view.RadTreeListView.Items[_view.RadTreeListView.Items.Count - 1];
                _view.RadTreeListView.CurrentItem = null;
                _view.RadTreeListView.CurrentItem = _view.RadTreeListView.Items[_view.RadTreeListView.Items.Count - 1];
                _view.RadTreeListView.BeginEdit();
            }
            else
            {
                _view.RadTreeListView.SelectedItem = newStep;
                IgnoreSelectionOfTheStepAfterCreation = false;
            }

            // A stored custom description is reapplied to the new row.
            if (stepIdentification.CustomDescription != null)
            {
                newStep.CustomDescription = stepIdentification.CustomDescription;
            }

            _currentTest.SetTestDirty();
            return newStep;
        }

        private void AddEmptyStepList(List<AutomationDescriptor> list, TreeListViewDropPosition position, StepViewModel toStep)
        {
            // Each descriptor becomes its own undoable step chained to the previous one. Dropping
            // [A, B] After X gives X, A, B; Before X gives B, A, X.
            foreach (AutomationDescriptor ad in list)
            {
                AutomationStep newAutomationStep = new AutomationStep(ad, string.Empty, _currentTest);
                toStep = AddStep(newAutomationStep, position, toStep, true, true);
            }
        }

        private void SetLogicalContext(StepViewModel step)
        {
            // The previous context loses its marker first.
            if (_logicalContext != null)
            {
                _logicalContext.IsLogicalContext = false;
            }

            Telerik.Windows.Controls.GridViewColumn associateVerificationColumn = _view.RadTreeListView.FindName("AssociateVerificationColumn") as Telerik.Windows.Controls.GridViewColumn;
            // Without the column or a UI project nothing else changes, and _logicalContext keeps
            // its old value.
            if (associateVerificationColumn == null || Orchestrator.Current == null || Orchestrator.Current.UIProject == null) { return; }

            // Null hides the association column and resets the status; a step shows the column,
            // prompts for a verification, and marks the step.
            if (step == null)
            {
                associateVerificationColumn.IsVisible = false;
                Orchestrator.Current.UIProject.SetHostStatus("Ready", false);
            }
            else
            {
                associateVerificationColumn.IsVisible = true;
                Orchestrator.Current.UIProject.SetHostStatus("Select a verification step...", false);
                step.IsLogicalContext = true;
            }

            // The view recomputes its hierarchy column index after the column's visibility
            // changes.
            _view.UpdateHierarchyColumnIndex();

            _logicalContext = step;
        }

        private void DebugStepFailure(StepViewModel step)
        {
            // Results are stored only on non-dependent rows, so a dependent branch uses its
            // primary branch's result.
            if (step.StepViewModelType == StepViewModelType.DependentBranch)
            {
                step = step.PrimaryBranch;
            }

            if (step.Result != null)
            {
                Orchestrator.Current.OnDebugExcecutionException(new DebugExecutionExceptionEventArgs(step.Result, step.AutomationStep as AutomationStep, step.Result.ParentTestResult));
            }
        }

        private void SubmitBug(StepViewModel step)
        {
            // As for debugging, a dependent branch is replaced by its primary branch before the
            // bug is filed.
            if (step.StepViewModelType == StepViewModelType.DependentBranch)
            {
                step = step.PrimaryBranch;
            }

            if (step.Result != null)
            {
                // The bug uses the project's title and description masks and its attachment
                // setting.
                BugTrackersFactory.Current.SubmitBug(step.Result.ParentTestResult, step.Result.Exception, step.AutomationStep as AutomationStep,
                    Orchestrator.Current.Project.UserSettings.FormattedBugTitleMask,
                    Orchestrator.Current.Project.UserSettings.FormattedBugDescriptionMask,
                    Orchestrator.Current.Project.UserSettings.BugAddAttachment);
            }
        }

        private void AddGenericDescriptor(AutomationDescriptor automationDescriptor)
        {
            Orchestrator.Current.RecordDescriptorsInProject(automationDescriptor);
        }

        private void Undo()
        {
            // Results are cleared first, then the view's stack is applied and focus returns to the
            // tree.
            ClearResults();

            UndoRedoHelper.Undo(_view);

            _view.RadTreeListView.Focus();
        }

        private void Redo()
        {
            ClearResults();

            UndoRedoHelper.Redo(_view);

            _view.RadTreeListView.Focus();
        }

        private void PreviewCode()
        {
            try
            {
                List<string> diagEntries;
                // The whole test is generated as one method in the project language and shown in
                // an 800x600 viewer. Errors are only traced.
                CodeMemberMethod method = _currentTest.GenerateOneWayCode(_currentTest.Project.ProjectLanguage, true, UnitTestType.None, "", out diagEntries, true);

                TextViewer2 textViewer = new TextViewer2(ArtOfTest.Common.Design.CodeGeneration.CodeGenerator.GenerateCodeString(method, _currentTest.Project.ProjectLanguage), _currentTest.Name + " Code Preview", false);
                ModalWindow.Show(textViewer, 800, 600, null, null);
            }
            catch (Exception e)
            {
                ArtOfTest.Common.TraceInfo.Error.ReportException(e);
            }
        }

        private void ToggleHighlighting()
        {
            _selectionHighlighting = !_selectionHighlighting;
        }

        private void LoadPage(StepViewModel step)
        {
            // The flag disables the LoadPage command until the callback clears it.
            Orchestrator.Current.IsConnectingRecorder = true;

            ///If Recorder basUrl is null or empty use whatever the setting previously was
            if (!string.IsNullOrEmpty(Orchestrator.Current.ActiveSettings.RecorderBaseUrl))
            {
                // An empty recorder base URL leaves the recorder's own base URL as it was.
                Orchestrator.Current.Recorder.Manager.Settings.Web.BaseUrl = Orchestrator.Current.ActiveSettings.RecorderBaseUrl;
            }

            Orchestrator.Current.UIProject.SetHostStatus("Loading Page...", true);

            Orchestrator.Current.Recorder.EnsureActiveRecorder(
                delegate(ArtOfTest.Common.IAutomationHost browser, string error)
                {
                    if (browser is Browser)
                    {
                        NavigateToActionDescriptor nad = step.AutomationStep.AutoStep as NavigateToActionDescriptor;
                        // With a base URL the two parts are joined directly: base "site/" and path
                        // "page" give "site/page". Without one, NavigateUrl is used alone.
                        string url = string.IsNullOrEmpty(nad.BaseUrl) == true ? nad.NavigateUrl : nad.BaseUrl + nad.NavigateUrl;
                        (browser as Browser).NavigateTo(url, nad.UseDecodedUrl);
                        (browser as Browser).WaitUntilReady();

                        Orchestrator.Current.UIProject.SetHostStatus("Ready", false);
                    }
                    else
                    {
                        // Non-browser hosts only set an error status, and the flag is cleared
                        // either way.
                        Orchestrator.Current.UIProject.SetHostStatus("Unable to launch recorder. Please see log (Help Tab) for more information.", false);
                    }

                    Orchestrator.Current.IsConnectingRecorder = false;
                }
                , null, false);
        }

        private void RecordDialogHandler(DialogType e)
        {
            // Each dialog type records the matching handler descriptor into the project.
            switch (e)
            {

                case DialogType.Alert:
                    Orchestrator.Current.RecordDescriptorsInProject(new AlertDialogHandlerDescriptor());
                    break;
                case DialogType.Confirm:
                    Orchestrator.Current.RecordDescriptorsInProject(new ConfirmDialogHandlerDescriptor());
                    break;
                case DialogType.Download:
                    Orchestrator.Current.RecordDescriptorsInProject(new DownloadDialogHandlerDescriptor());
                    break;
                case DialogType.FileUpload:
                    Orchestrator.Current.RecordDescriptorsInProject(new FileUploadDialogHandlerDescriptor());
                    break;
                case DialogType.OnBeforeUnload:
                    Orchestrator.Current.RecordDescriptorsInProject(new OnBeforeUnloadDialogHandlerDescriptor());
                    break;
                case DialogType.Generic:
                    GenericDialogHandlerDescriptor d = new GenericDialogHandlerDescriptor();
                    // The generic handler gets a technology that matches WPF or web tests; for
                    // other test types it is left as created.
                    switch (_currentTest.TestType)
                    {
                        case ArtOfTest.Common.Design.Extensibility.TestType.Wpf:
                            d.TechnologyType = ArtOfTest.Common.TechnologyType.Wpf;
                            break;
                        case ArtOfTest.Common.Design.Extensibility.TestType.Web:
                            d.TechnologyType = ArtOfTest.Common.TechnologyType.Html;
                            break;
                    }
                    Orchestrator.Current.RecordDescriptorsInProject(d);
                    break;
                case DialogType.Logon:
                    Orchestrator.Current.RecordDescriptorsInProject(new LogonDialogHandlerDescriptor());
                    break;
                case DialogType.SaveFile:
                    Orchestrator.Current.RecordDescriptorsInProject(new SaveFileDialogHandlerDescriptor());
                    break;
                case DialogType.OpenFile:
                    Orchestrator.Current.RecordDescriptorsInProject(new OpenFileDialogHandlerDescriptor());
                    break;
            }

            MessageBoxes.ShowDialog(string.Format("A '{0}' dialog handler step has been added to your test. Please select the added step and edit its properties to configure its dialog handling.", e.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void PromptAndAddComment()
        {
            EnterCommentUI ui = new EnterCommentUI();
            // The trimmed text is recorded as a comment step only on OK.
            if (ModalWindow.Show(ui, 510, 150, null, null) == DialogResult.OK)
            {
                Orchestrator.Current.RecordDescriptorsInProject(new CommentActionDescriptor(ui.CommentText.Text.Trim()));
            }
        }

        private void PromptAndAddManualStep()
        {
            EnterCommentUI ui = new EnterCommentUI(true);
            if (ModalWindow.Show(ui, 510, 150, null, null) == DialogResult.OK)
            {
                Orchestrator.Current.RecordDescriptorsInProject(new ManualStepActionDescriptor(ui.CommentText.Text.Trim()));
            }
        }

        private void AddTestAsStep()
        {
            AddTestAsStepSelector ui = new AddTestAsStepSelector(_currentTest);
            ModalWindow.Show(ui, 850, 550, null, null);

            if (!ui.IsCancel)
            {
                string message;

                // Each chosen test is checked against the current one; invalid tests show their
                // message and the rest are recorded as call steps.
                foreach (Test test in ui.SelectedTests)
                {
                    //this will prevent nested tests from loading
                    if (ExecuteTestActionDescriptor.ValidateTestAsStep(_currentTest, test, out message))
                    {
                        Orchestrator.Current.RecordDescriptorsInProject(new ExecuteTestActionDescriptor(test.Path, test.Name, test.UniqueId));
                    }
                    else
                    {
                        MessageBoxes.ShowErrorDialog(message, MessageBoxButtons.OK);
                    }
                }
            }
        }

        private void PromptDebuggerOptions()
        {
            // The dialog edits clones, so only OK replaces the live objects, and the two timeouts
            // are saved to the project's user settings.
            DebuggerOptions options = _debuggerOptions.Clone();
            ArtOfTest.WebAii.Core.Settings optionSettings = _debugSettings.Clone();

            DebugOptions ui = new DebugOptions(options, optionSettings);
            if (ModalWindow.Show(ui, null, null) == DialogResult.OK)
            {
                _debugSettings = optionSettings;
                _debuggerOptions = options;

                Project project = _currentTest.Project;
                if (project != null)
                {
                    project.UserSettings.QuickExecutionElementWaitTimeout = optionSettings.ElementWaitTimeout;
                    project.UserSettings.QuickExecutionClientReadyTimeout = optionSettings.ClientReadyTimeout;
                }
            }
        }

        private void DisplayCompilationErrors(ParsedCodeStepsCollection steps, string errorFiles, string allErrors, bool nonStepError)
        {
            ClearResults();
            _view.ResultsVisible = true;

            string message = "Compilation failed ";

            if (nonStepError)
            {
                message += string.Format("for {0}. ", errorFiles);
            }
            else
            {
                // Each coded step with a parsed index gets that entry's error text and a fail
                // glyph. The count is reported against the total parsed, for example "- 2 / 5
                // coded steps failed to compile."
                int count = 0;
                foreach (StepViewModel viewModel in GetRootListViewModel().DepthFirstRecursion())
                {
                    if (viewModel.AutomationStep.StepState == AutomationStepState.Coded &&
                        viewModel.AutomationStep.ParsedStepIdx >= 0)
                    {
                        count++;
                        viewModel.ErrorText = steps[viewModel.AutomationStep.ParsedStepIdx].ErrorText;
                        viewModel.ResultGlyph = FailImage;
                    }
                }

                message += string.Format("- {0} / {1} coded steps failed to compile. ", count, steps.Count);
            }

            // The panel is updated on its dispatcher: fail image, the message in the first text
            // block, a hint in the second, and the data drop-down hidden.
            _view.ResultsPanel.Dispatcher.Invoke((Action)delegate()
            {
                _view.ResultsPanel.ChildrenOfType<Image>().First().Source = TestFailImage;
                IList<TextBlock> textBlocks = _view.ResultsPanel.ChildrenOfType<TextBlock>().ToList();
                textBlocks[0].Text = message;
                textBlocks[1].Text = "View the test log for details.";

                WpfControls.ComboBox dataDropDown = _view.ResultsPanel.FindName("dataDropDown") as WpfControls.ComboBox;
                dataDropDown.Visibility = Visibility.Collapsed;
            },
                    new object[] { });

            // Only the error text is kept, for ViewResults.
            _masterResult = new TestResult() { Message = allErrors };
        }

        /// <summary>
        /// Loads a custom editor to be accessed on the ListBoxItem description
        /// </summary>
        /// <param name="step">The selected step view model</param>
        private void LoadCustomEditor(StepViewModel step)
        {
            // The descriptor builds the editor, which is stored on the step view model.
            step.CustomEditor = step.AutomationStep.AutoStep.GenerateCustomEditor(step);
        }

        /// <summary>
        /// Runs the execution until TestExplorerCommands.RunToHere signal is received.
        /// </summary>
        private void RunToHere(StepViewModel step)
        {
            if (_container != null)
            {
                // The step becomes current, and ExecuteScenario takes the last element of the list
                // as the stop point.
                _view.RadTreeListView.CurrentItem = step;
                ExecuteScenario(ExecutionType.RunToStepExecution, false, IntPtr.Zero, new FlatListViewModel(step));
            }
        }

        private void RunFromHere(StepViewModel step)
        {
            // The run attaches to the active recorder; afterwards the current item is cleared.
            SelectiveExecution(ExecutionType.RunFromStepExecution, new FlatListViewModel(step));
            _view.RadTreeListView.CurrentItem = null;
        }

        private void RunSelected(FlatListViewModel flatListViewModel)
        {
            // The selection is passed reversed; ExecuteScenario uses its first element as the
            // start and its last as the end.
            SelectiveExecution(ExecutionType.RunSelectedExecution, flatListViewModel.Reverse().ToList());
            _view.RadTreeListView.CurrentItem = flatListViewModel.First();
        }

        private void SelectiveExecution(ExecutionType executionType, IList<StepViewModel> stepList)
        {
            if (_container != null)
            {
                // The run targets the active recorder's window. For WPF the host window serves as
                // both roots; for web the browser window is used and its Internet Explorer content
                // window is looked up.
                ArtOfTest.Common.IAutomationHost host = Orchestrator.Current.Recorders.ContainsKey(_currentTest.TestType) ?
                    Orchestrator.Current.Recorders[_currentTest.TestType].GetActiveRecorderOrNull() : null;

                if (host != null)
                {
                    ArtOfTest.Common.Win32.Window ieRoot, browserRoot;
                    if (_currentTest.TestType == ArtOfTest.Common.Design.Extensibility.TestType.Wpf)
                    {
                        WpfWindow host2 = host as WpfWindow;
                        ieRoot = browserRoot = ((VisualTreeHost)host2).Window;
                    }
                    else
                    {
                        Browser host2 = host as Browser;

                        browserRoot = host2.Window;
                        ieRoot = InternetExplorerActions.GetIEContentWindowServer(browserRoot, 0);
                    }

                    if (ieRoot != null)
                    {
                        UIntPtr result;
                        // A fixed window message is sent to the content window with a one-second
                        // timeout that aborts if the window is hung.
                        ArtOfTest.Common.Win32.NativeMethods.User32.SendMessageTimeout(ieRoot.Handle, 1284u, UIntPtr.Zero,
                                                                                              IntPtr.Zero, ArtOfTest.Common.Win32.NativeMethods.SendMessageTimeoutFlags.SMTO_ABORTIFHUNG, 1000u, out result);
                    }

                    if (browserRoot != null)
                    {
                        // Without a browser window nothing runs.
                        ExecuteScenario(executionType, false, browserRoot.Handle, stepList);
                    }
                }
            }
        }

        private void RecordNextDescriptorAfter(object parameters)
        {
            FlatListViewModel viewModel = parameters as FlatListViewModel;

            StepViewModel step = null;

            if (viewModel != null && viewModel.SingleSelection)
            {
                // Only a single selection names the step; anything else passes null, meaning after
                // the last root row.
                step = viewModel[0];
            }

            RecordNextDescriptorAfter(step);
        }

        private void RecordNextDescriptorAfter(StepViewModel step)
        {
            if (step == null)
            {
                step = GetRootListViewModel().LastOrDefault();
            }

            // After a primary branch, recording continues after its last dependent branch.
            if (step.StepViewModelType == StepViewModelType.PrimaryBranch
                && step.DependentBranches.Count > 0)
            {
                step = step.DependentBranches.Last().Value;
            }

            _view.RadTreeListView.CurrentItem = step;
        }

        private void RecordNextDescriptorBefore(object parameters)
        {
            FlatListViewModel viewModel = parameters as FlatListViewModel;

            if (viewModel != null && viewModel.SingleSelection)
            {
                // "Before row k" becomes "after row k-1". For the first row, it becomes current
                // and the next added step goes to index 0.
                int index = _view.RadTreeListView.Items.IndexOf(viewModel[0]);

                if (index > 0)
                {
                    RecordNextDescriptorAfter(_view.RadTreeListView.Items[index - 1] as StepViewModel);
                }
                else
                {
                    _view.RadTreeListView.CurrentItem = _view.RadTreeListView.Items[0];
                    shouldAddBeforeFirst = true;
                }
            }
        }

        private void DataDropDownIndexChanged()
        {
            // The chosen iteration's summary and step results replace the ones shown.
            _view.ResultsPanel.Dispatcher.Invoke((Action)delegate()
            {
                WpfControls.ComboBox dataDropDown = _view.ResultsPanel.FindName("dataDropDown") as WpfControls.ComboBox;
                DataIterationResult result = (DataIterationResult)dataDropDown.SelectedItem;

                if (result != null)
                {
                    SetDataIterationInfo(dataDropDown, (DataIterationResult)dataDropDown.SelectedItem);
                }
            }, new object[] { });
        }

        private void BindScenario(Test test)
        {
            // Rebinding the same test does nothing; a different test unbinds the old one first.
            if (_currentTest != test)
            {
                if (_currentTest != null)
                {
                    UnBind();
                }

                _currentTest = test;
                _currentTest.TestView = _view;
                _currentTest.AutomationStepSelected += new EventHandler<AutomationStepSelectedEventArgs>(_currentTest_AutomationStepSelected);
                // The tree gets a new ListViewModel over the test's steps, and the selection
                // handler is attached; UnBind detaches it.
                _view.RadTreeListView.ItemsSource = new ListViewModel(_currentTest.Steps, _currentTest);
                _view.RadTreeListView.SelectionChanged += new EventHandler<SelectionChangeEventArgs>(RadTreeListView_SelectionChanged);

                ArtOfTest.WebAii.Design.ProjectModel.Project project = test.Project;
                if (project != null)
                {
                    // Quick-run timeouts come from the project's user settings.
                    _debugSettings.ClientReadyTimeout = project.UserSettings.QuickExecutionClientReadyTimeout;
                    _debugSettings.ElementWaitTimeout = project.UserSettings.QuickExecutionElementWaitTimeout;
                }
            }
        }

        private void UnBind()
        {
            // The old ListViewModel is disposed before the tree lets go of it.
            if (_view.RadTreeListView.ItemsSource is ListViewModel)
            {
                (_view.RadTreeListView.ItemsSource as ListViewModel).Dispose();
            }

            _view.RadTreeListView.ItemsSource = null;
            // Removing a newly created delegate works because delegates compare by target and
            // method.
            _view.RadTreeListView.SelectionChanged -= new EventHandler<SelectionChangeEventArgs>(RadTreeListView_SelectionChanged);

            UndoRedoHelper.ClearUndoList(_view);
            UndoRedoHelper.ClearRedoList(_view);

            // Commands re-query their enabled state after the undo lists are cleared.
            CommandManager.InvalidateRequerySuggested();

            if (_currentTest != null)
            {
                _currentTest.AutomationStepSelected -= _currentTest_AutomationStepSelected;
            }

            _currentTest = null;

            _view.ResultsVisible = false;

            // Any design-time run still going is shut down.
            DesignTimeExecution.EnsureShutDown(true);
        }

        private void ViewResults()
        {
            // Nothing is shown until a run or compile error has stored a result.
            if (_masterResult == null)
                return;

            TextViewer2 textViewer = new TextViewer2(_masterResult.Message, "Test Log", false);
            if (textViewer == null)
                return;

            ModalWindow.Show(textViewer, 800, 600, null, null);
        }

        private void ClearResults()
        {
            _view.ResultsVisible = false;

            _masterResult = null;

            // The drop-down is emptied, and every row gets the not-run text and glyph with its
            // result cleared.
            WpfControls.ComboBox dataDropDown = _view.ResultsPanel.FindName("dataDropDown") as WpfControls.ComboBox;
            dataDropDown.Items.Clear();

            foreach (StepViewModel viewModel in GetRootListViewModel().DepthFirstRecursion())
            {
                viewModel.ErrorText = StepNotRunText;
                viewModel.ResultGlyph = NotRunImage;
                viewModel.Result = null;
            }

            // forcing the GC cleanup.
            GC.Collect();
        }

        private void ApplyResult(TestResult result)
        {
            _view.ResultsVisible = true;

            // The panel is made visible even for a result from another test, whose data is then
            // ignored; ids compare as strings without regard to case.
            if (_currentTest == null || !result.TestId.Equals(_currentTest.UniqueId.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            _view.ResultsPanel.Dispatcher.Invoke((Action)delegate()
            {
                WpfControls.ComboBox dataDropDown = _view.ResultsPanel.FindName("dataDropDown") as WpfControls.ComboBox;

                // A data-driven result fills the drop-down with its iterations and shows the first
                // one. Otherwise the summary and step glyphs are set directly.
                if (result.IsDataDrivenResult)
                {
                    dataDropDown.Visibility = Visibility.Visible;
                    dataDropDown.Items.Clear();

                    foreach (DataIterationResult data in result.DataIterationResults)
                    {
                        dataDropDown.Items.Add(data);
                    }

                    //Default to first data set
                    if (result.DataIterationResults.Count > 0)
                    {
                        SetDataIterationInfo(dataDropDown, result.DataIterationResults[0]);
                    }
                }
                else
                {
                    UpdateResultSummary(result);
                    ApplyPerStepResult(result, GetRootListViewModel());

                    dataDropDown.Visibility = Visibility.Collapsed;

                    // so that databind variables are known before Call Test As step custom editor is loaded
                    _currentExecutionType = ExecutionType.QuickExecution;
                }
            },
                                           new object[] { });

            _masterResult = result;
        }

        /// <summary>
        /// Matches each non-dependent row to a step result by RunTimeId. Logical results descend
        /// into the taken branch recursively.
        /// </summary>
        private void ApplyPerStepResult(TestResult result, ListViewModel list)
        {
            foreach (StepViewModel step in list)
            {
                if (!step.IsEmptyStep && step.StepViewModelType != StepViewModelType.DependentBranch)
                {
                    AutomationStepResult stepResult = null;
                    if (result.StepResults.Count > 0)
                    {
                        stepResult = result.StepResults.Where(x => x.RunTimeStepId == step.AutomationStep.RunTimeId).FirstOrDefault();
                    }

                    if (stepResult != null)
                    {
                        // A failure stores the result on the row, with its parent, for the debug
                        // and bug commands. The error text comes from the exception except for
                        // logical results.
                        if (stepResult.ResultType == ResultType.Fail)
                        {
                            stepResult.ParentTestResult = result;
                            step.Result = stepResult;

                            if (!(stepResult is LogicalStepResult) && stepResult.Exception != null)
                            {
                                step.ErrorText = stepResult.Exception.FriendlyMessage();
                            }

                            step.ResultGlyph = FailImage;
                        }
                        else if (stepResult.ResultType == ResultType.Pass)
                        {
                            step.ErrorText = StepPassedText;
                            step.ResultGlyph = PassImage;

                            // A recapture pass replaces the stored image with the captured state,
                            // then deletes the state's disk resources, disposes it and marks the
                            // test dirty.
                            if (_currentExecutionType == ExecutionType.Recapture && !step.AutomationStep.AutoStep.DontUseDomState && stepResult.State != null)
                            {
                                AutomationStep aStep = step.AutomationStep as AutomationStep;
                                aStep.RemoveImageState();
                                aStep.AddImageState(stepResult.State);

                                stepResult.State.RemoveDiskResources();
                                stepResult.State.Dispose();
                                step.ReloadImage();
                                _currentTest.SetTestDirty();
                            }
                        }
                    }
                    else
                    {
                        // A row with no matching result shows not run.
                        step.ResultGlyph = NotRunImage;
                        step.ErrorText = StepNotRunText;
                    }

                    if (stepResult is LogicalStepResult && step.StepViewModelType == StepViewModelType.PrimaryBranch)
                    {
                        LogicalStepResult logicalStepResult = stepResult as LogicalStepResult;

                        BitmapSource glyph;
                        string details;
                        // BranchTaken -1 with a result that ran gives the fail glyph to branches;
                        // otherwise not-run glyphs with the logic details.
                        if (logicalStepResult.BranchTaken == -1 && stepResult.ResultType != ResultType.NotRun)
                        {
                            glyph = FailImage;
                            details = logicalStepResult.LogicDetails;
                            details = string.Empty;
                        }
                        else
                        {
                            glyph = NotRunImage;
                            details = logicalStepResult.LogicDetails;
                        }

                        // The primary branch is added to its dependents. For branches 0, 1, 2 with
                        // BranchTaken 1, branch 1 gets the inner result and its children, while 0
                        // and 2 get the other glyph and text.
                        Dictionary<LogicalBranchData, StepViewModel> allBranches = new Dictionary<LogicalBranchData, StepViewModel>(step.DependentBranches);
                        allBranches.Add(step.BranchData, step);

                        foreach (KeyValuePair<LogicalBranchData, StepViewModel> dependentBranch in allBranches)
                        {
                            if (dependentBranch.Key.Branch == logicalStepResult.BranchTaken)
                            {
                                dependentBranch.Value.ErrorText = StepPassedText;

                                // The taken branch's glyph follows the inner result's outcome; any
                                // other outcome leaves it unchanged.
                                switch ((logicalStepResult.InnerResult).Result)
                                {
                                    case ResultType.Fail:
                                        dependentBranch.Value.ResultGlyph = FailImage;
                                        break;
                                    case ResultType.Pass:
                                        dependentBranch.Value.ResultGlyph = PassImage;
                                        break;
                                    case ResultType.NotRun:
                                        dependentBranch.Value.ResultGlyph = NotRunImage;
                                        break;
                                    default:
                                        break;
                                }

                                ApplyPerStepResult(logicalStepResult.InnerResult, dependentBranch.Value.Items);
                            }
                            else
                            {
                                dependentBranch.Value.ErrorText = details;
                                dependentBranch.Value.ResultGlyph = glyph;
                            }
                        }
                    }
                    // when call test as step completes, update the primary storyboard based on results of the inner test
                    else if (_currentExecutionType == ExecutionType.Recapture && stepResult != null && stepResult.ResultType == ResultType.Pass
                        && stepResult is TestAsStepResult)
                    {
                        // A passed call-test step during recapture finds the called test among
                        // loaded tests by id and updates its images recursively.
                        TestAsStepResult tasResult = stepResult as TestAsStepResult;

                        ExecuteTestActionDescriptor etDesc = step.AutomationStep.AutoStep as ExecuteTestActionDescriptor;
                        Test testSource = Orchestrator.Current.Project.LoadedTests.FirstOrDefault(t => t.UniqueId == etDesc.TestUniqueId && t is Test) as Test;

                        if (testSource != null)
                        {
                            RecursiveUpdateOfStoryboardImages(tasResult.TestResult, testSource);
                        }
                    }
                }
            }
        }

        private void RecursiveUpdateOfStoryboardImages(TestResult result, Test testSource)
        {
            // Each passed result is matched to a top-level step of testSource by RunTimeId. Nested
            // call steps recurse into their own test; other steps get the new image after the
            // test's resources are loaded.
            foreach (AutomationStepResult stepResult in result.StepResults)
            {
                if (stepResult.ResultType == ResultType.Pass)
                {
                    AutomationStep aStep = testSource.Steps.FirstOrDefault(s => s.RunTimeId == stepResult.RunTimeStepId) as AutomationStep;
                    if (aStep != null)
                    {
                        if (stepResult is TestAsStepResult)
                        {
                            TestAsStepResult tasResult = stepResult as TestAsStepResult;

                            ExecuteTestActionDescriptor etDesc = aStep.AutoStep as ExecuteTestActionDescriptor;
                            Test tasSource = Orchestrator.Current.Project.LoadedTests.FirstOrDefault(t => t.UniqueId == etDesc.TestUniqueId && t is Test) as Test;

                            if (tasSource != null)
                            {
                                RecursiveUpdateOfStoryboardImages(tasResult.TestResult, tasSource);
                            }
                        }
                        else if (!aStep.AutoStep.DontUseDomState && stepResult.State != null)
                        {
                            if (!testSource.Resources.IsLoaded)
                            {
                                testSource.Resources.LoadResources();
                            }

                            aStep.RemoveImageState();
                            aStep.AddImageState(stepResult.State);

                            stepResult.State.RemoveDiskResources();
                            stepResult.State.Dispose();
                            testSource.SetTestDirty();
                        }
                    }
                }
            }
        }

        private void ApplyTestUpdates(ArtOfTest.WebAii.Design.Execution.TestUpdatePackage updatePackage)
        {
            // The updates dialog appears only when the package holds at least one update.
            if (updatePackage != null && updatePackage.Updates.Count > 0)
            {
                updatePackage.Initialize(_currentTest.Project);
                ExecutionUpdates ui = new ExecutionUpdates(updatePackage);

                ModalWindow.Show(ui, null, null);
            }
        }

        private void ExecuteScenario(ExecutionType exeType, bool debuggerEnabled, IntPtr existingBrowserHandle, IList<StepViewModel> selectedExecutionSteps)
        {
            if (_container == null)
                return;

            // Old results are cleared, and the run type and debugger switch are recorded before
            // the container is asked for run choices.
            ClearResults();

            _currentExecutionType = exeType;
            _debuggerOptions.IsEnabled = debuggerEnabled;

            QuickExecutionInfo info = _container.GetQuickExecutionInfo();

            if (_currentExecutionType == ExecutionType.Recapture)
            {
                // Recapture asks for confirmation first and mentions logical steps when any row is
                // not a standard step.
                bool hasLogicalSteps = GetRootListViewModel().DepthFirstRecursion().Any(delegate(StepViewModel s) { return s.StepViewModelType != StepViewModelType.Standard; });
                string message = string.Format("Test Studio will now execute your testcase while capturing the storyboard images from the browser.{0}",
                    hasLogicalSteps ? " Because this test contains logical steps, some steps may not be executed during execution." : string.Empty);
                if (MessageBoxes.ShowDialog(message, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) != DialogResult.OK)
                {
                    return;
                }
            }

            if (_currentTest.TestType == ArtOfTest.Common.Design.Extensibility.TestType.Web)
            {
                if (_currentExecutionType == ExecutionType.RunToStepExecution
                    || _currentExecutionType == ExecutionType.RunFromStepExecution
                    || _currentExecutionType == ExecutionType.RunSelectedExecution)
                {
                    // Partial web runs force the browser: Silverlight out-of-browser when the app
                    // records locally, otherwise Internet Explorer.
                    info.Browser = (_currentTest.IsSilverlightApp && _currentTest.SilverlightAppRecordLocal) ? BrowserType.SilverlightOutOfBrowser : BrowserType.InternetExplorer;
                }
            }

            Project proj = _currentTest.Project;

            _debugSettings.AnnotateExecution = info.UseAnnotation;
            _debugSettings.Web.DefaultBrowser = info.Browser;
            _debugSettings.Web.SilverlightApplicationPath = info.SilverlightApplicationPath;

            if (_debugSettings.AnnotateExecution)
            {
                // An execution delay applies only with annotation; otherwise it is 0.
                _debugSettings.ExecutionDelay = info.ExecutionDelay;
            }
            else
            {
                _debugSettings.ExecutionDelay = 0;
            }

            _debugSettings.Web.UseHttpProxy = Orchestrator.Current.ActiveSettings.UseHttpProxy;

            // Test Explorer maintains a "last" Base Url
            if (Orchestrator.Current.ActiveSettings.RecorderBaseUrl != null)
            {
                // A null base URL keeps the previous value, while an empty one is copied.
                _debugSettings.Web.BaseUrl = Orchestrator.Current.ActiveSettings.RecorderBaseUrl;
            }

            if (_currentTest.TestType == ArtOfTest.Common.Design.Extensibility.TestType.Wpf && _currentTest.UseDefaultWpfAppPath)
            {
                // WPF tests using the default app path take the expanded path from the active
                // settings.
                _debugSettings.Wpf.DefaultApplicationPath = Orchestrator.Current.ActiveSettings.ExpandedDefaultWpfAppPath;
            }

            _debugSettings.Web.SilverlightConnectTimeout = proj.UserSettings.SilverlightConnectTimeout;

            DesignTimeExecutionParams qp = null;
            // Parameters by run type. Run-from uses the first step and the existing window, run-to
            // the last step and browser type, and run-selected the first and last steps with the
            // window; anything else runs the whole test with the debugger options.
            if (_currentExecutionType == ExecutionType.RunFromStepExecution)
            {
                qp = DesignTimeExecutionParams.CreateNewRunFromHereParams(selectedExecutionSteps.First().AutomationStep, _debugSettings, existingBrowserHandle, false);
            }
            else if (_currentExecutionType == ExecutionType.RunToStepExecution)
            {
                qp = DesignTimeExecutionParams.CreateNewRunToHereParams(selectedExecutionSteps.Last().AutomationStep, _debugSettings, info.Browser);
            }
            else if (_currentExecutionType == ExecutionType.RunSelectedExecution)
            {
                qp = DesignTimeExecutionParams.CreateNewRunSelectedParams(
                    selectedExecutionSteps.First().AutomationStep, selectedExecutionSteps.Last().AutomationStep,
                    _debugSettings, existingBrowserHandle, false);
            }
            else
            {
                qp = DesignTimeExecutionParams.CreateNew(_currentTest, _debugSettings, _debuggerOptions, _currentExecutionType);
            }

            qp.BugConfiguration = new BugConfigurationSet(proj.UserSettings);

            // A non-manual test runs on the calling thread. A manual one is marked in execution
            // first and runs on a lowest-priority thread.
            if (!qp.Test.IsManual)
            {
                ExecuteTest(qp);
            }
            else
            {
                //Clearing of the observablecollection will cause the collection to get disposed after just resulting in empty
                //step lists. Do it on a new thread.
                SetInExecution(true);
                new Thread(new ParameterizedThreadStart(
                    delegate(object x)
                    {
                        ExecuteTest(qp);
                    }
                ))
                { Priority = ThreadPriority.Lowest }.Start();
            }
        }

        private void ExecuteTest(DesignTimeExecutionParams qp)
        {
            // The run reports back through completion, error and browser-launch callbacks, and the
            // in-execution flag is set after Execute returns.
            DesignTimeExecution.Execute(qp,
                                       OnQuickExecutionCompleted,
                                       OnQuickExecutionError,
                                       BrowserLaunched
                                       );

            SetInExecution(true);
        }

        /// <summary>
        /// Sets whether a run is in progress and tells the listeners of IsInExecutionChanged when it changes.
        /// </summary>
        private void SetInExecution(bool inExecution)
        {
            // Setting the same value again raises nothing: a manual run sets true twice and
            // listeners see a single change.
            if (_inExecution == inExecution)
                return;

            _inExecution = inExecution;
            Action<bool> handler = IsInExecutionChanged;
            if (handler != null)
                handler(inExecution);
        }

        /// <summary>
        /// The steps' commands (run to here, set as verification, remove, ...) ask their CanExecute again.
        /// </summary>
        public void UpdateStepsFunctions()
        {
            CommandManager.InvalidateRequerySuggested();
        }

        private void OnQuickExecutionCompleted(TestCompletedEventArgs e)
        {
            // Completion is queued onto the results panel's dispatcher with displayResults true.
            _view.ResultsPanel.Dispatcher.BeginInvoke(new TestExecutionCompleted(OnTestExecutionCompleted), e.Result, true);
        }

        private void OnQuickExecutionError(ExecutionErrorEventArgs e)
        {
            if (_currentTest == null)
                return;

            // The error becomes a failed result with an abort message. Execution is shut down and
            // the normal completion path is taken with no update package.
            TestResult result = new TestResult(_currentTest);

            result.AppendMessage("Error encountered during execution.");
            result.AppendSeparatorLine();
            result.AppendMessage(e.Error);
            result.AppendSeparatorLine();
            result.AppendMessage("Aborting....");
            result.Result = ResultType.Fail;
            DesignTimeExecution.EnsureShutDown(true);

            OnQuickExecutionCompleted(new TestCompletedEventArgs(new ExecutionReturnValues(result, null, new IntPtr[] { }, _currentTest.TestType)));
        }

        private void OnTestExecutionCompleted(ExecutionReturnValues retValues, bool displayResults)
        {
            // The flag is cleared first, even when no result came back.
            SetInExecution(false);
            TestResult result = retValues.TestResult;

            if (result != null)
            {
                if (displayResults)
                {

                    // A pass logs a one-time metric. A failure logs its exception only when the
                    // one-time fail metric reports true, using the result message or a fixed text
                    // when no exception exists.
                    if (result.Result == ResultType.Pass)
                    {
                        MetricsMap.LogOneTimeFeatureUse("FirstTestResult.Pass", null);
                    }
                    else if (result.Result == ResultType.Fail && MetricsMap.LogOneTimeFeatureUse("FirstTestResult.Fail", null))
                    {
                        Exception ex = result.FailureException;
                        if (ex == null)
                        {
                            string message = string.IsNullOrEmpty(result.Message) ? "Unable to determine failure reason." : result.Message;
                            ex = new Exception(message);
                        }

                        MetricsMap.LogMetricException("FirstTestResult.Fail", ex);
                    }

                    // Results are applied only for run types other than manual and Visual Studio
                    // execution.
                    if (_currentExecutionType != ExecutionType.ManualExecution && _currentExecutionType != ExecutionType.VisualStudioExecution)
                    {
                        ApplyResult(result);

                        ApplyTestUpdates(retValues.UpdatePackage);

                        //This situtation means that the test being executed was a manual one and may require
                        //the results of the test execution be stored.
                        if (result.IsManualResult)
                        {
                            // Manual results can be filed into run results of manual test lists
                            // that contain this test. On Yes with a selection, the result is
                            // added, the summary regenerated and saved, and a standalone host is
                            // notified and set to view index 3.
                            List<TestListNode> manualTestLists =
                                Orchestrator.Current.Project.RootNode.TestLists.TestListNodes
                                .Where(x => x.TestList.ListType == TestListType.Manual && ArtOfTest.WebAii.Design.Utils.Contains(x.Tests, _currentTest)).ToList();

                            if (manualTestLists.Count > 0)
                            {
                                List<RunResultNode> resultNodes =
                                            Orchestrator.Current.Project.RootNode.Results.ResultNodes
                                            .Where(rr => ArtOfTest.WebAii.Design.Utils.Contains(manualTestLists, rr.RunResult.TestListId)).ToList();

                                if (resultNodes.Count > 0)
                                {

                                    RunResultSelector ui = new RunResultSelector(true);
                                    ui.Load(resultNodes);


                                    if (ModalWindow.Show(ui, 800, 600, null, null) == DialogResult.Yes)
                                    {
                                        if (ui.SelectedResult != null)
                                        {
                                            ui.SelectedResult.TestResults.Add(result);
                                            ui.SelectedResult.GenerateResultSummary();
                                            ui.SelectedResultNode.SaveFile();
                                            ArtOfTest.WebAii.Design.ProjectModel.StandaloneHost host = Orchestrator.Current.UIProject as ArtOfTest.WebAii.Design.ProjectModel.StandaloneHost;
                                            if (host != null)
                                            {
                                                host.FireRunResultChanged(ui.SelectedResultNode);
                                                host.ResultViewer.Scheduler.ActiveViewDefinitionIndex = 3;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }

        private void BrowserLaunched(ArtOfTest.Common.IAutomationHost host, string error)
        {
            // A launched browser is brought to the front and focused.
            if (host is Browser)
            {
                (host as Browser).Window.SetActive();
                (host as Browser).Window.SetFocus();
            }

            // The status shows whether the recorder attached, and launch errors are also traced.
            if (string.IsNullOrEmpty(error))
            {
                if (Orchestrator.Current != null && Orchestrator.Current.UIProject != null)
                    Orchestrator.Current.UIProject.SetHostStatus("Recorder is attached. You can continue recording now...", false);
            }
            else
            {
                if (Orchestrator.Current != null && Orchestrator.Current.UIProject != null)
                    Orchestrator.Current.UIProject.SetHostStatus("Unable to launch recorder. Please see log (Help Tab) for more information.", false);

                ArtOfTest.Common.TraceInfo.TestStudio.WriteLine("Error launching the recorder. Error : " + error);
            }

            // The how-to panel is hidden on the view's thread, invoking synchronously when called
            // from another thread.
            if (((DependencyObject)_view).Dispatcher.CheckAccess())
            {
                _view.HideHowToPanel();
            }
            else
            {
                ((DependencyObject)_view).Dispatcher.Invoke(new Action(delegate() { _view.HideHowToPanel(); }), new object[] { });
            }
        }

        private void StopExecution()
        {
           // After aborting, completion runs with an empty result and displayResults false, so
           // only the in-execution flag is reset.
           DesignTimeExecution.Abort();
           _view.ResultsPanel.Dispatcher.BeginInvoke(new TestExecutionCompleted(OnTestExecutionCompleted), new ExecutionReturnValues(new TestResult(), null, new IntPtr[] { }, _currentTest.TestType), false);
        }

        private Point GetPosition(Visual relativeTo)
        {
            // The cursor's screen position is converted into relativeTo's coordinates; with no
            // visual, screen coordinates are returned.
            POINT point;
            point = new POINT();
            point.x = System.Windows.Forms.Cursor.Position.X; point.y = System.Windows.Forms.Cursor.Position.Y;

            if (relativeTo == null)
                return new Point((double)point.x, (double)point.y);

            return relativeTo.PointFromScreen(new Point((double)point.x, (double)point.y));
        }

        private void treeList_OnDropQuery(object sender, DragDropQueryEventArgs e)
        {
            // Each query also auto-scrolls when the cursor is near the edges of the grid's scroll
            // viewer.
            GridViewScrollViewer sv = _view.RadTreeListView.ChildrenOfType<GridViewScrollViewer>().FirstOrDefault();
            Point currentPoint = GetPosition(sv);
            ScrollIntoView(currentPoint);

            // A drag may start only from a contiguous selection.
            if (e.Options.Status == DragStatus.DragQuery)
            {
                FlatListViewModel viewModel = new FlatListViewModel(_view.RadTreeListView.SelectedItems);
                if (!viewModel.AreStepsContiguous)
                {
                    e.QueryResult = false;
                    return;
                }
            }

            if (e.Options.Status == DragStatus.DropDestinationQuery)
            {
                // The dragged set includes both halves of each logical step: a primary's
                // dependents and a dependent's primary.
                List<StepViewModel> stepsBeingDragged = new List<StepViewModel>();
                stepsBeingDragged.AddRange(_view.RadTreeListView.SelectedItems.Cast<StepViewModel>());

                foreach (StepViewModel viewModel in _view.RadTreeListView.SelectedItems)
                {
                    if (viewModel.StepViewModelType == StepViewModelType.PrimaryBranch)
                    {
                        stepsBeingDragged.AddRange(viewModel.DependentBranches.Values);
                    }
                    else if (viewModel.StepViewModelType == StepViewModelType.DependentBranch)
                    {
                        stepsBeingDragged.Add(viewModel.PrimaryBranch);
                    }

                    // Any drag that includes the empty step is refused.
                    if (viewModel.IsEmptyStep)
                    {
                        e.QueryResult = false;
                        return;
                    }
                }

                FlatListViewModel selectedSteps = new FlatListViewModel(stepsBeingDragged);
                GridViewRow row = e.Options.Destination as GridViewRow;
                if (row != null)
                {
                    StepViewModel dropOnto = row.Item as StepViewModel;
                    TreeListViewDropPosition position = (TreeListViewDropPosition)row.GetValue(RadTreeListView.DropPositionProperty);

                    if (!(e.Options.Payload is List<AutomationDescriptor>))
                    {
                        FlatListViewModel selectedItems = new FlatListViewModel(_view.RadTreeListView.SelectedItems);
                        foreach (StepViewModel item in selectedItems)
                        {
                            //Preventing an entire primary branch steps from being dragged, when the primary has already been selected.
                            if (item.StepViewModelType == StepViewModelType.DependentBranch &&
                                selectedSteps.Contains(item) && !selectedItems.Contains(item.PrimaryBranch))
                            {
                                e.QueryResult = false;
                                return;
                            }
                        }
                    }

                    //Prevent all the edge cases involving drag operations.
                    if ((dropOnto.StepViewModelType == StepViewModelType.DependentBranch &&
                        position == TreeListViewDropPosition.Before) ||
                       (dropOnto.StepViewModelType == StepViewModelType.PrimaryBranch &&
                        position == TreeListViewDropPosition.After))
                    {
                        e.QueryResult = false;
                        return;
                    }

                    // Steps cannot be dropped into their own subtree.
                    if (dropOnto.IsParentInList(selectedSteps))
                    {
                        e.QueryResult = false;
                        return;
                    }

                    // A lone dependent branch may be dropped only as part of a multi-drag list
                    // item.
                    if (_view.RadTreeListView.SelectedItems.Count == 1 && (_view.RadTreeListView.SelectedItems[0] as StepViewModel).StepViewModelType == StepViewModelType.DependentBranch)
                    {
                        //not an overloaded payload
                        if (!(e.Options.Source is MultiDragListBoxItem))
                        {
                            e.QueryResult = false;
                            return;
                        }
                    }
                }
                else if (stepsBeingDragged.Any(s => s.AutomationStep == _currentTest.Steps.LastOrDefault()))
                {
                    e.QueryResult = false;
                }
            }
        }

        /// <summary>
        /// This method fills the stepList, with the help of recursion.
        /// </summary>
        /// <param name="stepViewModel">The stepViewModel from wich we add the children to the List of StepViewModels</param>
        /// <param name="stepList">The list that is filled with the children of the particular step</param>
        public void FillStepRecursive(StepViewModel stepViewModel, ref List<StepViewModel> stepList)
        {
            // The order is the step, then each dependent branch with its subtree for a primary
            // branch, then the step's own items. Standard steps stop at themselves.
            stepList.Add(stepViewModel);
            if (stepViewModel.StepViewModelType == StepViewModelType.Standard)
                return;

            if (stepViewModel.StepViewModelType == StepViewModelType.PrimaryBranch)
            {
                foreach (StepViewModel innerstep in stepViewModel.DependentBranches.Values)
                {
                    FillStepRecursive(innerstep, ref stepList);
                }
            }

            foreach (StepViewModel innerstep in stepViewModel.Items)
            {
                FillStepRecursive(innerstep, ref stepList);
            }
        }

        /// <summary>
        /// This is called when droping onto the steprecorder tree, query for the last selected control.
        /// </summary>
        public void treeList_OnDropInfo(object sender, DragDropEventArgs e)
        {
            if (e == null || e.Options == null)
            {
                return;
            }
            // The tooltip reads like "Drop After Login", with Inside on a standard step shown as
            // After.
            TreeListViewDragCue treeListViewDragCue = e.Options.DragCue as TreeListViewDragCue;
            if (treeListViewDragCue != null)
            {
                if (e.Options.Status == DragStatus.DropPossible)
                {
                    GridViewRow row = e.Options.Destination as GridViewRow;
                    if (row != null)
                    {
                        StepViewModel firstStep = row.Item as StepViewModel;
                        TreeListViewDropPosition position = (TreeListViewDropPosition)row.GetValue(RadTreeListView.DropPositionProperty);

                        if (firstStep != null)
                        {
                            if (firstStep.StepViewModelType == StepViewModelType.Standard && position == TreeListViewDropPosition.Inside)
                            {
                                position = TreeListViewDropPosition.After;
                            }

                            treeListViewDragCue.DragTooltipContent = string.Format("Drop {0} {1}", position.ToString(), firstStep.Description);
                        }
                    }
                }
                else if (e.Options.Status == DragStatus.DropImpossible)
                {
                    treeListViewDragCue.DragTooltipContent = string.Empty;
                }
            }


            if (e.Options.Status == DragStatus.DropComplete)
            {
                GridViewRow row = e.Options.Source as GridViewRow;
                // Rows dragged from another test's tree are not handled here.
                if (row != null && row.DataContext is StepViewModel && (row.DataContext as StepViewModel).AutomationStep.OwnerTest != _currentTest)
                {
                    return;
                }

                FlatListViewModel selectedItems = new FlatListViewModel(_view.RadTreeListView.SelectedItems);

                // A manual test with exactly two rows accepts no drop.
                if (_currentTest != null && _currentTest.IsManual && _view.RadTreeListView.Items.Count == 2)
                {
                    return;
                }

                //The collection has already changed (if it's a move) and don't want to attempt to move invalid things.
                GridViewRow dropRow = e.Options.Destination as GridViewRow;
                if (dropRow != null)
                {
                    // Dropping onto a selected row, or onto a dependent of a selected primary, is
                    // ignored unless it comes from a multi-drag item.
                    if (selectedItems.Contains((dropRow).DataContext as StepViewModel)
                        || selectedItems.Contains(((dropRow).DataContext as StepViewModel).PrimaryBranch))
                    {
                        if (!(e.Options.Source is MultiDragListBoxItem))
                        {
                            return;
                        }
                    }
                }

                //Conditions for droping in between primary and dependent branches.
                TreeListViewDropPosition dropPosition = TreeListViewDropPosition.After;
                StepViewModel stepToReference = null;
                if (dropRow != null)
                {
                    dropPosition = (TreeListViewDropPosition)dropRow.GetValue(RadTreeListView.DropPositionProperty);
                    stepToReference = dropRow.Item as StepViewModel;
                }


                // With no drop row, the reference is the last row, or the second-to-last in a
                // manual test. A drop onto a manual test's last row is also moved to the
                // second-to-last row.
                if (stepToReference == null && _view.RadTreeListView.Items.Count > 1)
                {
                    if (_currentTest != null && _currentTest.IsManual)
                    {
                        stepToReference = _view.RadTreeListView.Items[_view.RadTreeListView.Items.Count - 2] as StepViewModel;
                    }
                    else
                    {
                        stepToReference = _view.RadTreeListView.Items[_view.RadTreeListView.Items.Count - 1] as StepViewModel;
                    }
                }
                else if (_currentTest != null && _currentTest.IsManual && _view.RadTreeListView.Items.IndexOf(stepToReference) == _view.RadTreeListView.Items.Count - 1)
                {
                    stepToReference = _view.RadTreeListView.Items[_view.RadTreeListView.Items.Count - 2] as StepViewModel;
                }

                List<StepViewModel> selectedList;

                // Dropping onto a non-standard step inside a dragged subtree is ignored unless it
                // comes from a multi-drag item.
                foreach (StepViewModel item in selectedItems)
                {
                    selectedList = new List<StepViewModel>();
                    FillStepRecursive(item, ref selectedList);
                    if (selectedList.Contains(stepToReference) && stepToReference != null &&
                        stepToReference.StepViewModelType != StepViewModelType.Standard && !(e.Options.Source is MultiDragListBoxItem))
                    {
                        //we select a child step and position it in a drag/drop
                        return;
                    }
                }


                // A descriptor payload becomes new steps; a row source becomes an undoable move.
                if (e.Options.Payload is List<AutomationDescriptor>)
                {
                    AddEmptyStepList(e.Options.Payload as List<AutomationDescriptor>, dropPosition, stepToReference);
                }
                else if (e.Options.Source is GridViewRow)
                {
                    //This is a move, will notify the visualizer without doing an actual move
                    MoveSteps(selectedItems, dropPosition, stepToReference, true);

                    SetCurrentItem();

                    _view.RadTreeListView.Dispatcher.BeginInvoke((Action)delegate()
                    {
                        //In principle this should auto jump to the last step in the tree but due to a timing issue in the framework
                        //it sometimes puts the cell slightly off screen.
                        //have to send it to back of queue with lambda as an argument else this will always execute before the above LastOrDefault
                        object itemSource = (_view.RadTreeListView.ItemsSource as System.Collections.IList)[(_view.RadTreeListView.ItemsSource as System.Collections.IList).Count - 1];
                        _view.RadTreeListView.CurrentCellInfo = new GridViewCellInfo(itemSource, _view.RadTreeListView.Columns[0]);
                    });

                    //refocus so that we can edit the step
                    _view.RadTreeListView.Focus();
                }

                // When the drag cue carries a Tag, the step builder's selection is cleared after
                // the drop.
                if (Orchestrator.Current.StepBuilder != null && e.Options.DragCue != null && (e.Options.DragCue as TreeListViewDragCue).Tag != null)
                {
                    Orchestrator.Current.StepBuilder.ClearSelection();
                    _view.RadTreeListView.Focus();
                }

            }
        }

        /// <summary>
        /// 40-pixel bands at each edge scroll up to 20 pixels per query, scaled by depth. A cursor
        /// 10 pixels below the top scrolls up 20 × 30 / 40 = 15.
        /// </summary>
        private void ScrollIntoView(Point currentDragPoint)
        {
            IEnumerable<ScrollViewer> scrollViewers = _view.RadTreeListView.ChildrenOfType<ScrollViewer>();
            if (scrollViewers != null && scrollViewers.Count() > 0)
            {
                ScrollViewer scrollViewer = scrollViewers.First();
                WpfControls.UserControl root = scrollViewer.ParentOfType<WpfControls.UserControl>();
                if (root != null)
                {
                    GeneralTransform tranform = scrollViewer.TransformToVisual(root);
                    Point topLeftOfList = tranform.Transform(new Point(0, 0));

                    Point currentDragPointRelativeLocation = new Point(currentDragPoint.X - topLeftOfList.X, currentDragPoint.Y - topLeftOfList.Y);

                    //If above the region of start scrolldrag.
                    if (currentDragPointRelativeLocation.Y > 0 && currentDragPointRelativeLocation.Y < 40)
                    {
                        scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - ((20d) * ((40d - currentDragPointRelativeLocation.Y) / 40d)));
                    }

                    //If above the region of end scrolldrag.
                    if (currentDragPointRelativeLocation.Y > scrollViewer.ActualHeight - 40 && currentDragPointRelativeLocation.Y < scrollViewer.ActualHeight)
                    {
                        scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + ((20d) * ((40d - (scrollViewer.ActualHeight - currentDragPointRelativeLocation.Y)) / 40d)));
                    }

                    //If above the region of start scrolldrag.
                    if (currentDragPointRelativeLocation.X > 0 && currentDragPointRelativeLocation.X < 40)
                    {
                        scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - ((20d) * ((40d - currentDragPointRelativeLocation.X) / 40d)));
                    }

                    //If above the region of end scrolldrag.
                    if (currentDragPointRelativeLocation.X > scrollViewer.ActualWidth - 40 && currentDragPointRelativeLocation.X < scrollViewer.ActualWidth)
                    {
                        scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset + ((20d) * ((40d - (scrollViewer.ActualWidth - currentDragPointRelativeLocation.X)) / 40d)));
                    }
                }
            }
        }

        private void _currentTest_AutomationStepSelected(object sender, AutomationStepSelectedEventArgs e)
        {
            // Selection coming from the test is applied unless this controller is the one
            // announcing it.
            if (_disableSelectionPropogation == false)
            {
                _view.RadTreeListView.SelectedItem = e.SelectedStep;
            }
        }

        private void RadTreeListView_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            if (shouldIgnoreSelectionChange)
            {
                return;
            }

            if (e.AddedItems.Count > 0)
            {
                // Only the newest selected step is watched; the previous one is unsubscribed.
                if (prevSelectedItem != null && !prevSelectedItem.IsEmptyStep)
                {
                    prevSelectedItem.AutomationStep.PropertyChanged -= AutomationStep_PropertyChanged;
                }

                Orchestrator.Current.ElementsExplorer.ResetErrorStyles();

                StepViewModel step = e.AddedItems[0] as StepViewModel;
                prevSelectedItem = step;

                if (prevSelectedItem.IsEmptyStep == false)
                {
                    prevSelectedItem.AutomationStep.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(AutomationStep_PropertyChanged);

                    // The selection is announced to the orchestrator and the test, with the echo
                    // suppressed.
                    Orchestrator.Current.OnAutomationStepSelected(new AutomationStepSelectedEventArgs(step));
                    _disableSelectionPropogation = true;
                    _currentTest.OnAutomationStepSelected(step);
                    _disableSelectionPropogation = false;

                    if (_selectionHighlighting)
                    {
                        // With highlighting on, the first bound element is highlighted on the
                        // surface.
                        ElementDescriptor boundElement = step.AutomationStep.AutoStep.ElementDescriptors.Values.FirstOrDefault();
                        if (boundElement != null)
                        {
                            Orchestrator.Current.HighlightElementOnSurface(boundElement);
                        }
                    }
                }
            }
        }

        private void AutomationStep_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Update the headers the first time a step is changed from Empty to Empty
            if ("AutoStep".Equals(e.PropertyName))
            {
                Orchestrator.Current.OnAutomationStepSelected(new AutomationStepSelectedEventArgs(prevSelectedItem));
                LoadCustomEditor(prevSelectedItem);
            }

            _currentTest.SetTestDirty();
        }

        private ListViewModel GetRootListViewModel()
        {
            return this._view.RadTreeListView.ItemsSource as ListViewModel;
        }

        /// <summary>
        /// Breaks the FlatListViewModel into a collection of StepData.
        /// </summary>
        private IEnumerable<StepData> ParseFlatListViewModel(FlatListViewModel flatListViewModel, bool setAsCurrentRecorder, bool removeCodeBehind, bool retrieveCodeBehind, Predicate<StepViewModel> clause)
        {
            // Enumeration is lazy, so positions are computed at enumeration time; callers call
            // ToList before changing the tree.
            foreach (StepViewModel stepViewModel in flatListViewModel)
            {
                if (clause(stepViewModel))
                {
                    yield return GetStepDataFromStepViewModel(stepViewModel, setAsCurrentRecorder, removeCodeBehind, retrieveCodeBehind, true);
                }
            }
        }

        private void SetDataIterationInfo(WpfControls.ComboBox dataDropDown, DataIterationResult result)
        {
            UpdateResultSummary(result.Result);
            SetDataDropDownInfo(dataDropDown, result);
        }

        private void UpdateResultSummary(TestResult testResult)
        {
            // Totals include the inner results of logical steps, recursively. For example, 3 of 4
            // at top level plus an inner 2 of 2 gives "Fail - 5 passed out of total 6 executed."
            int totalPassed = 0;
            int totalExecuted = 0;
            Action<TestResult> childCount = null;

            childCount = delegate(TestResult t)
            {
                if (t != null)
                {
                    totalPassed += t.TotalPassedSteps;
                    totalExecuted += t.ExecutingTestStepCount;
                    IEnumerable<LogicalStepResult> lsrs = t.StepResults.OfType<LogicalStepResult>();

                    foreach (LogicalStepResult lsr in lsrs)
                    {
                        childCount(lsr.InnerResult);
                    }
                }
            };

            childCount(testResult);

            String testResultSummary = string.Format("{0} - {1} passed out of total {2} executed.",
                testResult.Result.ToString(), totalPassed, totalExecuted);

            BitmapSource testResultGlyph;
            switch (testResult.Result)
            {
                case ResultType.Fail:
                    testResultGlyph = TestFailImage;
                    break;
                case ResultType.Pass:
                    testResultGlyph = TestPassImage;
                    break;
                default:
                    testResultGlyph = TestNotRunImage;
                    break;
            }
            // The panel's first image and first text block receive the glyph and summary.
            _view.ResultsPanel.ChildrenOfType<Image>().First().Source = testResultGlyph;
            _view.ResultsPanel.ChildrenOfType<TextBlock>().First().Text = testResultSummary;
        }

        private void SetDataDropDownInfo(WpfControls.ComboBox dataDropDown, DataIterationResult result)
        {
            // Every row is reset before the chosen iteration's results are applied.
            foreach (StepViewModel viewModel in GetRootListViewModel().DepthFirstRecursion())
            {
                viewModel.ErrorText = StepNotRunText;
                viewModel.ResultGlyph = NotRunImage;
                viewModel.Result = null;
            }

            dataDropDown.SelectedItem = result;
            ApplyPerStepResult(result.Result, GetRootListViewModel());

            // so that databind variables are known before Call Test As step custom editor is loaded
            _currentExecutionType = ExecutionType.QuickExecution;
        }

        private void OnAutomationStepCodeEvent(AutomationStepCodeEventType codeEvent, StepViewModel step)
        {
            Orchestrator.Current.OnAutomationStepCodeEvent(new AutomationStepCodeEventArg(step, _currentTest, codeEvent));
        }

        private void OnAutomationStepEdit(StepViewModel step)
        {
            // Non-action steps raise an edit event, and coded actions jump to their code; uncoded
            // actions do nothing.
            if (step.AutomationStep.AutoStep.StepType != AutomationDescriptorType.Action)
            {
                Orchestrator.Current.OnAutomationStepEdit(new AutomationStepSelectedEventArgs(step));
            }
            else
            {
                if (step.AutomationStep.StepState == AutomationStepState.Coded)
                {
                    OnAutomationStepCodeEvent(AutomationStepCodeEventType.GotoCodedStep, step);
                }
            }
        }

        /// <summary>
        /// Turns "relativeLocation of step" into a data index in the owning step list plus a
        /// view-index path from the root. For example, After a root step at row 2 gives [3], and
        /// Before row 1 inside root row 4 gives [4,1].
        /// </summary>
        private void GetDataAndViewIndices(out int dataIndex, ref List<int> viewIndices, TreeListViewDropPosition relativeLocation, StepViewModel step)
        {
            ListViewModel lastList;
            if (step != null)
            {
                lastList = step.Container;

                //Log step is moved into its primary branch
                if (relativeLocation == TreeListViewDropPosition.Inside)
                {
                    // Inside on a standard step becomes After. Inside a logical step targets the
                    // end of its child list, with the current item cleared so no current row
                    // overrides that position.
                    if (step.StepViewModelType == StepViewModelType.Standard)
                    {
                        relativeLocation = TreeListViewDropPosition.After;
                    }
                    else
                    {
                        _view.RadTreeListView.CurrentItem = null;
                        lastList = step.Items;
                        step = null;
                    }
                }
            }
            else
            {
                lastList = GetRootListViewModel();
            }

            if (step != null)
            {
                dataIndex = lastList.StepList.IndexOf(step.AutomationStep);
            }
            else
            {
                // Without a reference step, the data index is the end of the list's data.
                dataIndex = lastList.StepList.Count;
            }

            //We are inserting relative to a step, this must be calculated differently.
            GetViewIndicesInternal(ref viewIndices, lastList, step);

            // After bumps both the data index and the last view index by one.
            if (step != null && relativeLocation == TreeListViewDropPosition.After)
            {
                dataIndex++; //notice that we do not reassign the parent list.
                viewIndices[viewIndices.Count - 1]++;
            }
        }

        /// <summary>
        /// Builds the path from the bottom up, inserting at the front and recursing to the parent
        /// step until the root. Without a step, it uses the current item's flat row index, Count-1
        /// in a manual test, or Count.
        /// </summary>
        private void GetViewIndicesInternal(ref List<int> viewIndices, ListViewModel list, StepViewModel step)
        {
            if (list == null)
                return;

            if (step == null)
            {
                //get the currentItem.
                StepViewModel currentItem = _view.RadTreeListView.CurrentItem as StepViewModel;

                if (currentItem != null)
                {
                    viewIndices.Insert(0, _view.RadTreeListView.Items.IndexOf(currentItem));
                }
                else if (_currentTest.IsManual && list.Count > 0)
                {
                    viewIndices.Insert(0, list.Count - 1);
                }
                else
                {
                    viewIndices.Insert(0, list.Count);
                }
            }
            else //insert relative to the step
            {
                viewIndices.Insert(0, step.Container.IndexOf(step));
            }

            GetViewIndicesInternal(ref viewIndices, list.Parent != null ? list.Parent.Container : null, list.Parent);
        }

        private ListViewModel GetListViewModelFromStepData(StepData stepData)
        {
            // Walks all but the last index. [4,1] returns root[4].Items, and [2] returns the root.
            ListViewModel listViewModel = GetRootListViewModel();

            foreach (int i in stepData.ViewIndices.Take<int>(stepData.ViewIndices.Count - 1))
            {
                listViewModel = listViewModel[i].Items;
            }

            return listViewModel;
        }

        private StepViewModel GetStepViewModelFromStepData(StepData stepData)
        {
            // The last index picks the row within that list.
            return GetListViewModelFromStepData(stepData)[stepData.ViewIndices.Last<int>()];
        }

        /// <summary>
        /// Used for copy/paste operations.
        /// </summary>
        private StepData GetStepDataFromStepViewModel(StepViewModel stepViewModel)
        {
            bool retrieveCodeBehind = false;
            bool removeCodeBehind = false;
            // Coded steps set both code-behind flags; the automation step itself is not stored.
            if (!stepViewModel.IsEmptyStep && (stepViewModel.AutomationStep.AutoStep as CodedStepDescriptor) != null)
            {
                retrieveCodeBehind = true;
                removeCodeBehind = true;
            }
            return GetStepDataFromStepViewModel(stepViewModel, false, retrieveCodeBehind, removeCodeBehind, false);
        }

        private StepData GetStepDataFromStepViewModel
            (
                StepViewModel stepViewModel,
                bool setAsCurrentRecorder,
                bool removeCodeBehind,
                bool retrieveCodeBehind,
                bool storeAutomationStep
            )
        {
            int dataIndex;
            List<int> viewIndices = new List<int>();
            // Before on the step itself yields the step's own position. An image is kept only when
            // the step is stored and is not the empty step.
            GetDataAndViewIndices(out dataIndex, ref viewIndices, TreeListViewDropPosition.Before, stepViewModel);
            AutomationStep data = (storeAutomationStep) ? stepViewModel.AutomationStep as AutomationStep : null;
            System.IO.MemoryStream image = ((!stepViewModel.IsEmptyStep) && (storeAutomationStep != false)) ? data.GetImage() as System.IO.MemoryStream : null;
            return new StepData(data, dataIndex, viewIndices, setAsCurrentRecorder, image, removeCodeBehind, retrieveCodeBehind, stepViewModel.CustomDescription);
        }

        private void CreateCodeForExistingCodedStep(StepViewModel createdStep, bool positionCodedStep, bool useFoudedNameAsID)
        {
            // The description is trimmed, and the code is sent with a trailing newline;
            // auto-format is on only for empty code.
            Match match = functionDescription.Match(createdStep.AutomationStep.Description);
            if (match.Success && match.Groups.Count > 1)
            {
                createdStep.AutomationStep.Description = match.Groups[1].Value;
            }

            // At this point the AutomationStep.StepState==Coded so we do not need to DeleteStepCode
            string methodBody = (createdStep.AutomationStep.AutoStep as CodedStepDescriptor).Code;
            if (Orchestrator.Current.SKU == DesignSKU.Standalone)
            {
                Orchestrator.Current.UIProject.CodeService.AutoFormat = methodBody.Length == 0;
            }

            Orchestrator.Current.UIProject.AddCodedFunction(_currentTest, createdStep.AutomationStep as AutomationStep,
                methodBody + '\n', positionCodedStep);
            createdStep = RetrieveCommandResponse() as StepViewModel;
            if (Orchestrator.Current.SKU == DesignSKU.Standalone)
            {
                Orchestrator.Current.UIProject.CodeService.AutoFormat = true;
            }
        }

        private string GenerateDataBindVariableName(VerificationDescriptor vd)
        {
            // Collects existing extraction variable names across tests under the project folder.
            // Then friendly names with suffixes are tried, ignoring case: if "Total" and "total1"
            // are taken, the result is "Total2".
            IEnumerable<Test> tests = _currentTest.GetChildTestsRecursively(_currentTest.Project.GetProjectFolder(), true).OfType<Test>();
            List<string> dataBindVariableNames = new List<string>();

            foreach (Test test in tests)
            {
                foreach (AutomationStep step in test.Steps.DepthFirstRecursion())
                {
                    //This statment will never fail since DepthFirstRecursion makes sure that it is an automationstep
                    VerificationDescriptor testVD = step.AutoStep as VerificationDescriptor;

                    if (testVD != null && testVD.StepType == AutomationDescriptorType.Extraction &&
                        !string.IsNullOrEmpty(testVD.DataBindVariableName))
                        dataBindVariableNames.Add(testVD.DataBindVariableName);
                }
            }

            string friendlyName = vd.ElementDescriptors.First().Value.FindExpressionInfo.FriendlyName;

            string potentialName = friendlyName;
            int i = 1;

            while (dataBindVariableNames.Any(str => str.Equals(potentialName, StringComparison.OrdinalIgnoreCase)))
            {
                potentialName = string.Format("{0}{1}", friendlyName, i);
                i++;
            }

            return potentialName;
        }

        private void SetStepOpacity(StepViewModel step, double opacity)
        {
            step.Opacity = opacity;
        }

        /// <summary>
        /// Readjusts the current item to the last step if it is set to null.
        /// </summary>
        private void SetCurrentItem()
        {
            //the current item should always be set to null (for editing reasons).
            if (_view.RadTreeListView.CurrentItem == null && _view.RadTreeListView.ItemsSource != null)
            {
                // A cleared current item falls back to the last root row.
                _view.RadTreeListView.CurrentItem = GetRootListViewModel().LastOrDefault();
            }
        }

        private void StartProcess(string url)
        {
            try
            {
                // With shell execution, which Process.Start uses by default on .NET Framework, the
                // address opens in the default handler.
                Process.Start(url);
            }
            catch (Exception e)
            {
                string message = "Unable to start a browser to open: " + url + "! Error: " + e.Message;
                MessageBoxes.ShowErrorDialog(message, MessageBoxButtons.OK);
            }
        }
        #endregion Methods
    }
    #endregion
}
