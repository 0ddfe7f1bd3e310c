/*
 * Polls the target browser for an open JavaScript dialog and raises a detection event carrying the
 * dialog type it reports. Each tick stops the monitor timer, sends an information command to the
 * browser, parses the response into a CDPDialogType and restarts the timer, so checks never
 * overlap and polling continues after a failed command.
 */
using System;
using System.Management.Instrumentation;
using System.Windows.Threading;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;

namespace ArtOfTest.WebAii.Win32.Dialogs.DialogListeners
{
    internal class CDPDialogListener : BaseDialogListener
    {
        /// <summary>
        /// Creates an instance of this dialog listener. 
        /// </summary>
        /// <param name="targetBrowserType">The target browser type.</param>
        /// <param name="dispatcher">WPF UI Dispatcher</param>
        /// <param name="targetBrowser">Target Browser</param>
        public CDPDialogListener(BrowserType targetBrowserType, Dispatcher dispatcher, Browser targetBrowser) :
            base(targetBrowserType, null, dispatcher, targetBrowser)
        {
        }

        public override bool IsCDPManaged => true;

        protected override void PeriodicDialogCheck(object sender, EventArgs e)
        {
            // Stopping first means another tick cannot start a second check while this one waits
            // on the browser command.
            DialogMonitorTimer.Stop();

            try
            {
                if (TargetBrowser != null)
                {
                    var q = new BrowserCommand(BrowserCommandType.Information, BrowserInformationType.OpenedJSDialog, BrowserActionType.None, null, null);

                    q = TargetBrowser.ExecuteCommand(q, false, false);

                    CDPDialogType t;
                    // The response must be non-empty and parse as a CDPDialogType name; an error
                    // result, an empty response or an unrecognised name raises nothing.
                    if (!q.InError && !string.IsNullOrEmpty(q.Response) && Enum.TryParse(q.Response, out t))
                    {
                        OnCDPDialogDetected(t, TargetBrowser);
                    }
                }
            }
            catch(Exception)
            {

            }

            // This runs after the catch, so an exception from ExecuteCommand does not end polling.
            DialogMonitorTimer.Start();
        }
    }
}
