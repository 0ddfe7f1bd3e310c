/*
 * Hosts the recording view for a web test and switches its content between three viewers: a
 * code-steps panel found by reflection, a storyboard visualizer, and a local test data grid.
 * Test-selection, close, delete and project-close notifications bind these viewers to a test or
 * unbind them, and subscribe to that test's step-selected event. Step selection and the
 * show-context toggle decide whether the host opens the test's code-behind file in the editor or
 * the panel is disabled. Front-end commands go through HandleCommand, which mostly forwards them
 * to the test explorer controller or the orchestrator. CanExecute gates those commands on the
 * selected test and the current state.
 */
using System;
using System.IO;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;
using ArtOfTest.WebAii.Design.UI.TestVisualizer;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Design.UI.TypeEditors;
using ArtOfTest.Common.Design.UI.CommonDialogs;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;
using ArtOfTest.WebAii.Design.UI.TypeEditors;
using System.Windows;
using System.Windows.Input;
using System.Reflection;
using System.Threading;

namespace Telerik.TestStudio.Web
{
    /// <summary>
    /// Controlls all the presentation and logic for the recording view.
    /// </summary>
    internal class RecordViewController : ICodeEditor
    {
        /// <summary>
        /// Test Viewer for Web Testing.
        /// </summary>
	    private IRecordView _recordView; 
	    /// <summary>
	    /// The storyboard to use when viewing a scenerio.
	    /// </summary>
	    private TestVisualizer _storyboard; 
	    /// <summary>
	    /// The data to use when viewing a scenerio.
	    /// </summary>
	    private TestDataViewer _data;
	    /// <summary>
	    /// Host for the data grid of locals.
	    /// </summary>
	    private WindowsHost2 _dataHost; 
	    /// <summary>
	    /// The view where the test steps are displayed.
	    /// </summary>
	    private ICodeStepsPanel _codeStepPanel;
       
        /// <summary>
        /// Which of the three viewers fills the container. It starts as Steps and is written only
        /// by SetView, which is re-run with this value after test selection, unbinding and IsDirty
        /// changes so that the header text stays current.
        /// </summary>
        private TestViews _currentView; 
        /// <summary>
        /// Set when a recorder launch or connect begins and cleared only in BrowserLaunched. Only
        /// the RecordingLaunchRecorder command checks it, so a repeated launch click is ignored
        /// until the callback arrives.
        /// </summary>
        private bool _isLaunchingRecorder;
        /// <summary>
        /// Currently selected step
        /// </summary>
        private StepViewModel _selectedStep;

	    /// <summary>
	    /// The order matters: the panel must exist and _recordView must be assigned before
	    /// InitCodeStepPanel runs, because that method reads _recordView.Host and
	    /// _recordView.SelectedTest.
	    /// </summary>
	    public RecordViewController(IRecordView recordView, ITestExplorerContainer testExplorerContainer)
        {            
	        _testExplorerContainer = testExplorerContainer;
	        _currentView = TestViews.Steps;
            // The panel implementation is found at run time as the first type in this assembly
            // that implements ICodeStepsPanel, matched by the interface's full name. First throws
            // InvalidOperationException if no such type exists.
            Assembly a = Assembly.Load("ArtOfTest.WebAii.Design.CodeService");
                       
            var type = a.GetTypes().First(t => t.GetInterface(typeof(ICodeStepsPanel).ToString()) != null);

            _codeStepPanel = Activator.CreateInstance(type) as ICodeStepsPanel;
            _codeStepPanel.RegisterTestExplorer(new TestExplorer2());
            // Toggling the show-context button re-evaluates whether the code-behind file should be
            // shown for the current selection.
            _codeStepPanel.ShowContext.Click +=new System.Windows.RoutedEventHandler(showContextChanged);
 
            _recordView = recordView;
            // The Steps view is shown first, which matches the initial _currentView value.
            _recordView.Container.Content = _codeStepPanel;
            // Must call this before initializing the codestepspanel, 
            // or else only the description will show up
            _codeStepPanel.Explorer.Controller.RegisterContainer(testExplorerContainer);
            
            this.InitCodeStepPanel();

            // The storyboard and data viewers are built here but only reach the container through
            // SetView. The data viewer sits inside _dataHost, and SetView places that host, not
            // the viewer itself, in the container.
            _storyboard = new TestVisualizer();
            _storyboard.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            _storyboard.VerticalContentAlignment = VerticalAlignment.Stretch;
            _data = new TestDataViewer();
            _dataHost = new WindowsHost2();
            _dataHost.Child = _data;
        }       
	#region public members
        #region ICodeEditor Members
        /// <summary>
        /// Called when the viewer needs to update an ID of a step.
        /// This is usually called when an ID is changed from in
        /// the editor.
        /// </summary>
        /// <param name="oldId"></param>
        /// <param name="Id"></param>
        void ICodeEditor.UpdateStepId(string oldId, string Id)
        {
            // Uses the explorer's command and response pair: the find command runs first, and
            // RetrieveCommandResponse then returns its result. The step's automation step then has
            // its Id overwritten in place.
            _recordView.SelectedTest.TestView.Controller.ExecuteCommand(TestExplorerCommands.FindStepById, oldId);
            StepViewModel currentStep = _recordView.SelectedTest.TestView.Controller.RetrieveCommandResponse() as StepViewModel;
            currentStep.AutomationStep.Id = Id;
        }

