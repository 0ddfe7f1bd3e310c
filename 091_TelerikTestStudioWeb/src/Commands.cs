/*
 * Builds and caches the record view's ribbon commands, one RibbonUICommand per CommandId. Each
 * public property asks EnsureCommand for its id. The first request runs GetUICommand, which
 * creates the command, fills in its text, image, description and any key gesture, and binds it to
 * the record view. The result is stored in a shared dictionary under a lock. Later requests for
 * the same id return that stored instance, because the dictionary is never cleared here, so
 * anything attached to a command stays with it.
 */
using System.Collections.Generic;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.UI;
using System.Windows.Input;

namespace Telerik.TestStudio.Web
{
    public static class Commands
    {
        /// <summary>
        /// Created commands keyed by id, shared by every caller and also used as the lock object;
        /// entries are only added, never removed or replaced, so an id maps to one instance once it
        /// is created.
        /// </summary>
        private static readonly Dictionary<CommandId, RibbonUICommand> InternalCommands = new Dictionary<CommandId, RibbonUICommand>();

        /// <summary>
        /// Returns the cached command for commandId and creates it on first use. The lookup, the
        /// creation and the Add all happen inside one lock, so two threads asking for the same id
        /// at once get the same instance and Add never meets a duplicate key. GetUICommand runs
        /// while the lock is held, so building commands for different ids is serialized too.
        /// </summary>
        internal static RibbonUICommand EnsureCommand(CommandId commandId)
        {
            RibbonUICommand cmd;
            lock (InternalCommands)
            {
                if (!InternalCommands.TryGetValue(commandId, out cmd))
                {
                    cmd = GetUICommand(commandId);
                    InternalCommands.Add(commandId, cmd);
                }
            }
            return cmd;
        }

