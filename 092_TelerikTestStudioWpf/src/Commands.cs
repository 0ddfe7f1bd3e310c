using System.Collections.Generic;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.UI;

namespace Telerik.TestStudio.Wpf
{
    /// <summary>
    /// Static registry of the ribbon commands of the WPF package (declared in no file of the first commit; written from
    /// its callers, the ribbon tab and the package's record view, after the web package's Commands; Record, Execute and
    /// the help button's debug record are also the package's LaunchRecorder, ExecuteTestInContext and HelpButton). Each
    /// command is built once, on first request, and the same instance is handed out afterwards.
    /// </summary>
    public static class Commands
    {
        private static readonly Dictionary<CommandId, RibbonUICommand> InternalCommands = new Dictionary<CommandId, RibbonUICommand>();

        /// <summary>
        /// Returns the cached command for the id, creating and caching it on first use, under one lock.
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
        /// Builds a new command with its caption, icon and tooltip for the id, bound to the record view.
        /// </summary>
        private static RibbonUICommand GetUICommand(CommandId commandId)
        {
            RibbonUICommand cmd = new RibbonUICommand(commandId.ToString(), typeof(Telerik.Windows.Controls.WindowCommands));

            switch (commandId)
            {
                case CommandId.RecordingLaunchRecorder:
                    cmd.Text = "Record";
                    cmd.Description = "Connects the recorder to the test's application, launching it when no recorder is connected.";
                    break;
                case CommandId.RecordingLaunchNewRecorder:
                    cmd.Description = "Launches a new Recording Application instance. You can use the recorder to record your test actions and verifications.";
                    break;
                case CommandId.RecordingConnectRecorder:
                    cmd.Description = "Connect to this application instance to record your test actions and verifications.";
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
                    cmd.Description = "View the visual images of each steps as captured during recording.";
                    break;
                case CommandId.QuickExecutionExecute:
                    cmd.Text = "Execute";
                    cmd.Description = "Execute the currently loaded test against its application.";
                    break;
                case CommandId.HelpDebugRecord:
                    cmd.Text = "Record";
                    cmd.Description = "Launch a Recording Application with verbose logging enabled";
                    break;
            }

            cmd.View = UIWindowsContext.Record;
            cmd.Title = cmd.Text;
            return cmd;
        }

        public static RibbonUICommand ViewData { get { return EnsureCommand(CommandId.ViewData); } }
        public static RibbonUICommand ViewSteps { get { return EnsureCommand(CommandId.ViewSteps); } }
        public static RibbonUICommand ViewStoryboard { get { return EnsureCommand(CommandId.ViewStoryboard); } }
        public static RibbonUICommand RecordingLaunchRecorder { get { return EnsureCommand(CommandId.RecordingLaunchRecorder); } }
        public static RibbonUICommand RecordingLaunchNewRecorder { get { return EnsureCommand(CommandId.RecordingLaunchNewRecorder); } }
        public static RibbonUICommand RecordingConnectRecorder { get { return EnsureCommand(CommandId.RecordingConnectRecorder); } }
        public static RibbonUICommand QuickExecutionExecute { get { return EnsureCommand(CommandId.QuickExecutionExecute); } }
        public static RibbonUICommand HelpDebugRecord { get { return EnsureCommand(CommandId.HelpDebugRecord); } }

        internal enum CommandId
        {
            RecordingLaunchNewRecorder = 100,
            RecordingConnectRecorder = 101,
            ViewStoryboard = 102,
            ViewSteps = 103,
            ViewData = 104,
            RecordingLaunchRecorder = 105,
            QuickExecutionExecute = 106,
            HelpDebugRecord = 107
        }
    }
}