        /// <summary>
        /// The Code document that the viewer controls.
        /// </summary>
        public object CodeDoc
        {
            get
            {
                return _codeStepPanel.Document;
            }
            set
            {
                _codeStepPanel.Document = value;
            }
        }

        /// <summary>
        /// Attach a handler for the specified type
        /// </summary>
        /// <param name="type"></param>
        /// <param name="eventHandler"></param>
        void ICodeEditor.AttachHandler(TestCodeEvent type, EventHandler eventHandler)
        {
            // The plain EventHandler is rebuilt as a RoutedEventHandler over the same target and
            // method. CreateDelegate accepts this because RoutedEventArgs derives from EventArgs,
            // so the method's parameters are compatible.
            _codeStepPanel.AttachHandler(type, (RoutedEventHandler)Delegate.CreateDelegate(typeof(RoutedEventHandler), eventHandler.Target, eventHandler.Method));
        }

        /// <summary>
        /// Attach a handler for the specified type
        /// </summary>
        /// <param name="type"></param>
        /// <param name="routedEventHandler"></param>
        void ICodeEditor.AttachHandler(TestCodeEvent type, System.Windows.Input.KeyboardFocusChangedEventHandler routedEventHandler)
        {
            _codeStepPanel.AttachHandler(type, routedEventHandler);
        }

        /// <summary>
        /// Attach a handler for the specified type
        /// </summary>
        /// <param name="type"></param>
        /// <param name="textChangedEventHandler"></param>
        void ICodeEditor.AttachHandler(TestCodeEvent type, System.Windows.Controls.TextChangedEventHandler textChangedEventHandler)
        {
            _codeStepPanel.AttachHandler(type, textChangedEventHandler);
        }

        /// <summary>
        /// Detach a handler for the specified type 
        /// </summary>
        /// <param name="type"></param>        
        /// <param name="eventHandler"></param>
        void ICodeEditor.DetachHandler(TestCodeEvent type, EventHandler eventHandler)
        {
            // A new delegate is built here rather than reused. Delegate equality compares target
            // and method, so this delegate equals the one that AttachHandler built from the same
            // handler.
            _codeStepPanel.DetachHandler(type, (RoutedEventHandler)Delegate.CreateDelegate(typeof(RoutedEventHandler), eventHandler.Target, eventHandler.Method));
        }

        /// <summary>
        /// Detach a handler for the specified type
        /// </summary>
        /// <param name="type"></param>
        /// <param name="routedEventHandler"></param>
        void ICodeEditor.DetachHandler(TestCodeEvent type, System.Windows.Input.KeyboardFocusChangedEventHandler routedEventHandler)
        {
            _codeStepPanel.DetachHandler(type, routedEventHandler);
        }

        /// <summary>
        /// Detach a handler for the specified type
        /// </summary>
        /// <param name="type"></param>
        /// <param name="textChangedEventHandler"></param>
        void ICodeEditor.DetachHandler(TestCodeEvent type, System.Windows.Controls.TextChangedEventHandler textChangedEventHandler)
        {
            _codeStepPanel.DetachHandler(type, textChangedEventHandler);
        }

        /// <summary>
        /// Initialize the Code Viewing panel. 
        /// This will basically clear out all the Panel and reset its state
        /// </summary>
        public void InitCodeStepPanel()
        {                        
            // The panel is a WPF UserControl and must be touched on its own dispatcher thread. A
            // call from any other thread re-enters this method synchronously through
            // Dispatcher.Invoke and then returns, so the reset runs once, on the UI thread.
            if(((_codeStepPanel as System.Windows.Controls.UserControl).Dispatcher.Thread != Thread.CurrentThread))
            {
                (_codeStepPanel as System.Windows.Controls.UserControl).Dispatcher.Invoke(new Action(InitCodeStepPanel));
                return;
            }
            
            // Resets the panel in three steps: clean up the selected test's code editor and
            // disable the panel, hide the editor, then have the host show no code file by passing
            // a null test and a null step.
            DisableCodeStepPanel();
            _codeStepPanel.EditorVisible = false;
            _recordView.Host.ShowTestCodeFile(null, null);              
        }

        /// <summary>
        /// Unloads the current step
        /// </summary>
        void ICodeEditor.UnloadStep()
        {
            // Dropping the step reference also matters for showContextChanged and
            // SetToolStripVisibilities, which treat a null step as "no step selected".
            this._selectedStep = null;
            this._recordView.PropertyGrid.SelectedObject = null;
        }
        
