using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.UI.TestVisualizer;

namespace Telerik.TestStudio.Wpf
{
    /// <summary>
    /// The WPF package's record view (declared in no file of the first commit; written from the package's callers after
    /// the web package's RecordViewController): the steps view (the code-steps panel with its test explorer, whose
    /// container is the ribbon tab), the storyboard and the local data of the selected WPF test, the coded steps' editor,
    /// and the commands that act on the test: its views, its run (009's test explorer controller runs it) and cut, copy,
    /// paste. The recorder's commands act through the WPF recorder (WpfPkg.Recorder.cs).
    /// </summary>
    internal class RecordViewController : ICodeEditor
    {
        private enum TestViews { Steps, Storyboard, Data };

        private readonly IRecordView _recordView;
        private readonly RibbonTabWrapper _ribbonTab;
        private readonly ICodeStepsPanel _codeStepPanel;
        private readonly TestVisualizer _storyboard;
        private readonly TestDataViewer _data;
        private readonly WindowsHost2 _dataHost;
        private TestViews _currentView = TestViews.Steps;
        private StepViewModel _selectedStep;

        public RecordViewController(IRecordView recordView, RibbonTabWrapper ribbonTab)
        {
            _recordView = recordView;
            _ribbonTab = ribbonTab;
            // The code-steps panel is the first type of its assembly (in the IDE's folder) implementing ICodeStepsPanel,
            // as the web package loads it.
            Type panelType = Assembly.Load("ArtOfTest.WebAii.Design.CodeService").GetTypes().First(t => t.GetInterface(typeof(ICodeStepsPanel).ToString()) != null);
            _codeStepPanel = (ICodeStepsPanel)Activator.CreateInstance(panelType);
            _codeStepPanel.RegisterTestExplorer(new TestExplorer2());
            _codeStepPanel.ShowContext.Click += new RoutedEventHandler(ShowContextChanged);
            _recordView.Container.Content = _codeStepPanel;
            // Quick runs take the annotation and its delay from the ribbon tab.
            _codeStepPanel.Explorer.Controller.RegisterContainer(_ribbonTab);
            InitCodeStepPanel();

            _storyboard = new TestVisualizer();
            _storyboard.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            _storyboard.VerticalContentAlignment = VerticalAlignment.Stretch;
            _data = new TestDataViewer();
            _dataHost = new WindowsHost2();
            _dataHost.Child = _data;
        }

        private Test SelectedTest
        {
            get { return _recordView.SelectedTest as Test; }
        }

        #region ICodeEditor Members

        public object CodeDoc
        {
            get { return _codeStepPanel.Document; }
            set { _codeStepPanel.Document = value; }
        }

        public bool ShowContext
        {
            get { return _codeStepPanel.ShowContext.IsChecked == true; }
        }

        string ICodeEditor.DescriptionText
        {
            set
            {
                _codeStepPanel.Description.Text = value;
                _codeStepPanel.Description.Tag = value;
            }
        }

        string ICodeEditor.RoutineText
        {
            set
            {
                _codeStepPanel.Routine.Text = value;
                _codeStepPanel.Routine.Tag = value;
            }
        }

        /// <summary>
        /// Clears and hides the code editor (on the panel's thread).
        /// </summary>
        public void InitCodeStepPanel()
        {
            System.Windows.Controls.UserControl panel = (System.Windows.Controls.UserControl)_codeStepPanel;
            if (panel.Dispatcher.Thread != Thread.CurrentThread)
            {
                panel.Dispatcher.Invoke(new Action(InitCodeStepPanel));
                return;
            }

            DisableCodeStepPanel();
            _codeStepPanel.EditorVisible = false;
            _recordView.Host.ShowTestCodeFile(null, null);
        }

        void ICodeEditor.UpdateStepId(string oldId, string Id)
        {
            _recordView.SelectedTest.TestView.Controller.ExecuteCommand(TestExplorerCommands.FindStepById, oldId);
            StepViewModel step = _recordView.SelectedTest.TestView.Controller.RetrieveCommandResponse() as StepViewModel;
            step.AutomationStep.Id = Id;
        }

