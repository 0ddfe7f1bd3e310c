/*
 * Recognises the notification bar shown when a download is complete, starting from any element
 * that DownloadNotificationBar.GetNotificationBar resolves to a bar. It finds the bar's text
 * element by name among all descendants and reads its value, which must match one of two
 * completion patterns. Both an open button and a close button must also be present. Success is set
 * only after all checks pass, and the bar, its text element and the close button are kept.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;

namespace Telerik.TestStudio.DialogMatches.InternetExplorer
{
    class IEDownloadCompleteNotificationBarDialogMatch : IDownloadCompleteNotificationBarDialogMatch
    {
        public IEDownloadCompleteNotificationBarDialogMatch(AutomationElement element)
        {
            AutomationElement notificationBar = DownloadNotificationBar.GetNotificationBar(element);
            if (notificationBar == null)
            {
                return;
            }

            AutomationElement textElement = notificationBar.FindFirst(TreeScope.Descendants,
                (AutomationElement.NameProperty).AsOperand() == DownloadNotificationBar.AUTOMATION_CONTROL_NAME_NOTIFICATIONBAR_TEXT);

            if (textElement == null)
            {
                return;
            }

            string text = textElement.GetCurrentValue();

            // The text must match either the plain or the secure completion pattern; any other
            // text rejects the bar.
            if (
                !(
                    DownloadNotificationBar.IE9DOWNLOAD_COMPLETE_PROMPT_REGEX.IsMatch(text) 
                    || 
                    DownloadNotificationBar.IE9DOWNLOAD_COMPLETE_SECURE_PROMPT_REGEX.IsMatch(text)
                )
            )
            {
                return;
            }

            // The open button must exist for a match but is not stored; only the close button is
            // kept.
            AutomationElement openButton = DownloadNotificationBar.GetOpenButton(notificationBar);

            if (openButton == null)
            {
                return;
            }

            AutomationElement closeButton = DownloadNotificationBar.GetCloseButton(notificationBar);

            if (closeButton == null)
            {
                return;
            }

            NotificationBar = notificationBar;
            TextElement = textElement;
            CloseButton = closeButton;

            Success = true;
        }

        public AutomationElement TextElement { get; private set; }

        public AutomationElement CloseButton { get; private set; }

        public AutomationElement NotificationBar { get; private set; }

        public bool Success { get; private set; }
    }
}