        /// <summary>
        /// Prepares everything to be visible
        /// </summary>
        void ICodeEditor.Activate()
        {
            // The visibilities are applied before the editor is made visible, so the routine and
            // description fields already match the current step when it appears.
            SetToolStripVisibilities();
             _codeStepPanel.EditorVisible = true;
            // Force a reparse
            _codeStepPanel.Reparse();            
        }

        /// <summary>
        /// Goto a specific line, and set the caret offset
        /// Used for error reporting
        /// </summary>
        /// <param name="lineNumber"></param>
        /// <param name="caretOffset"></param>
        void ICodeEditor.GotoLine(int lineNumber, int caretOffset)
        {
            _codeStepPanel.GotoLine(lineNumber, caretOffset);
        }

        /// <summary>
        /// Trap the IsDirty flag for refreshing the breadCrumb.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ICodeEditor.TestPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only an IsDirty change on the currently selected test reacts. Re-running SetView
            // with the same view rebuilds the header, which appends "*" while the test is dirty.
            TestNode node = sender as TestNode;
            if (node.Test == _recordView.SelectedTest && e.PropertyName == "IsDirty")
            {
                this.SetView(_currentView);                
            }
        }

        /// <summary>
        /// Set the text of the Description
        /// </summary>
        string ICodeEditor.DescriptionText
        {
            set
            {
                // Set-only: the value goes into both the Text and the Tag of the description box.
                _codeStepPanel.Description.Text = value;
                _codeStepPanel.Description.Tag = value;
            }
        }

        /// <summary>
        /// Set the text of the Routine of the step
        /// </summary>
        string ICodeEditor.RoutineText
        {
            set
            {
                // Mirrors DescriptionText: the routine box's Text and Tag both receive the value.
                _codeStepPanel.Routine.Text = value;
                _codeStepPanel.Routine.Tag = value;
            }
        }

        /// <summary>
        /// Returns the ShowContext state
        /// </summary>
        public bool ShowContext
        {
            get
            {
                // IsChecked is a nullable bool, so an indeterminate (null) button state counts as
                // false.
                var expandedValue = _codeStepPanel.ShowContext.IsChecked;
                return (expandedValue.HasValue && expandedValue.Value);
            }

        }