        /// <summary>
        /// Creates a new command for commandId and fills in its display data. The command's name is
        /// the enum member's name from ToString, so renaming a member changes the name the command
        /// is created with. An id with no case below still gets a command, with only the name, the
        /// record view and the shared Title step applied.
        /// </summary>
        private static RibbonUICommand GetUICommand(CommandId commandId)
        {
            RibbonUICommand cmd = new RibbonUICommand(commandId.ToString(), typeof(Telerik.Windows.Controls.WindowCommands));

            // Cases set different properties. Many set Text, ImageSource and Description; others,
            // such as EditClearAllSteps or AddDialogAlert to AddDialogGeneric, set only Text and
            // ImageSource; a few set a single property. Any property a case does not set keeps
            // whatever RibbonUICommand gives it by default.
            switch (commandId)
            {
                case CommandId.RecordingLaunchRecorder:
                    cmd.Text = "Record";
                    cmd.ImageSource = "/Resources/Record/32/RecordingLaunchRecorder.png";
                    cmd.Description = "Launches the recorder. You can use the recorder to record your test actions and verifications.";
                    // Ctrl+R here and Alt+R on TileRecorderRight use the same key with different
                    // modifiers, so they are separate gestures. The last argument is the display
                    // text passed with the gesture. A second Ctrl+R command added here would share
                    // this gesture.
                    RibbonCommands.AddKeyGesture(cmd, Key.R, ModifierKeys.Control, "(Ctrl+R)");
                    break;

                // This case and the next set only a Description, so Text keeps its default, and
                // any Title copied from Text after the switch gets that default too.
                case CommandId.RecordingLaunchNewRecorder:
                    cmd.Description = "Launches a new Recording Browser instance. You can use the recorder to record your test actions and verifications.";
                    break;

                case CommandId.RecordingConnectRecorder:
                    cmd.Description = "Connect to this browser instance to record your test actions and verifications.";
                    break;

                case CommandId.SilverlightConfigure:
                    cmd.Text = "Out-Of-Browser";
                    cmd.ImageSource = "/Resources/Record/32/SLLogo.png";
                    cmd.Description = "Configure Silverlight Out-Of-Browser recording options.";
                    break;

                case CommandId.RecaptureStoryboard:
                    cmd.Text = "Recapture Storyboard";
                    cmd.ImageSource = "/Resources/Record/32/RecaptureStoryboard.png";
                    cmd.Description = "Executes the testcase while recapturing the images for each step in the storyboard.";
                    break;

                case CommandId.ViewData:
                    cmd.Text = "Local Data";
                    cmd.ImageSource = "/Resources/Record/32/ViewData.png";
                    cmd.Description = "View the local data source associated only with this test case. Use this data source to quickly setup your test to be data driven.";
                    break;

                case CommandId.ViewSteps:
                    cmd.Text = "Steps";
                    cmd.ImageSource = "/Resources/Record/32/ViewSteps.png";
                    cmd.Description = "View the steps lists of this test.";
                    break;
                case CommandId.ViewStoryboard:
                    cmd.Text = "Storyboard";
                    cmd.ImageSource = "/Resources/Record/32/ViewStoryboard.png";
                    cmd.Description = "View the visual images of each steps as captured during recording. You can refresh these image by clicking on 'Recapture Storyboard'";
                    break;
                case CommandId.QuickExecutionExecute:
                    cmd.Text = "Execute";
                    cmd.ImageSource = "/Resources/Record/32/QuickExecutionExecute.png";
                    // ModifierKeys.None makes the bare F5 key the Execute gesture, and the display
                    // text shows just the key name.
                    RibbonCommands.AddKeyGesture(cmd, Key.F5, ModifierKeys.None, "(F5)");
                    cmd.Description = "Execute the currently loaded test in the browser currently selected in the 'Quick Execution' section";
                    break;
                case CommandId.QuickExecutionExecuteNoDebugger:
                    cmd.Text = "Execute Without Debugging";
                    cmd.ImageSource = "/Resources/Record/16/QuickExecutionExecuteNoDebugger.png";
                    break;
                case CommandId.QuickExecutionAbort:
                    cmd.Text = "Abort";
                    cmd.ImageSource = "/Resources/Record/32/QuickExecutionAbort.png";
                    // Ctrl+B is the abort gesture; keep it distinct from the other gestures added
                    // in this switch: Ctrl+R, F5, Alt+L and Alt+R.
                    RibbonCommands.AddKeyGesture(cmd, Key.B, ModifierKeys.Control, "(Ctrl+B)");
                    cmd.Description = "Abort the execution of currently running test";
                    break;

                case CommandId.ShowDebuggerOptions:
                    cmd.Text = "Show Debugger Options";
                    cmd.Description = "Show the Debugger Options";
                    break;

                case CommandId.EditClearAllDropDown:
                    cmd.Text = "Clear";
                    cmd.ImageSource = "/Resources/Record/32/EditClearAllDropDown.png";
                    cmd.Description = "Select to clear all the steps or the script file of this test";
                    break;

                case CommandId.EditClearAllSteps:
                    cmd.Text = "All Steps";
                    cmd.ImageSource = "/Resources/Record/16/EditClearAllSteps.png";
                    break;

                case CommandId.EditClearAllRemoveCodeBehind:
                    cmd.Text = "Remove Script File";
                    cmd.ImageSource = "/Resources/Record/16/EditClearAllRemoveCodeBehind.png";
                    break;

                // Its Text is "More ..." rather than a label matching the id, so only the id or
                // the AddStep property finds this command.
                case CommandId.AddStep:
                    cmd.Text = "More ...";
                    cmd.ImageSource = "/Resources/Record/32/AddStep.png";
                    cmd.Description = "Add other step types like a browser or desktop capture...etc.";
                    break;

                case CommandId.AddTestAsStep:
                    cmd.Text = "Test as Step";
                    cmd.ImageSource = "/Resources/Record/32/AddTestAsStep.png";
                    cmd.Description = "Add a step that executes another test within this test. This can help you re-use common automated test in your project";
                    break;

                case CommandId.AddCodedStep:
                    cmd.Text = "Script Step";
                    cmd.ImageSource = "/Resources/Record/32/AddCodedStep.png";
                    cmd.Description = "Add a script step that uses C# or VB.NET to extend and customize the execution of this test";
                    break;

                case CommandId.AddBrowserCapture:
                    cmd.Text = "Browser Capture";
                    cmd.ImageSource = "/Resources/Record/16/AddBrowserCapture.png";
                    break;

                case CommandId.AddDesktopCapture:
                    cmd.Text = "Desktop Capture";
                    cmd.ImageSource = "/Resources/Record/16/AddDesktopCapture.png";
                    break;

                case CommandId.AddExecutionDelay:
                    cmd.Text = "Execution Delay";
                    cmd.ImageSource = "/Resources/Record/16/AddExecutionDelay.png";
                    break;

                case CommandId.AddCustomAnnotation:
                    cmd.Text = "Custom Annotation";
                    cmd.ImageSource = "/Resources/Record/16/AddCustomAnnotation.png";
                    break;

                case CommandId.AddClearCookies:
                    cmd.Text = "Clear Cookies";
                    cmd.ImageSource = "/Resources/Record/16/AddClearCookies.png";
                    break;

                case CommandId.AddWaitForUrl:
                    cmd.Text = "Wait For Url";
                    cmd.ImageSource = "/Resources/Record/16/AddWaitForUrl.png";
                    break;

                case CommandId.AddInspectionPoint:
                    cmd.Text = "Inspection Point";
                    cmd.ImageSource = "/Resources/Record/16/AddInspectionPoint.png";
                    break;

                case CommandId.AddComment:
                    cmd.Text = "Comment";
                    cmd.ImageSource = "/Resources/Record/16/AddComment.png";
                    break;

                case CommandId.AddManualStep:
                    cmd.Text = "Manual Step";
                    cmd.ImageSource = "/Resources/Record/16/AddManualStep.png";
                    break;

                case CommandId.AddDialog:
                    cmd.Text = "Dialogs";
                    cmd.ImageSource = "/Resources/Record/32/AddDialog.png";
                    cmd.Description = "Add a dialog handler for the browser common windows popups like alerts or logon dialogs. The recorder automatically records these dialogs when they appear during recording";
                    break;
                case CommandId.AddDialogAlert:
                    cmd.Text = "Alert Dialog";
                    cmd.ImageSource = "/Resources/Record/16/AddDialogAlert.png";
                    break;
                case CommandId.AddDialogConfirm:
                    cmd.Text = "Confirm Dialog";
                    cmd.ImageSource = "/Resources/Record/16/AddDialogConfirm.png";
                    break;
                case CommandId.AddDialogLogon:
                    cmd.Text = "Logon Dialog";
                    cmd.ImageSource = "/Resources/Record/16/AddDialogLogon.png";
                    break;
                case CommandId.AddDialogUpload:
                    cmd.Text = "Upload Dialog";
                    cmd.ImageSource = "/Resources/Record/16/AddDialogUpload.png";
                    break;
                case CommandId.AddDialogDownload:
                    cmd.Text = "Download Dialog";
                    cmd.ImageSource = "/Resources/Record/16/AddDialogDownload.png";
                    break;
                case CommandId.AddDialogGeneric:
                    cmd.Text = "Generic Dialog";
                    cmd.ImageSource = "/Resources/Record/16/AddDialogGeneric.png";
                    break;
                // Sets Text only, with no image or description.
                case CommandId.TrackAllPopups:
                    cmd.Text = "Track All Popups";
                    break;

                case CommandId.Tile:
                    cmd.Text = "Tile";
                    cmd.ImageSource = "/Resources/Record/32/Tile.png";
                    cmd.Description = "Tiles the recorder to the right or left of the application on the active screen";
                    break;

                case CommandId.TileRecorderLeft:
                    cmd.Text = "Recorder Left";
                    cmd.ImageSource = "/Resources/Record/16/TileLeft.png";
                    // This case sets no Title, so its Title comes only from the check after the
                    // switch, which copies Text in when InputGestures is empty.
                    RibbonCommands.AddKeyGesture(cmd, Key.L, ModifierKeys.Alt, "(ALT+L)");
                    break;

                case CommandId.TileRecorderRight:
                    cmd.Text = "Recorder Right";
                    cmd.ImageSource = "/Resources/Record/16/TileRight.png";
                    // This Title, "Recorder Right (ALT-R)", stays only while InputGestures is
                    // non-empty after the switch. If the list is empty, the step after the switch
                    // replaces it with Text and leaves "Recorder Right". Its suffix writes ALT-R
                    // with a hyphen, while the gesture display text below writes ALT+R with a plus
                    // sign.
                    cmd.Title = cmd.Text + " (ALT-R)";
                    RibbonCommands.AddKeyGesture(cmd, Key.R, ModifierKeys.Alt, "(ALT+R)");
                    break;

                case CommandId.AddLogicalDescriptors:
                    cmd.Text = "Logical";
                    cmd.ImageSource = "/Resources/Record/32/logicaldescriptor32.png";
                    cmd.Description = "Add steps which provide execution branching based on conditional logic";
                    break;
                case CommandId.AddIfThenElse:
                    cmd.Text = "if...else";
                    cmd.ImageSource = "/Resources/Record/16/LogicalStep.png";
                    // This case and the next two copy Text into Title themselves, for example
                    // "if...else", so Title equals Text whether or not InputGestures is empty at
                    // the end.
                    cmd.Title = cmd.Text;
                    break;
                case CommandId.AddWhileLoop:
                    cmd.Text = "while...loop";
                    cmd.ImageSource = "/Resources/Record/16/whileloop.png";
                    cmd.Title = cmd.Text;
                    break;
                case CommandId.AddLoop:
                    cmd.Text = "loop";
                    cmd.ImageSource = "/Resources/Record/16/forloop.png";
                    cmd.Title = cmd.Text;
                    break;
                // Its Text is "Record", the same as RecordingLaunchRecorder. The two stay separate
                // commands because both the cache and the command name go by the id, not the text.
                case CommandId.HelpDebugRecord:
                    cmd.Text = "Record";
                    cmd.Description = "Launch a Recording Browser with verbose logging enabled";
                    cmd.ImageSource = "/Resources/Help/32/HelpDebugRecord.png";
                    break;
            }

            // Every command is bound to the record view, whatever its id.
            cmd.View = UIWindowsContext.Record;

            // When InputGestures is empty, Title becomes Text. For ViewSteps, whose case adds no
            // gesture, that gives "Steps" if the list is empty. A command with gestures keeps
            // whatever Title it already had, such as the explicit one on TileRecorderRight.
            if (cmd.InputGestures.Count == 0)
            {
                cmd.Title = cmd.Text;
            }

            return cmd;
        }