        void ICodeEditor.AttachHandler(TestCodeEvent type, EventHandler eventHandler)
        {
            _codeStepPanel.AttachHandler(type, (RoutedEventHandler)Delegate.CreateDelegate(typeof(RoutedEventHandler), eventHandler.Target, eventHandler.Method));
        }

        void ICodeEditor.AttachHandler(TestCodeEvent type, KeyboardFocusChangedEventHandler routedEventHandler)
        {
            _codeStepPanel.AttachHandler(type, routedEventHandler);
        }

        void ICodeEditor.AttachHandler(TestCodeEvent type, System.Windows.Controls.TextChangedEventHandler textChangedEventHandler)
        {
            _codeStepPanel.AttachHandler(type, textChangedEventHandler);
        }

        void ICodeEditor.DetachHandler(TestCodeEvent type, EventHandler eventHandler)
        {
            _codeStepPanel.DetachHandler(type, (RoutedEventHandler)Delegate.CreateDelegate(typeof(RoutedEventHandler), eventHandler.Target, eventHandler.Method));
        }

        void ICodeEditor.DetachHandler(TestCodeEvent type, KeyboardFocusChangedEventHandler routedEventHandler)
        {
            _codeStepPanel.DetachHandler(type, routedEventHandler);
        }

        void ICodeEditor.DetachHandler(TestCodeEvent type, System.Windows.Controls.TextChangedEventHandler textChangedEventHandler)
        {
            _codeStepPanel.DetachHandler(type, textChangedEventHandler);
        }

        void ICodeEditor.UnloadStep()
        {
            _selectedStep = null;
            _recordView.PropertyGrid.SelectedObject = null;
        }

        void ICodeEditor.Activate()
        {
            SetToolStripVisibilities();
            _codeStepPanel.EditorVisible = true;
            _codeStepPanel.Reparse();
        }

        void ICodeEditor.GotoLine(int lineNumber, int caretOffset)
        {
            _codeStepPanel.GotoLine(lineNumber, caretOffset);
        }

        /// <summary>
        /// The header shows whether the selected test has unsaved changes.
        /// </summary>
        void ICodeEditor.TestPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            TestNode node = sender as TestNode;
            if (node.Test == _recordView.SelectedTest && e.PropertyName == "IsDirty")
            {
                SetView(_currentView);
            }
        }