        /// <summary>
        /// Display the given compilation errors
        /// Also removes all incorrect BreakpointSteps
        /// </summary>
        void ICodeEditor.DisplayCompilationErrors(ParsedCodeStepsCollection steps, string allErrors, bool nonStepError)
        {
            // The three arguments travel to the explorer as one object array, in this order:
            // steps, all error text, and the non-step error flag.
            _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.DisplayCompilationErrors, new object[] {steps, allErrors, nonStepError});
        }
        #endregion

	#endregion
	#region Private Members
        /// <summary>
        /// Called once the browser controlled by the
        /// recorder has been launched or failed to launch.
        /// </summary>
        private void BrowserLaunched(IAutomationHost host, string error)
        {
            // A null Browser means the launch or connect failed, or the host is not a browser. The
            // launching flag is cleared in both outcomes so that another launch can be started.
            Browser b = host as Browser;
            _isLaunchingRecorder = false;
            if (b != null)
            {
                _recordView.Host.SetHostStatus("Ready", false); 

                // On success the browser window is brought to the front and given focus.
                b.Window.SetActive();
                b.Window.SetFocus();
            }
            else
            {
                _recordView.Host.SetHostStatus("Unable to launch recorder. Please see log (Help Tab) for more information.", false);
                // The failure detail goes only to the recording trace; the status bar shows a
                // generic message that points to the log.
                TraceInfo.Recording.WriteLine("Error launching the recorder. Error : " + error);				
            }
        }

        /// <summary>
        /// The show code with context button changed. 
        /// toggle showing the code, as appropriate.
        /// </summary>
        /// <param name="e"></param>
        private void showContextChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            // Code is shown only when the test has code-behind and one of these cases holds: no
            // step is selected and context is on; a step without code is selected and context is
            // on; or a coded step is selected, whatever the context setting. Example: a NoCode
            // step with context off matches none of them, so the panel is disabled.
            bool canedittest = _recordView.SelectedTest != null && SelectedTest.HasCodeBehind;
            bool editFromAll = _selectedStep == null && ShowContext;
            bool editFromStep = _selectedStep != null && _selectedStep.AutomationStep.StepState == AutomationStepState.NoCode && ShowContext;
            bool editFromCodeStep = _selectedStep != null && _selectedStep.AutomationStep.StepState == AutomationStepState.Coded;

            if (canedittest && (editFromAll || editFromStep || editFromCodeStep))
            {
                _recordView.Host.ShowTestCodeFile(SelectedTest, this._selectedStep);
                SetToolStripVisibilities();
            }
            else
            {
                DisableCodeStepPanel();
            }
        }

        /// <summary>
        /// Sets the toolstrip items for visibility, based on the state of the step.
        /// </summary>
        private void SetToolStripVisibilities()
        {
            // The routine and description fields appear only for a coded step viewed without
            // context. With context on, the whole file is shown and these four controls are
            // collapsed. The context toggle itself is enabled only when the test has code-behind.
            bool isCodedStep = this._selectedStep != null && this._selectedStep.AutomationStep.StepState == AutomationStepState.Coded && !ShowContext;            
            _codeStepPanel.Routine.Visibility = isCodedStep ? Visibility.Visible : Visibility.Collapsed;
            _codeStepPanel.RoutineLabel.Visibility = isCodedStep ? Visibility.Visible : Visibility.Collapsed;            
            _codeStepPanel.Description.Visibility =  isCodedStep ? Visibility.Visible : Visibility.Collapsed;
			_codeStepPanel.DescriptionLabel.Visibility =  isCodedStep ? Visibility.Visible : Visibility.Collapsed;
            _codeStepPanel.ShowContext.IsEnabled = _recordView.SelectedTest != null && SelectedTest.HasCodeBehind;
        }

	    /// <summary>
	    /// Clear/Hide the code step panel
	    /// </summary>
	    private void DisableCodeStepPanel()
	    {
            // Perform a save incase we have dirty code.
            if (_recordView.SelectedTest != null)
            {
                // Before the panel is disabled, the code service cleans up the editor bound to the
                // selected test's code file. Callers that unbind a test rely on this running while
                // SelectedTest is still set.
                _recordView.Host.CodeService.CleanupTestCodeFileEditor(_recordView.SelectedTest.GetLightTestByTest().LightCodeFile);
            }
            _codeStepPanel.DisableCodeStepPanel();
	    }


        /// <summary>
        /// The three contents the record view container can show; SetView maps each to a control
        /// and a header label.
        /// </summary>
        private enum TestViews { Steps, Storyboard, Data };
	/// <summary>
        /// Change our current view type.
        /// </summary>
        /// <param name="view">TestView Mode.</param>
        private void SetView(TestViews view)
        {
            // The Steps case does not set EditorVisible back to true; editor visibility is left as
            // Storyboard or Data set it until Activate or another caller changes it.
            string name = string.Empty; 
            switch (view)
            {
                case TestViews.Steps: 
                    _recordView.Container.Content = _codeStepPanel; 
                    name = "Steps";
                    break;
                case TestViews.Storyboard:
                    _recordView.Container.Content = _storyboard;
                    _codeStepPanel.EditorVisible = false;
                    name = "Storyboard";
                    break;
                case TestViews.Data:
                    _recordView.Container.Content = _dataHost;
                    _codeStepPanel.EditorVisible = false;
                    name = "Local Test Data";
                    break;
            }
            if (this._recordView.SelectedTest != null)
            {
                // Example: the Storyboard view for a dirty test at path Tests\Login gives the
                // header "Storyboard - Tests\Login*". With no test selected, the header is just
                // the view name.
                this._recordView.Container.Header = string.Format("{0} - {1}{2}", name, this.SelectedTest.Path, this.SelectedTest.IsDirty ? "*" : string.Empty);
            }
            else
            {
                this._recordView.Container.Header = name;
            }
            // The view is recorded last, so later refreshes reapply the same view.
            _currentView = view;
        }

        /// <summary>
        /// Tears down the bound test. InitCodeStepPanel runs before SelectedTest is cleared so that
        /// DisableCodeStepPanel can still clean up that test's code file. The final SetView leaves
        /// the header showing only the view name.
        /// </summary>
        private void UnbindTestView()
        {
            // Unbind the TestExplorer
            this._codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.UnBind, null);
            _storyboard.ShutDown();
            _data.UnBind();
            _recordView.PropertyGrid.SelectedObject = null;
            // Refreshes the elements explorer now that no test is bound.
            ArtOfTest.WebAii.Design.Orchestrator.Current.ElementsExplorer.RefreshElements(false);
            InitCodeStepPanel();
            _recordView.SelectedTest = null;
            this._selectedStep = null;
            this.SetView(_currentView);
        }


        #endregion

        /// <summary>
        /// Handles commands coming in from the front end.
        /// </summary>
        /// <param name="command">The desired command.</param>
        /// <param name="commandArgs">The args for the command.</param>
	    public void HandleCommand(ICommand command, object commandArgs)
        {

            // Looked up on every command. Only the recorder, tiling and wait-for-URL branches
            // below use it.
            IWebRecorderWindowManager webRecorderWindowManager = Orchestrator.Current.Recorders[TestType.Web] as IWebRecorderWindowManager;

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
                   // The scenario runs only if the host's preparation for this test succeeds. The
                   // no-debugger branch below differs only in the explorer command it sends.
                   if (_recordView.Host.PrepareToExecuteTest(SelectedTest))
                        _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.ExecuteScenario, ExecutionType.QuickExecution);                                            
            }
            else if (command == Commands.QuickExecutionExecuteNoDebugger)
            {
                    if (_recordView.Host.PrepareToExecuteTest(SelectedTest))
                        _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.ExecuteScenarioNoDebugger, ExecutionType.QuickExecution);                                        
            }
            else if (command == Commands.ShowDebuggerOptions)
            {
                _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.ShowDebuggerOptions, null); 
            }
            else if (command == Commands.RecaptureStoryboard)
            {
                // Recapture goes through the explorer as an execution of type Recapture.
                _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.RecaptureStoryboard, ExecutionType.Recapture);                
            }
            else if (command == Commands.QuickExecutionAbort)
            {
                _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.StopExecution, null);
            }
            else if (command == Commands.RecordingLaunchRecorder)
            {
                // A launch that is already in progress makes this command do nothing.
                if (_isLaunchingRecorder)
                {
                    return;
                }
                _isLaunchingRecorder = true;
                // The status stays as "Launching recorder..." until BrowserLaunched replaces it
                // with "Ready" or an error message.
                _recordView.Host.SetHostStatus("Launching recorder...", true);

                // --------------------------
                // HTML case
                // --------------------------
                if (SelectedTest.IsSilverlightApp == false)
                {
                    webRecorderWindowManager.EnsureActiveRecorder(BrowserLaunched,
                        string.Empty, commandArgs != null ? (bool)commandArgs : false);
                }
                else
                // --------------------------
                // Silverlight case. The normal path is to load in IE, on a web url
                // since it supports aply features. Additionally, there is a "local"
                // option also so the developers can try to load the silverlight app
                // in FF/Chrome from an existing directory.
                // --------------------------
                {
                    if (SelectedTest.SilverlightAppRecordLocal == false)
                    {
                        // Launch fresh, in SL mode, and pass the URL
                        webRecorderWindowManager.EnsureActiveRecorder(BrowserLaunched,
                            SelectedTest.SilverlightAppWebUrl, commandArgs != null ? (bool)commandArgs : false);
                    }
                    else 
                    {
                        // Launch silverlight html load from local file (can only use FF/Chrome)                        
                        webRecorderWindowManager.EnsureActiveRecorder(BrowserLaunched,
                             SelectedTest.SilverlightAppLocalDirectory, commandArgs != null ? (bool)commandArgs : false);
                    }

                    // Note : local recording, starting from external URL is not supported

                }
            }
            else if (command == Commands.RecordingLaunchNewRecorder)
            {
                // Unlike RecordingLaunchRecorder, this branch sets the flag without checking it
                // first and posts no status message. The new recorder always starts Internet
                // Explorer in normal mode.
                _isLaunchingRecorder = true;
                ArtOfTest.WebAii.Design.Orchestrator.Current.Recorder.LaunchNewRecorder(BrowserLaunched, FloatingUIMode.Normal, BrowserType.InternetExplorer, string.Empty);
            }
            else if (command == Commands.RecordingConnectRecorder)
            {
                _isLaunchingRecorder = true;
                _recordView.Host.SetHostStatus("Connecting recorder...", true);
                // commandArgs must be a boxed IntPtr here. BrowserLaunched reports the outcome
                // exactly as it does for a launch.
                RecordersController.ConnectToExistingBrowser((IntPtr)commandArgs, BrowserLaunched);
            }
            else if (command == Commands.SilverlightConfigure)
            {
                // The Silverlight options window is built for the selected test, and the explorer
                // container is then reconfigured for that test so it reflects the options.
                SilverlightOptions silverlightOptions = new SilverlightOptions(SelectedTest);
                ArtOfTest.Common.Design.UI.ModalWindow.Show(silverlightOptions, null);
                _testExplorerContainer.ConfigureContainerForTest(SelectedTest);
            }                
            else if (command == Commands.AddIfThenElse)
            {
                // The following structural step insertions are forwarded to the explorer without
                // arguments. Note that AddCodedStep maps to the explorer's AddScriptStep command.
                _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.AddIfThenElse, null); 
            }
            else if (command == Commands.AddWhileLoop)
            {
                _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.AddWhileLoop, null);
            }
            else if (command == Commands.AddLoop)
            {
                _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.AddLoop, null);
            }
            else if (command == Commands.AddTestAsStep)                
            {
                _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.AddTestAsStep, null);
            }
            else if (command == Commands.AddCodedStep)
            {
                _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.AddScriptStep, null); 
            }
            else if (command == Commands.AddBrowserCapture)
            {
                // Action steps such as captures, clear cookies, annotations, delays and inspection
                // points are recorded as descriptors into the project through the orchestrator.
                // The browser and desktop captures differ only in the capture type they pass.
                Orchestrator.Current.RecordDescriptorsInProject(new CaptureWindowActionDescriptor(CaptureWindowType.Browser));
            }
            else if (command == Commands.AddClearCookies)
            {
                Orchestrator.Current.RecordDescriptorsInProject(new ClearCookiesActionDescriptor());
            }            
			else if (command == Commands.AddCustomAnnotation)
            {
                Orchestrator.Current.RecordDescriptorsInProject(new CustomAnnotationActionDescriptor());
            }
            else if (command == Commands.AddDesktopCapture)
            {
                Orchestrator.Current.RecordDescriptorsInProject(new CaptureWindowActionDescriptor(CaptureWindowType.Desktop));                
            }
            else if (command == Commands.AddExecutionDelay)
            {
                Orchestrator.Current.RecordDescriptorsInProject(new SleepActionDescriptor());
            }
            else if (command == Commands.AddInspectionPoint)
            {
                Orchestrator.Current.RecordDescriptorsInProject(new InspectionPointActionDescriptor());
            }
            else if (command == Commands.AddComment)
            {
                _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.PromptAndAddComment, null);
            }
            else if (command == Commands.AddManualStep)
            {
                _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.PromptAndAddManualStep, null); 
            }
            else if (command == Commands.AddWaitForUrl)
            {
                // With an active recorder, the step gets the active browser's current URL.
                // Otherwise it gets placeholder text that the user replaces in the property grid.
                if (webRecorderWindowManager.IsActive)
                {
                    Orchestrator.Current.RecordDescriptorsInProject(new WaitForUrlActionDescriptor { Url = webRecorderWindowManager.GetActiveBrowserOrNull().Url });                    
                }
                else
                {
                    Orchestrator.Current.RecordDescriptorsInProject(new WaitForUrlActionDescriptor { Url = "Enter URL in properties" });  
                }
            }
            else if (command == Commands.AddDialogAlert)
            {
                // Each dialog command records a dialog handler of the matching DialogType; the
                // upload command maps to FileUpload.
                _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.RecordDialogHandler, DialogType.Alert);
            }
            else if (command == Commands.AddDialogConfirm)
            {
                _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.RecordDialogHandler, DialogType.Confirm);
            }
            else if (command == Commands.AddDialogDownload)
            {
                _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.RecordDialogHandler, DialogType.Download);
            }
            else if (command == Commands.AddDialogGeneric)
            {
                _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.RecordDialogHandler, DialogType.Generic);
            }
            else if (command == Commands.AddDialogLogon)
            {
                _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.RecordDialogHandler, DialogType.Logon);
            } 
            else if (command == Commands.AddDialogUpload)
            {
                _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.RecordDialogHandler, DialogType.FileUpload);
            }
            else if (command == Commands.TileRecorderLeft)
            {
                webRecorderWindowManager.TileRecorderLeft();
            }
            else if (command == Commands.TileRecorderRight)
            {
                webRecorderWindowManager.TileRecorderRight();
            }
            else if (command == Commands.EditClearAllSteps)    
            {
                _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.ClearAllSteps, null);
            }
            else if (command == Commands.EditClearAllRemoveCodeBehind)
            {
                // Removes the test's code-behind: the file is deleted from the project and
                // unloaded from the code service. The context toggle is then turned off and
                // disabled and the editor is hidden, since no code file remains. CanExecute allows
                // this only when there are no coded steps.
                var lightTest = _recordView.SelectedTest.GetLightTestByTest();
                _recordView.Host.SelectedProject.DataManager.LightProject.DeleteCodeBehindFile(lightTest);
                _recordView.Host.CodeService.UnloadCodeFile(lightTest.LightCodeFile);
                _codeStepPanel.ShowContext.IsEnabled = false;
                _codeStepPanel.ShowContext.IsChecked = false;
                this._codeStepPanel.EditorVisible = false;
            }
            else if (command == Commands.EditStepDataBindings)
            {
                // Opens a bindings editor for the selected step's underlying step, shown in a
                // WinForms modal frame owned by the main window handle. CanExecute requires a
                // selected step first.
                DataDrivenPropertyEditorControl editor = new DataDrivenPropertyEditorControl(this._selectedStep.AutomationStep.AutoStep);
                WinFormModalFrame.Show(editor, _recordView.Host.UIInteraction.MainWindowHandle, "Edit step bindings");
            }
            else if (command == Commands.EditStepVerification)
            {
            }
            else if (command == RibbonCommands.Cut || command == RibbonCommands.Copy)
            {
                // Clipboard commands act on the code text editor when the test explorer is not
                // active. Otherwise they become the explorer's own Cut, Copy or Paste commands.
                if (!_codeStepPanel.TestExplorerActive)
                {
                    if (command == RibbonCommands.Copy)
                    {
                        _codeStepPanel.CopyToClipboard();
                    }
                    else
                    {
                        _codeStepPanel.CutToClipboard();
                    }
                }
                else
                {
                    _codeStepPanel.Explorer.Controller.ExecuteCommand(command == RibbonCommands.Cut ? TestExplorerCommands.Cut : TestExplorerCommands.Copy, null);
                }
            }
            else if (command == RibbonCommands.Paste)
            {
                if (!_codeStepPanel.TestExplorerActive)
                {
                    _codeStepPanel.PasteFromClipboard();
                }
                else
                {
                    _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.Paste, null);
                }
            }
            else if (command == Commands.HelpDebugRecord)
            {
                // Defaults to Internet Explorer with an empty start URL. A Silverlight test swaps
                // in its web URL, or, when it records locally, the SilverlightOutOfBrowser type
                // and its local directory.
                string startUrl = string.Empty;
                BrowserType btype = BrowserType.InternetExplorer;
                if (this.SelectedTest.IsSilverlightApp)
                {
                    if (this.SelectedTest.SilverlightAppRecordLocal)
                    {
                        btype = BrowserType.SilverlightOutOfBrowser;
                        startUrl = this.SelectedTest.SilverlightAppLocalDirectory; 
                    }
                    else
                    {
                        startUrl = this.SelectedTest.SilverlightAppWebUrl;
                    }                         
                }               
                // Launched in Debug mode with no callback, so BrowserLaunched is not called and
                // neither the launching flag nor the status bar changes.
                ArtOfTest.WebAii.Design.Orchestrator.Current.Recorder.LaunchNewRecorder(null, 
                    FloatingUIMode.Debug, btype, startUrl);
            }

        }

        /// <summary>
        /// Whether or not the command should be enabled.
        /// </summary>
        /// <param name="command">The command to test.</param>
        /// <returns></returns>
        public bool CanExecute(ICommand command)
        {
            // With no selected test, every command is disabled. With one, any command not listed
            // below is enabled.
            if (_recordView.SelectedTest != null)
            {
                if (command == Commands.QuickExecutionAbort)
                {
                    // Abort is enabled only while the explorer can stop an execution.
                    return _codeStepPanel.Explorer.Controller.CanExecute(TestExplorerCommands.StopExecution, null);
                }
                if(command == Commands.QuickExecutionExecute ||
                    command == Commands.QuickExecutionExecuteNoDebugger || command == Commands.RecaptureStoryboard)
                {
                    // All three execution commands share the explorer's ExecuteScenario check,
                    // whatever explorer command HandleCommand later sends.
                    return _codeStepPanel.Explorer.Controller.CanExecute(TestExplorerCommands.ExecuteScenario, null);                    
                }
                else if (command == Commands.EditStepDataBindings)
                {
                    // Needs a selected step, and is disabled in the Data view.
                    return (_selectedStep != null && (_currentView == TestViews.Steps || _currentView == TestViews.Storyboard));
                }
                else if (command == Commands.EditStepVerification)
                {
                    // Disabled when no step is selected or when the selected step is already a
                    // verification.
                    return _selectedStep != null && !(this._selectedStep.AutomationStep.AutoStep.StepType == AutomationDescriptorType.Verification);
                }
                else if (command == Commands.EditClearAllRemoveCodeBehind)
                {
                    // True only when code-behind exists and no step is coded. Example: a test with
                    // three steps, one of them coded, returns false until that step is removed.
                    if (SelectedTest.HasCodeBehind)
                    {
                        if (SelectedTest.Steps.Any(s => s.StepState == AutomationStepState.Coded))
                        {
                            return false; // still needs ot be cleaned out manually
                        }
                        return true;
                    }
                    return false;

                }
                else if (command == Commands.EditClearAllSteps)
                { 
                    return SelectedTest.Steps.Count > 0; 
                }
                else if (command == Commands.EditClearAllDropDown)
                {
                    // The drop-down stays enabled while either of its items, clearing the steps or
                    // removing the code-behind, could apply.
                    return SelectedTest.Steps.Count > 0 || SelectedTest.HasCodeBehind; 
                }
                else if (command == RibbonCommands.Cut || command == RibbonCommands.Copy)
                {
                    if (!_codeStepPanel.TestExplorerActive)
                    {
                        // In the text editor, Cut and Copy need a non-empty text selection.
                        return !String.IsNullOrEmpty(_codeStepPanel.SelectedText);
                    }
                    return _codeStepPanel.Explorer.Controller.CanExecute(command == RibbonCommands.Cut ? TestExplorerCommands.Cut : TestExplorerCommands.Copy, null);
                }
                else if (command == RibbonCommands.Paste)
                {                    
                    if (!_codeStepPanel.TestExplorerActive)
                    {
                        // Pasting into the text editor needs text data on the clipboard.
                        return System.Windows.Clipboard.ContainsData(System.Windows.DataFormats.Text);
                    }
                    return _codeStepPanel.Explorer.Controller.CanExecute(TestExplorerCommands.Paste, null);
                }
                else if (command == Commands.HelpDebugRecord)
                {
                    // Checks the orchestrator's project and active test rather than this view's
                    // selected test.
                    return (ArtOfTest.WebAii.Design.Orchestrator.Current.Project != null && ArtOfTest.WebAii.Design.Orchestrator.Current.ActiveTest != null);                    
                }
                else if (command == Commands.ViewStoryboard)
                {
                    // Besides the return value, this branch also shows or collapses the storyboard
                    // command itself, following the project's storyboard-capturing setting.
                    if(ArtOfTest.WebAii.Design.Orchestrator.Current != null && ArtOfTest.WebAii.Design.Orchestrator.Current.Project != null
                        && ArtOfTest.WebAii.Design.Orchestrator.Current.Project.UserSettings.IsStoryBoardCapturingEnabled)
                    {
                        Commands.ViewStoryboard.Visibility = Visibility.Visible;
                        return true;
                    }
                    else
                    {
                        Commands.ViewStoryboard.Visibility = Visibility.Collapsed;
                        return false;
                    }
                }
				return true;
            }
            return false;
        }
        /// <summary>
        /// Make sure our orchestrator is updated with the project changes.
        /// </summary>
        /// <param name="e"></param>
	    public void ProjectClosed(ProjectClosedEventArg e)
	    {
            // The view is unbound before the container hears of the close, so the viewers are
            // cleared first.
            this.UnbindTestView();
	        _testExplorerContainer.ProjectClosed(e);	        
	    }
	   
        /// <summary>
        /// Make sure our orchestrator is updated with our new test selection.
        /// </summary>
        /// <param name="e"></param>
        public void TestSelected(TestEventArg e)
        {
	        // The container is always notified first. Rebinding happens only when no test is bound
	        // or a different test arrives, so selecting the same test again only refreshes the
	        // toolstrip and the header.
	        _testExplorerContainer.TestSelected(e);
            if (_recordView.SelectedTest == null || e.Test != _recordView.SelectedTest)
            {
                if (_recordView.SelectedTest != null)
                {
                    // Unload the old one
                    InitCodeStepPanel();
                    _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.UnBind, null);
                    _storyboard.ShutDown();
                    _data.UnBind();
                    SelectedTest.AutomationStepSelected -= _selectedTest_AutomationStepSelected;
                }
                // Bind the TestExplorer
                _codeStepPanel.Explorer.Controller.ExecuteCommand(TestExplorerCommands.BindScenario, e.Test);
                _storyboard.Initialize(e.Test);
                _data.LoadTest(e.Test);

                // SelectedTest reads through _recordView, so the new test has to be assigned
                // before its step-selected event is subscribed.
                _recordView.SelectedTest = e.Test; 
                SelectedTest.AutomationStepSelected += _selectedTest_AutomationStepSelected;
                _testExplorerContainer.ConfigureContainerForTest(SelectedTest);
            }
          
            SetToolStripVisibilities();
            this.SetView(this._currentView);

	    }

        /// <summary>
        /// Handles a TestClosed event.
        /// </summary>
        /// <param name="e"></param>
        public void TestClosed(TestEventArg e)
        {
            // Check if this is our selected test to unbind
            if (e.Test == _recordView.SelectedTest && _recordView.SelectedTest != null)
            {
                // Matches by reference only, and only when a test is bound.
                UnbindTestView();
            }
        }

        /// <summary>
        /// Handles a delete test event.
        /// </summary>
        /// <param name="e"></param>
        public void TestDeleted(DeleteTestEventArg e)
        {
            if (_recordView.SelectedTest != null)
            {
                // A deleted test is matched by its full path, ignoring case, rather than by object
                // reference.
                if (_recordView.SelectedTest.GetFullPath().Equals(e.Test.GetFullPath(), StringComparison.OrdinalIgnoreCase))
                {
                    UnbindTestView();
                }
            }
        }
        /// <summary>
        /// Handles the automation step selected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _selectedTest_AutomationStepSelected(object sender, AutomationStepSelectedEventArgs e)
        {
            // The step is stored even during a delete-all or rename operation, but the UI is not
            // updated while either is in progress.
            this._selectedStep = e.SelectedStep;
            if (!SelectedTest.InDeleteAllOperation && !SelectedTest.InStepRenameOperation)
            {
                SetToolStripVisibilities();
				// there was nothing opened to editas well as no code
                if (!_codeStepPanel.EditorVisible || !SelectedTest.HasCodeBehind || (this._selectedStep.AutomationStep.StepState == AutomationStepState.NoCode && !this.ShowContext))
                {
                    // dont show the code in the editor
                    DisableCodeStepPanel();
                    return;
                }
                _recordView.Host.ShowTestCodeFile(SelectedTest, this._selectedStep);
            }
        }

        /// <summary>
        /// Receives project close, test selection and test configuration calls forwarded from this
        /// controller. It is set once in the constructor.
        /// </summary>
        private ITestExplorerContainer _testExplorerContainer;

        /// <summary>
        /// The record view's selected test, a web test.
        /// </summary>
        private Test SelectedTest
        {
            // Null whenever the view's selected test is not a Test.
            get { return _recordView.SelectedTest as Test; }
        }



    }
}