        /// <summary>
        /// Each property below resolves through EnsureCommand, so its first read builds the command
        /// and every later read returns the same cached instance. Each id is created on its own, so
        /// reading them in any order gives the same results.
        /// </summary>
        public static RibbonUICommand RecordingLaunchRecorder { get { return EnsureCommand(CommandId.RecordingLaunchRecorder); } }
        public static RibbonUICommand RecordingLaunchNewRecorder { get { return EnsureCommand(CommandId.RecordingLaunchNewRecorder); } }
        public static RibbonUICommand RecordingConnectRecorder { get { return EnsureCommand(CommandId.RecordingConnectRecorder); } }
        public static RibbonUICommand SilverlightConfigure { get { return EnsureCommand(CommandId.SilverlightConfigure); } }
        public static RibbonUICommand RecaptureStoryboard { get { return EnsureCommand(CommandId.RecaptureStoryboard); } }
        public static RibbonUICommand ViewData { get { return EnsureCommand(CommandId.ViewData); } }
        public static RibbonUICommand ViewSteps { get { return EnsureCommand(CommandId.ViewSteps); } }
        public static RibbonUICommand ViewStoryboard { get { return EnsureCommand(CommandId.ViewStoryboard); } }
        public static RibbonUICommand QuickExecutionExecute { get { return EnsureCommand(CommandId.QuickExecutionExecute); } }
        public static RibbonUICommand QuickExecutionExecuteNoDebugger { get { return EnsureCommand(CommandId.QuickExecutionExecuteNoDebugger); } }
        public static RibbonUICommand QuickExecutionAbort { get { return EnsureCommand(CommandId.QuickExecutionAbort); } }
        public static RibbonUICommand ShowDebuggerOptions { get { return EnsureCommand(CommandId.ShowDebuggerOptions); } }

