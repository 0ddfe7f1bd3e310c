/*
 * Recognizes Internet Explorer's download-complete notification bar by asking the dialog match
 * provider to test a UI Automation element, and keeps the matched bar once a match succeeds.
 */
using System.Runtime.Remoting;
using System.Runtime.ConstrainedExecution;
using ArtOfTest.Common.Win32;
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using System.Windows.Forms;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32.Dialogs;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    public class IE9DownloadCompleteNotificationBar : DownloadNotificationBar
    {
        public IE9DownloadCompleteNotificationBar(Browser parentBrowser, DialogButton dismissButton)
            : base(parentBrowser, dismissButton) { }

        /// <summary>
        /// Verifies and initializes dialog from AutomationElement.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public override bool MatchesUIAutomationElement(AutomationElement element)
        {
            // With no DialogMatchProvider set, the null-conditional call yields null, so the
            // element is not matched.
            var match = DialogMatchProvider?.CreateDialogMatch<DialogMatchDialogTypeContracts.IDownloadCompleteNotificationBarDialogMatch>(
                BrowserType.InternetExplorer, element);

            if (match != null && match.Success)
            {
                // Keeps the bar found by the match rather than the element passed in.
                NotificationBar = match.NotificationBar;
                return true;
            }

            return false;
        }
    }
}
