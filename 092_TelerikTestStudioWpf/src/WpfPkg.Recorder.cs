using System.Windows.Input;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;

namespace Telerik.TestStudio.Wpf
{
    /// <summary>
    /// The recorder's commands, on the active test's application through the host's WPF recorder
    /// (Orchestrator.Recorders[TestType.Wpf]) and 009's RecordersController, as the tool bar records: Record connects to
    /// the recording application or launches it (a test without an application gets the configure dialog), the ribbon
    /// tab's instances connect to a running one or launch a new one, the help tab's button launches one with the
    /// recorder's trace shown.
    /// </summary>
    internal partial class WpfPkg
    {
        private bool HandleRecorderCommand(ICommand command, object parameter)
        {
            Test test = Orchestrator.Current.ActiveTest as Test;
            if (command == Wpf.Commands.RecordingLaunchRecorder)
            {
                if (string.IsNullOrEmpty(test.WpfAppPath))
                {
                    ShowConfigureApplication(test);
                    return true;
                }
                Orchestrator.Current.UIProject.SetHostStatus("Launching recorder...", true);
                RecordersController.EnsureActiveRecordingApplication(ApplicationLaunched, test.ExpandedWpfAppPath);
            }
            else if (command == Wpf.Commands.RecordingLaunchNewRecorder)
            {
                Orchestrator.Current.UIProject.SetHostStatus("Launching recorder...", true);
                RecordersController.LaunchApplication(ApplicationLaunched, test.ExpandedWpfAppPath);
            }
            else if (command == Wpf.Commands.RecordingConnectRecorder)
            {
                Orchestrator.Current.UIProject.SetHostStatus("Connecting recorder...", true);
                RecordersController.ConnectToExistingApplication((int)parameter, ApplicationLaunched);
            }
            else if (command == Wpf.Commands.HelpDebugRecord)
            {
                Orchestrator.Current.Recorders[TestType.Wpf].LaunchNewRecorder(null, FloatingUIMode.Debug, BrowserType.NativeApp, test.ExpandedWpfAppPath);
            }
            else
            {
                return false;
            }
            return true;
        }

        private void ShowConfigureApplication(Test test)
        {
            ModalWindow.Show(new ConfigureApplication(test), null);
        }

        /// <summary>
        /// The end of a launch or connection: the application's window is brought to the front, or the failure goes to
        /// the status bar and its error to the log.
        /// </summary>
        private void ApplicationLaunched(IAutomationHost host, string error)
        {
            if (host != null)
            {
                Orchestrator.Current.UIProject.SetHostStatus("Ready", false);
                host.SetWindowFocus();
            }
            else
            {
                Orchestrator.Current.UIProject.SetHostStatus("Unable to launch recorder. Please see log (Help Tab) for more information.", false);
                TraceInfo.Recording.WriteLine("Error launching the recorder. Error : " + error);
            }
        }
    }
}