        public static RibbonUICommand EditClearAllDropDown { get { return EnsureCommand(CommandId.EditClearAllDropDown); } }
        public static RibbonUICommand EditClearAllSteps { get { return EnsureCommand(CommandId.EditClearAllSteps); } }
        public static RibbonUICommand EditClearAllRemoveCodeBehind { get { return EnsureCommand(CommandId.EditClearAllRemoveCodeBehind); } }
        /// <summary>
        /// EditStepDataBindings and EditStepVerification have no case in GetUICommand, so this
        /// class sets no Text, image, description or gesture on these two.
        /// </summary>
        public static RibbonUICommand EditStepDataBindings { get { return EnsureCommand(CommandId.EditStepDataBindings); } }
        public static RibbonUICommand EditStepVerification { get { return EnsureCommand(CommandId.EditStepVerification); } }
        public static RibbonUICommand AddStep { get { return EnsureCommand(CommandId.AddStep); } }
        public static RibbonUICommand AddTestAsStep { get { return EnsureCommand(CommandId.AddTestAsStep); } }
        public static RibbonUICommand AddCodedStep { get { return EnsureCommand(CommandId.AddCodedStep); } }
        public static RibbonUICommand AddBrowserCapture { get { return EnsureCommand(CommandId.AddBrowserCapture); } }
        public static RibbonUICommand AddDesktopCapture { get { return EnsureCommand(CommandId.AddDesktopCapture); } }
        public static RibbonUICommand AddExecutionDelay { get { return EnsureCommand(CommandId.AddExecutionDelay); } }
        public static RibbonUICommand AddCustomAnnotation { get { return EnsureCommand(CommandId.AddCustomAnnotation); } }
        public static RibbonUICommand AddClearCookies { get { return EnsureCommand(CommandId.AddClearCookies); } }
        public static RibbonUICommand AddWaitForUrl { get { return EnsureCommand(CommandId.AddWaitForUrl); } }
        public static RibbonUICommand AddInspectionPoint { get { return EnsureCommand(CommandId.AddInspectionPoint); } }
        public static RibbonUICommand AddComment { get { return EnsureCommand(CommandId.AddComment); } }
        public static RibbonUICommand AddManualStep { get { return EnsureCommand(CommandId.AddManualStep); } }
        public static RibbonUICommand AddDialog { get { return EnsureCommand(CommandId.AddDialog); } }
        public static RibbonUICommand AddDialogAlert { get { return EnsureCommand(CommandId.AddDialogAlert); } }
        public static RibbonUICommand AddDialogConfirm { get { return EnsureCommand(CommandId.AddDialogConfirm); } }
        public static RibbonUICommand AddDialogLogon { get { return EnsureCommand(CommandId.AddDialogLogon); } }
        public static RibbonUICommand AddDialogUpload { get { return EnsureCommand(CommandId.AddDialogUpload); } }
        public static RibbonUICommand AddDialogDownload { get { return EnsureCommand(CommandId.AddDialogDownload); } }
        public static RibbonUICommand AddDialogGeneric { get { return EnsureCommand(CommandId.AddDialogGeneric); } }
        public static RibbonUICommand TrackAllPopups { get { return EnsureCommand(CommandId.TrackAllPopups); } }
        public static RibbonUICommand Tile { get { return EnsureCommand(CommandId.Tile); } }
        public static RibbonUICommand TileRecorderRight { get { return EnsureCommand(CommandId.TileRecorderRight); } }
        public static RibbonUICommand TileRecorderLeft { get { return EnsureCommand(CommandId.TileRecorderLeft); } }
        public static RibbonUICommand AddLogicalDescriptors { get { return EnsureCommand(CommandId.AddLogicalDescriptors); } }
        public static RibbonUICommand AddIfThenElse { get { return EnsureCommand(CommandId.AddIfThenElse); } }
        public static RibbonUICommand AddWhileLoop { get { return EnsureCommand(CommandId.AddWhileLoop); } }
        public static RibbonUICommand AddLoop { get { return EnsureCommand(CommandId.AddLoop); } }
        public static RibbonUICommand HelpDebugRecord { get { return EnsureCommand(CommandId.HelpDebugRecord); } }

