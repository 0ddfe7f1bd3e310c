using System.Windows.Input;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI.TestLists;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// This class contains commands specific to the TestExplorer
    /// </summary>
    public static class TestExplorerCommands
    {
        /// <summary>
        /// This command is use to register a keyboard shortcut for add steps
        /// </summary>
        public static readonly RoutedUICommand AddStep = new RoutedUICommand(
            string.Empty,
            "AddStep",
            typeof(TestExplorerCommands));


        /// <summary>
        /// This command is used to add scripted steps
        /// </summary>
        public static readonly RoutedUICommand AddScriptStep = new RoutedUICommand(
            string.Empty,
            "AddScriptStep",
            typeof(TestExplorerCommands));
        
        /// <summary>
        /// This command is used to add test as steps
        /// </summary>
        public static readonly RoutedUICommand AddTestAsStep = new RoutedUICommand(
            string.Empty,
            "AddTestAsStep",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to add API test as a step to the current test scenario/series
        /// </summary>
        public static readonly RoutedUICommand AddApiTestAsStep = new RoutedUICommand(
            string.Empty,
            "AddApiTestAsStep",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This commands is used to add associate the current verification step with another
        /// verification whitelist in a logical descriptor
        /// </summary>
        public static readonly RoutedUICommand AssociateVerificationWithLogicalDescriptor = new RoutedUICommand(
            string.Empty,
            "AssociateVerificationWithLogicalDescriptor",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to bind a scenario to a PJD.
        /// </summary>
        public static readonly RoutedUICommand BindScenario = new RoutedUICommand(
            string.Empty,
            "BindScenario",
            typeof(TestExplorerCommands));
        
        /// <summary>
        /// This command is used to clear all selected step
        /// </summary>
        public static readonly RoutedUICommand ClearAllSteps = new RoutedUICommand(
            string.Empty,
            "ClearAllSteps",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to clear the results.
        /// </summary>
        public static readonly RoutedUICommand ClearResults = new RoutedUICommand(
            string.Empty,
            "ClearResults",
            typeof(TestExplorerCommands));        

        /// <summary>
        /// This command is used to convert steps into code.
        /// </summary>
        public static readonly RoutedUICommand ConvertStepsToCode = new RoutedUICommand(
            string.Empty,
            "ConvertStepsToCode",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to convert steps into a IfThenElse.
        /// </summary>
        public static readonly RoutedUICommand ConvertToIfThenElse = new RoutedUICommand(
            string.Empty,
            "ConvertToIfThenElse",
            typeof(TestExplorerCommands));
        
        /// <summary>
        /// This command is used to convert steps into a whileloop.
        /// </summary>
        public static readonly RoutedUICommand ConvertToWhileLoop = new RoutedUICommand(
            string.Empty,
            "ConvertToWhileLoop",
            typeof(TestExplorerCommands));
        
        /// <summary>
        /// This command is used to copy to clipboard.
        /// </summary>
        public static readonly RoutedUICommand Copy = new RoutedUICommand(
            string.Empty,
            "Copy",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to cut to clipboard.
        /// </summary>
        public static readonly RoutedUICommand Cut = new RoutedUICommand(
            string.Empty,
            "Cut",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to select an item in the IfThenElse condition dropdown
        /// </summary>
        public static readonly RoutedUICommand DataDropDownIndexChanged = new RoutedUICommand(
            string.Empty,
            "DataDropDownIndexChanged",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to debug the last failure
        /// </summary>
        public static readonly RoutedUICommand DebugStepFailure = new RoutedUICommand(
            string.Empty,
            "DebugStepFailure",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to submit a bug with the last step failure as error details
        /// </summary>
        public static readonly RoutedUICommand SubmitBug = new RoutedUICommand(
            string.Empty,
            "SubmitBug",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to display compilation errors.
        /// </summary>
        public static readonly RoutedUICommand DisplayCompilationErrors = new RoutedUICommand(
            string.Empty,
            "DisplayCompilationErrors",
            typeof (TestExplorerCommands));

        /// <summary>
        /// This command is used to display the edit step dialog.
        /// </summary>
        public static readonly RoutedUICommand DisplayEditDialog = new RoutedUICommand(
            string.Empty,
            "DisplayEditDialog",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is use to execute the test scenario using project host
        /// </summary>
        public static readonly RoutedUICommand ExecuteScenario = new RoutedUICommand(
            string.Empty,
            "ExecuteScenario",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to execute the current test scenario without a debugger
        /// </summary>
        public static readonly RoutedUICommand ExecuteScenarioNoDebugger = new RoutedUICommand(
            string.Empty,
            "ExecuteScenarioNoDebugger",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used in the TreeExplorer to request the steps collections to search for a step id;
        /// </summary>
        public static readonly RoutedUICommand FindStepById = new RoutedUICommand(
            string.Empty,
            "FindStepById",
            typeof(TestExplorerCommands));         
   
        /// <summary>
        /// This command is used to load the previous URL
        /// </summary>
        public static readonly RoutedUICommand LoadPage = new RoutedUICommand(
            string.Empty,
            "LoadPage",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to load a custom editor
        /// </summary>
        public static readonly RoutedUICommand LoadCustomEditor = new RoutedUICommand(
            string.Empty,
            "LoadCustomEditor",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to move steps down
        /// </summary>
        public static readonly RoutedUICommand MoveStepsDown = new RoutedUICommand(
            string.Empty,
            "MoveStespDown",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is use to move a steps up
        /// </summary>
        public static readonly RoutedUICommand MoveStepsUp = new RoutedUICommand(
            string.Empty,
            "MoveStepsUp",
            typeof(TestExplorerCommands));
        
        /// <summary>
        /// This command is used to paste from the clipboard
        /// </summary>
        public static readonly RoutedUICommand Paste = new RoutedUICommand(
            string.Empty,
            "Paste",
            typeof(TestExplorerCommands));        

        /// <summary>
        /// This command is used to position a coded step
        /// </summary>
        public static readonly RoutedUICommand PositionCodedStep = new RoutedUICommand(
            string.Empty,
            "PositionCodedStep",
            typeof(TestExplorerCommands));        
        
        /// <summary>
        /// This command use to view code for the current step
        /// </summary>
        public static readonly RoutedUICommand PreviewCode = new RoutedUICommand(
            string.Empty,
            "PreviewCode",
            typeof(TestExplorerCommands));        

        /// <summary>
        /// This command is used to force the current storyboard to be captured 
        /// again if it was already captured
        /// </summary>
        public static readonly RoutedUICommand RecaptureStoryboard = new RoutedUICommand(
            string.Empty,
            "RecaptureStoryboard",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to record the next descriptor and position it after the currently selected step.
        /// </summary>
        public static readonly RoutedUICommand RecordNextDescriptorAfter = new RoutedUICommand(
            string.Empty,
            "RecordNextDescriptorAfter",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to record the next descriptor and position it before the currently selected step.
        /// </summary>
        public static readonly RoutedUICommand RecordNextDescriptorBefore = new RoutedUICommand(
            string.Empty,
            "RecordNextDescriptorBefore",
            typeof(TestExplorerCommands));


        /// <summary>
        /// This command is used to record the next descriptor and position it at the end of the test steps
        /// </summary>
        public static readonly RoutedUICommand RecordNextDescriptorLast = new RoutedUICommand(
            string.Empty,
            "RecordNextDescriptorLast",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to redo steps
        /// </summary>
        public static readonly RoutedUICommand Redo = new RoutedUICommand(
            string.Empty,
            "Redo",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to insert a step
        /// </summary>
        public static readonly RoutedUICommand InsertStep = new RoutedUICommand(
            string.Empty,
            "InsertStep",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to remove steps
        /// </summary>
        public static readonly RoutedUICommand RemoveSteps = new RoutedUICommand(
            string.Empty,
            "RemoveSteps",
            typeof(TestExplorerCommands));        
          
        /// <summary>
        /// This command is used to execute steps up to the selected step
        /// </summary>
        public static readonly RoutedUICommand RunToHere = new RoutedUICommand(
            string.Empty,
            "RunToHere",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to execute scenarios from the selected step.
        /// </summary>
        public static readonly RoutedUICommand RunFromHere = new RoutedUICommand(
            string.Empty,
            "RunFromHere",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to execute one or more steps
        /// </summary>
        public static readonly RoutedUICommand RunSelected = new RoutedUICommand(
            string.Empty,
            "RunSelected",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to set a step as an extraction step.
        /// </summary>
        public static readonly RoutedUICommand SetAsExtraction = new RoutedUICommand(
            string.Empty,
            "SetAsExtraction",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to set a step as a verification step.
        /// </summary>
        public static readonly RoutedUICommand SetAsVerification = new RoutedUICommand(
            string.Empty,
            "SetAsVerification",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to set a step as a wait step.
        /// </summary>
        public static readonly RoutedUICommand SetAsWait = new RoutedUICommand(
            string.Empty,
            "SetAsWait",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to show the debug options
        /// </summary>
        public static readonly RoutedUICommand ShowDebuggerOptions = new RoutedUICommand(
            string.Empty,
            "ShowDebuggerOptions",
            typeof(TestExplorerCommands));
                
        /// <summary>
        /// This command is used to stop the execution
        /// </summary>
        public static readonly RoutedUICommand StopExecution = new RoutedUICommand(
            string.Empty,
            "StopExecution",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to remove a binding
        /// </summary>
        public static readonly RoutedUICommand UnBind = new RoutedUICommand(
            string.Empty,
            "UnBind",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to undo steps
        /// </summary>
        public static readonly RoutedUICommand Undo = new RoutedUICommand(
            string.Empty,
            "Undo",
            typeof(TestExplorerCommands));
          
        /// <summary>
        /// This command is used to View Step Code
        /// </summary>
        public static readonly RoutedUICommand ViewStepCode = new RoutedUICommand(
            string.Empty,
            "ViewStepCode",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used switch the context to the result,
        /// </summary>
        public static readonly RoutedUICommand ViewResults = new RoutedUICommand(
            string.Empty,
            "ViewResults",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to View Api Reference link in step editor
        /// </summary>
        public static readonly RoutedUICommand ViewApiReference = new RoutedUICommand(
            string.Empty,
            "ViewApiReference",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command is used to View Code introduction link in step editor
        /// </summary>
        public static readonly RoutedUICommand ViewCodeIntroduction = new RoutedUICommand(
            string.Empty,
            "ViewCodeIntroduction",
            typeof(TestExplorerCommands));

        #region DescriptorStepCommand commands

        /// <summary>
        /// The add empty descriptor step.
        /// </summary>
        public static readonly RoutedUICommand AddEmptyDescriptorStep = new RoutedUICommand(
            string.Empty, 
            "AddEmptyDescriptorStep", 
            typeof(TestExplorerCommands));

        /// <summary>
        /// The edit custom description.
        /// </summary>
        public static readonly RoutedUICommand EditCustomDescription = new RoutedUICommand(
            string.Empty,
            "EditCustomDescription",
            typeof(TestExplorerCommands));

        /// <summary>
        /// The open test as step.
        /// </summary>
        public static readonly RoutedUICommand OpenTestAsStep = new RoutedUICommand(
            string.Empty,
            "OpenTestAsStep",
            typeof(TestExplorerCommands));

        /// <summary>
        /// The open API test as step.
        /// </summary>
        public static readonly RoutedUICommand OpenApiTestAsStep = new RoutedUICommand(
            string.Empty,
            "OpenApiTestAsStep",
            typeof(TestExplorerCommands));

        /// <summary>
        /// The remove custom description.
        /// </summary>
        public static readonly RoutedUICommand RemoveCustomDescription = new RoutedUICommand(
            string.Empty,
            "RemoveCustomDescription",
            typeof(TestExplorerCommands));

        /// <summary>
        /// The create test as step.
        /// </summary>
        public static readonly RoutedUICommand CreateTestAsStep = new RoutedUICommand(
            string.Empty,
            "CreateTestAsStep",
            typeof(TestExplorerCommands));

        #endregion
        /// <summary>
        /// This command adds a step of the given descriptor to the test (as recorded).
        /// </summary>
        public static readonly RoutedUICommand AddGenericDescriptor = new RoutedUICommand(
            string.Empty,
            "AddGenericDescriptor",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command adds an empty if-then-else block after the current step.
        /// </summary>
        public static readonly RoutedUICommand AddIfThenElse = new RoutedUICommand(
            string.Empty,
            "AddIfThenElse",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command adds an empty loop block after the current step.
        /// </summary>
        public static readonly RoutedUICommand AddLoop = new RoutedUICommand(
            string.Empty,
            "AddLoop",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command adds an empty while-loop block after the current step.
        /// </summary>
        public static readonly RoutedUICommand AddWhileLoop = new RoutedUICommand(
            string.Empty,
            "AddWhileLoop",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command asks for a comment and adds it to the test as a comment step.
        /// </summary>
        public static readonly RoutedUICommand PromptAndAddComment = new RoutedUICommand(
            string.Empty,
            "PromptAndAddComment",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command asks for a manual step's text and adds it to the test.
        /// </summary>
        public static readonly RoutedUICommand PromptAndAddManualStep = new RoutedUICommand(
            string.Empty,
            "PromptAndAddManualStep",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command adds a dialog handler step of the given dialog type to the test.
        /// </summary>
        public static readonly RoutedUICommand RecordDialogHandler = new RoutedUICommand(
            string.Empty,
            "RecordDialogHandler",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command makes the given logical step the one whose verification is chosen next (none with null).
        /// </summary>
        public static readonly RoutedUICommand SetLogicalContext = new RoutedUICommand(
            string.Empty,
            "SetLogicalContext",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command brings the step list in line with the test's steps after the code-behind changed.
        /// </summary>
        public static readonly RoutedUICommand SyncSteps = new RoutedUICommand(
            string.Empty,
            "SyncSteps",
            typeof(TestExplorerCommands));

        /// <summary>
        /// This command turns the highlighting of the selected step's element on or off.
        /// </summary>
        public static readonly RoutedUICommand ToggleHighlighting = new RoutedUICommand(
            string.Empty,
            "ToggleHighlighting",
            typeof(TestExplorerCommands));

        #region DescriptorVerificationStepCommand commands

        /// <summary>
        /// The get all verifications for logical descriptor.
        /// </summary>
        public static readonly RoutedUICommand GetAllVerificationsForLogicalDescriptor = new RoutedUICommand(
            string.Empty,
            "GetAllVerificationsForLogicalDescriptor",
            typeof(TestExplorerCommands));

        #endregion Descriptor Verificiation stepsCommand

        #region DescriptorExtractionsCommands

        /// <summary>
        /// This command is used to select a step.
        /// </summary>
        public static readonly RoutedUICommand SelectStep = new RoutedUICommand(
            string.Empty,
            "SelectStep",
            typeof(TestExplorerCommands));

        #endregion DescriptorExtractionsCommands

    }
}
