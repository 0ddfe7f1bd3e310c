/*
 * Static entry points that start or attach recorders through the current Orchestrator and report
 * the resulting host, or an error message, through an Action<IAutomationHost, string> callback.
 * Browser launches ask for a browser type and reuse a running recorder of that type. For three
 * browser types they may close running instances after a Yes/No prompt before launching a new
 * recorder. WPF applications are launched, reused, or attached by process id through the WPF
 * recorder manager. Attach failures are traced and passed to the callback as a null host with an
 * error text. The remaining helpers show the recorder window for a host's technology and pause
 * recording for a host.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI.BrowserSelection;
using ArtOfTest.WebAii.Design.UI.Controls;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;
using ArtOfTest.WebAii.Wpf;
using Application = System.Windows.Forms.Application;


namespace ArtOfTest.WebAii.Design.UI
{
    internal static class RecordersController
    {
        public static void RunToStep(ProjectModel.AutomationStep step
                                    , Action<IAutomationHost, string> connectedCallback
                                    , BrowserType browserType,
            RecorderMode mode)
        {
            // A null step is traced and reported through the callback instead of being passed to
            // DesignTimeExecution.
            if (step == null)
            {
                TraceInfo.TestStudio.WriteLine("RecordersController 's automation step is 'null'");
                connectedCallback(null, "Unable to run the test case! Please see the error log.");
                return;
            }
            DesignTimeExecution.RunToHere(step, connectedCallback, browserType, mode);
        }

        /// <summary>
        /// Launch a new recorder with the url provided
        /// </summary>
        /// <param name="url">Url</param>
        /// <param name="connectedCallback">callback</param>
        public static void LaunchBrowserAndConnect(string url, Action<IAutomationHost, string> connectedCallback, bool giveFocus = true)
        {
            // InternetExplorer is only the starting value; EnsureActiveRecordingBrowser may
            // replace both it and url by reference before launching.
            BrowserType browserType = BrowserType.InternetExplorer;
            EnsureActiveRecordingBrowser(
            ref browserType, ref url, null, (host, error) =>
            {
                // A returned browser is focused when asked, then navigated to the possibly updated
                // url, and a navigation exception becomes the error text. A null or non-Browser
                // host is passed on unchanged.
                Browser browser = host as Browser;
                if (browser != null)
                {
                    if (giveFocus)
                    {
                        browser.Window.SetActive();
                        browser.Window.SetFocus();
                    }
                    try
                    {
                        browser.NavigateTo(url, true);
                    }
                    catch (Exception ex)
                    {
                        error = "Unable to navigate the browser. Error: " + ex.Message;
                    }
                }
                connectedCallback(host, error);
            });
        }

        /// <summary>
        /// Launch a new recorder with the existing browser
        /// </summary>
        /// <param name="browserHandle">existing browser handle</param>
        /// <param name="connectedCallback">callback</param>
        public static void ConnectToExistingBrowser(IntPtr browserHandle, Action<IAutomationHost, string> connectedCallback)
        {
            // Attach failures are traced and reported through connectedCallback with a null host.
            try
            {
                IRecorderWindowManager recordManager = Orchestrator.Current.Recorders[TestType.Web];
                RecordingSurface.RecorderParameters para = new RecordingSurface.RecorderParameters();
                para.Callback = connectedCallback;
                // A web attach always uses the InternetExplorer browser type with the single given
                // window handle.
                para.BrowserType = BrowserType.InternetExplorer;
                para.RecorderHandles = new[] { browserHandle };
                recordManager.AttachRecorder(para);
            }
            catch (Exception ex)
            {
                TraceInfo.Recording.ReportException(ex);
                // The null-conditional call means a null callback receives no report.
                connectedCallback?.Invoke(null, "Unable to attach the recorder. Error: " + ex.Message);
            }
        }



        public static void LaunchApplication(Action<IAutomationHost, string> callback, string appPath)
        {
            if (callback == null)
            {
                // A null callback is replaced by a no-op, so the recorder always has one to call.
                callback = (a, b) => { };
            }
            IWpfRecorderWindowManager recorder = Orchestrator.Current.Recorders[TestType.Wpf] as IWpfRecorderWindowManager;
            recorder.LaunchNewRecorder(callback, FloatingUIMode.Normal, BrowserType.NativeApp, appPath);
        }
        /// <summary>
        /// The active WPF recorder is reused and reported at once with an empty error; the
        /// application at appPath is launched only when none is active.
        /// </summary>
        public static void EnsureActiveRecordingApplication(Action<IAutomationHost, string> callback, string appPath)
        {
            if (callback == null)
            {
                callback = (a, b) => { };
            }
            IWpfRecorderWindowManager recorder = Orchestrator.Current.Recorders[TestType.Wpf] as IWpfRecorderWindowManager;
            WpfWindow currentRecorder = recorder.ActiveRecorder;
            if (currentRecorder != null)
            {
                callback(currentRecorder, string.Empty);
            }
            else
            {
                recorder.LaunchNewRecorder(callback, FloatingUIMode.Normal, BrowserType.NativeApp, appPath);
            }
        }

        /// <summary>
        /// Attach a recorder to the existing application
        /// </summary>
        /// <param name="processId">existing application process id</param>
        /// <param name="connectedCallback">callback</param>
        public static void ConnectToExistingApplication(int processId, Action<IAutomationHost, string> connectedCallback)
        {
            // As with browsers, attach failures are traced and reported through the callback.
            try
            {
                Orchestrator.Current.Recorders[TestType.Wpf].AttachRecorder(
                new RecordingSurface.RecorderParameters
                {
                    Callback = connectedCallback,
                    ProcessId = processId
                });
            }
            catch (Exception ex)
            {
                TraceInfo.Recording.ReportException(ex, ex.Message);
                connectedCallback?.Invoke(null, "Unable to attach the recorder. Error: " + ex.Message);
            }
        }

        public static void PauseRecording(IAutomationHost host)
        {
            IHtmlRecorderHostEventCallbacks recoderCallers
                = Orchestrator.Current.RecorderCallers.FirstOrDefault(x => x.Key == host.UniqueId)
                .Value;
            // When no recorder caller is registered under the host's UniqueId, nothing is paused.
            if (recoderCallers != null)
            {
                recoderCallers.ToggleRecording(false);
            }
        }
        public static void ShowRecorderWindow(IAutomationHost host, RecorderMode mode = RecorderMode.Recording)
        {
            Orchestrator.Current.ShowRecoderWindow(host.TechnologyType, mode);
        }

        /// <summary>
        /// Both callbacks are optional and replaced by no-ops. browserLaunched gets (null, null)
        /// when selection is refused or the user declines closing running instances. It gets the
        /// running recorder with a null error when one of the chosen type exists, and otherwise
        /// whatever the new recorder reports. browserLaunching runs only just before a new recorder
        /// is launched.
        /// </summary>
        public static void EnsureActiveRecordingBrowser(ref BrowserType browserType, ref string arguments, Action browserLaunching = null, Action<IAutomationHost, string> browserLaunched = null)
        {
            if (browserLaunching == null)
            {
                browserLaunching = () => { };
            }
            if (browserLaunched == null)
            {
                browserLaunched = (a, b) => { };
            }

            if (BrowserSelectionUtils.GetUserSelectedBrowserType(BrowserSelectionView.DialogModes.Recording, ref browserType, ref arguments) == false)
            {
                browserLaunched(null, null);
                return;
            }

            // Copied to a local because a ref parameter cannot be used inside the lambda below.
            BrowserType recorderBrowserType = browserType;
            IWebRecorderWindowManager webRecorder = Orchestrator.Current.Recorder as IWebRecorderWindowManager;
            Browser currentRecorder = webRecorder.GetRunningRecorders().FirstOrDefault(r => r.BrowserType == recorderBrowserType);
            if (currentRecorder != null)
            {
                browserLaunched(currentRecorder, null);
            }
            else
            {
                // Only these three browser types are checked for running processes; declining the
                // prompt ends with (null, null) and no launch.
                if (browserType == BrowserType.InternetExplorer
                    || browserType == BrowserType.MicrosoftEdge
                    || browserType == BrowserType.EdgeChromium)
                {
                    if (BrowserConfiguration.AreThereRunningProcessInstances(BrowserConfigurationUtils.GetBrowserProcessNameByBrowserType(browserType))
                        && PromptToCloseRunningBrowserInstances(BrowserConfigurationUtils.GetBrowserProcessNameByBrowserType(browserType)) == false)
                    {
                        browserLaunched(null, null);
                        return;
                    }
                }
                browserLaunching();
                webRecorder.LaunchNewRecorder(browserLaunched, FloatingUIMode.Normal, browserType, arguments);
            }
        }

        internal static bool PromptToCloseRunningBrowserInstances(string processName)
        {
            // Yes ends the running processes with that name and returns true; any other answer
            // leaves them running and returns false.
            if (Telerik.TestStudio.BaseUI.UI.MessageBoxes.ShowDialog("The running browser instances will be closed. Do you want to continue?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                BrowserConfiguration.EndRunningProcesses(processName);
                return true;
            }
            return false;
        }
    }
}