        /// <summary>
        /// Identifies each command. The values are explicit and run from 100 to 144 with no gaps,
        /// and each member's name becomes its command's name through ToString. The enum is
        /// internal, so a new member needs a property above to be reachable from outside and a case
        /// in GetUICommand to get display data.
        /// </summary>
        internal enum CommandId
        {
            RecordingLaunchRecorder = 100,
            RecordingLaunchNewRecorder = 101,
            RecordingConnectRecorder = 102,
            SilverlightConfigure = 103,
            ViewStoryboard = 104,
            ViewSteps = 105,
            ViewData = 106,
            QuickExecutionExecute = 107,
            QuickExecutionExecuteNoDebugger = 108,
            QuickExecutionAbort = 109,
            ShowDebuggerOptions = 110,
            RecaptureStoryboard = 111,

            EditClearAllDropDown = 112,
            EditClearAllSteps = 113,
            EditClearAllRemoveCodeBehind = 114,
            EditStepVerification = 115,
            EditStepDataBindings = 116,
            AddTestAsStep = 117,
            AddCodedStep = 118,
            AddStep = 119,
            AddBrowserCapture = 120,
            AddDesktopCapture = 121,
            AddExecutionDelay = 122,
            AddCustomAnnotation = 123,
            AddClearCookies = 124,
            AddWaitForUrl = 125,
            AddInspectionPoint = 126,
            AddComment = 127,
            AddManualStep = 128,
            AddDialog = 129,
            AddDialogAlert = 130,
            AddDialogConfirm = 131,
            AddDialogLogon = 132,
            AddDialogUpload = 133,
            AddDialogDownload = 134,
            AddDialogGeneric = 135,

            AddLogicalDescriptors = 136,
            AddIfThenElse = 137,
            AddWhileLoop = 138,
            AddLoop = 139,

            TrackAllPopups = 140,

            Tile = 141,
            TileRecorderLeft = 142,
            TileRecorderRight = 143,

            HelpDebugRecord = 144,
        }
    }
}