        void ICodeEditor.DisplayCompilationErrors(ParsedCodeStepsCollection steps, string allErrors, bool nonStepError)
        {
            _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.DisplayCompilationErrors, new object[] { steps, allErrors, nonStepError });
        }

        #endregion

        /// <summary>
        /// The test's views and run, and cut, copy and paste (of steps when the test explorer has the focus, else of the
        /// code).
        /// </summary>
        public void HandleCommand(ICommand command, object commandArgs)
        {
            if (command == Commands.ViewSteps)
            {
                SetView(TestViews.Steps);
            }
            else if (command == Commands.ViewStoryboard)
            {
                SetView(TestViews.Storyboard);
            }
            else if (command == Commands.ViewData)
            {
                SetView(TestViews.Data);
            }
            else if (command == Commands.QuickExecutionExecute)
            {
                if (_recordView.Host.PrepareToExecuteTest(SelectedTest))
                {
                    _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.ExecuteScenario, ExecutionType.QuickExecution);
                }
            }
            else if (command == RibbonCommands.Cut || command == RibbonCommands.Copy)
            {
                if (_codeStepPanel.TestExplorerActive)
                {
                    _codeStepPanel.Explorer.Controller.ExecuteCommand(command == RibbonCommands.Cut ? TestExplorerCommands.Cut : TestExplorerCommands.Copy, null);
                }
                else if (command == RibbonCommands.Copy)
                {
                    _codeStepPanel.CopyToClipboard();
                }
                else
                {
                    _codeStepPanel.CutToClipboard();
                }
            }
            else if (command == RibbonCommands.Paste)
            {
                if (_codeStepPanel.TestExplorerActive)
                {
                    _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.Paste, null);
                }
                else
                {
                    _codeStepPanel.PasteFromClipboard();
                }
            }
        }

        /// <summary>
        /// Nothing without a selected test; the run as the test explorer allows it, the storyboard when the project
        /// captures one, the clipboard commands as the focused part allows; the rest with any test.
        /// </summary>
        public bool CanExecute(ICommand command)
        {
            if (_recordView.SelectedTest == null)
            {
                return false;
            }

            if (command == Commands.QuickExecutionExecute)
            {
                return _codeStepPanel.Explorer.Controller.CanExecute(TestExplorerCommands.ExecuteScenario, null);
            }
            if (command == Commands.ViewStoryboard)
            {
                return Orchestrator.Current.Project != null && Orchestrator.Current.Project.UserSettings.IsStoryBoardCapturingEnabled;
            }
            if (command == RibbonCommands.Cut || command == RibbonCommands.Copy)
            {
                if (!_codeStepPanel.TestExplorerActive)
                {
                    return !string.IsNullOrEmpty(_codeStepPanel.SelectedText);
                }
                return _codeStepPanel.Explorer.Controller.CanExecute(command == RibbonCommands.Cut ? TestExplorerCommands.Cut : TestExplorerCommands.Copy, null);
            }
            if (command == RibbonCommands.Paste)
            {
                if (!_codeStepPanel.TestExplorerActive)
                {
                    return Clipboard.ContainsData(DataFormats.Text);
                }
                return _codeStepPanel.Explorer.Controller.CanExecute(TestExplorerCommands.Paste, null);
            }
            return true;
        }

        public void ProjectClosed(ProjectClosedEventArg e)
        {
            UnbindTestView();
            _ribbonTab.ProjectClosed(e);
        }

        /// <summary>
        /// Binds the views to another selected test (unbinding the one before).
        /// </summary>
        public void TestSelected(TestEventArg e)
        {
            _ribbonTab.TestSelected(e);
            if (e.Test != _recordView.SelectedTest)
            {
                if (_recordView.SelectedTest != null)
                {
                    InitCodeStepPanel();
                    _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.UnBind, null);
                    _storyboard.ShutDown();
                    _data.UnBind();
                    SelectedTest.AutomationStepSelected -= SelectedTest_AutomationStepSelected;
                }

                _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.BindScenario, e.Test);
                _storyboard.Initialize(e.Test);
                _data.LoadTest(e.Test);
                _recordView.SelectedTest = e.Test;
                SelectedTest.AutomationStepSelected += SelectedTest_AutomationStepSelected;
                _ribbonTab.ConfigureContainerForTest(SelectedTest);
            }

            SetToolStripVisibilities();
            SetView(_currentView);
        }

        public void TestClosed(TestEventArg e)
        {
            if (_recordView.SelectedTest != null && e.Test == _recordView.SelectedTest)
            {
                UnbindTestView();
            }
        }

        public void TestDeleted(DeleteTestEventArg e)
        {
            if (_recordView.SelectedTest != null && _recordView.SelectedTest.GetFullPath().Equals(e.Test.GetFullPath(), StringComparison.OrdinalIgnoreCase))
            {
                UnbindTestView();
            }
        }

        /// <summary>
        /// A selected coded step (or, with context shown, any step) shows its code when the test has a code-behind.
        /// </summary>
        private void SelectedTest_AutomationStepSelected(object sender, AutomationStepSelectedEventArgs e)
        {
            _selectedStep = e.SelectedStep;
            if (SelectedTest.InDeleteAllOperation || SelectedTest.InStepRenameOperation)
            {
                return;
            }

            SetToolStripVisibilities();
            if (!_codeStepPanel.EditorVisible || !SelectedTest.HasCodeBehind
                || (_selectedStep.AutomationStep.StepState == AutomationStepState.NoCode && !ShowContext))
            {
                DisableCodeStepPanel();
                return;
            }
            _recordView.Host.ShowTestCodeFile(SelectedTest, _selectedStep);
        }

        /// <summary>
        /// Shows the test's code (all of it, or the selected step's) when the context button allows it.
        /// </summary>
        private void ShowContextChanged(object sender, RoutedEventArgs e)
        {
            bool canEditTest = _recordView.SelectedTest != null && SelectedTest.HasCodeBehind;
            bool editFromAll = _selectedStep == null && ShowContext;
            bool editFromStep = _selectedStep != null && _selectedStep.AutomationStep.StepState == AutomationStepState.NoCode && ShowContext;
            bool editFromCodeStep = _selectedStep != null && _selectedStep.AutomationStep.StepState == AutomationStepState.Coded;

            if (canEditTest && (editFromAll || editFromStep || editFromCodeStep))
            {
                _recordView.Host.ShowTestCodeFile(SelectedTest, _selectedStep);
                SetToolStripVisibilities();
            }
            else
            {
                DisableCodeStepPanel();
            }
        }

        /// <summary>
        /// The routine and description fields show for a coded step without context.
        /// </summary>
        private void SetToolStripVisibilities()
        {
            Visibility codedStep = _selectedStep != null && _selectedStep.AutomationStep.StepState == AutomationStepState.Coded && !ShowContext
                ? Visibility.Visible : Visibility.Collapsed;
            _codeStepPanel.Routine.Visibility = codedStep;
            _codeStepPanel.RoutineLabel.Visibility = codedStep;
            _codeStepPanel.Description.Visibility = codedStep;
            _codeStepPanel.DescriptionLabel.Visibility = codedStep;
            _codeStepPanel.ShowContext.IsEnabled = _recordView.SelectedTest != null && SelectedTest.HasCodeBehind;
        }

        /// <summary>
        /// Lets the code service write the test's edited code, then clears the panel.
        /// </summary>
        private void DisableCodeStepPanel()
        {
            if (_recordView.SelectedTest != null)
            {
                _recordView.Host.CodeService.CleanupTestCodeFileEditor(_recordView.SelectedTest.GetLightTestByTest().LightCodeFile);
            }
            _codeStepPanel.DisableCodeStepPanel();
        }

        /// <summary>
        /// Shows a view in the record view's panel, headed by its name and the test's path ("*" while it has unsaved
        /// changes), and checks its toggle on the ribbon tab.
        /// </summary>
        private void SetView(TestViews view)
        {
            string name = string.Empty;
            switch (view)
            {
                case TestViews.Steps:
                    _recordView.Container.Content = _codeStepPanel;
                    name = "Steps";
                    _ribbonTab.PreviewCommand(Commands.ViewSteps);
                    break;
                case TestViews.Storyboard:
                    _recordView.Container.Content = _storyboard;
                    _codeStepPanel.EditorVisible = false;
                    name = "Storyboard";
                    _ribbonTab.PreviewCommand(Commands.ViewStoryboard);
                    break;
                case TestViews.Data:
                    _recordView.Container.Content = _dataHost;
                    _codeStepPanel.EditorVisible = false;
                    name = "Local Test Data";
                    _ribbonTab.PreviewCommand(Commands.ViewData);
                    break;
            }

            _recordView.Container.Header = SelectedTest == null ? name
                : string.Format("{0} - {1}{2}", name, SelectedTest.Path, SelectedTest.IsDirty ? "*" : string.Empty);
            _currentView = view;
        }

        /// <summary>
        /// Unbinds the views from the selected test (while it is still the selected one) and clears the selection.
        /// </summary>
        private void UnbindTestView()
        {
            _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.UnBind, null);
            _storyboard.ShutDown();
            _data.UnBind();
            _recordView.PropertyGrid.SelectedObject = null;
            Orchestrator.Current.ElementsExplorer.RefreshElements(false);
            InitCodeStepPanel();
            _recordView.SelectedTest = null;
            _selectedStep = null;
            SetView(_currentView);
        }
    }
}
