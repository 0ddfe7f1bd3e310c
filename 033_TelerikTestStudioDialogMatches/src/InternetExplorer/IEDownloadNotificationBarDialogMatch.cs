/*
 * Recognises the notification bar that prompts about a download, starting from a frame pane. The
 * given element must be a pane with the class name "Frame Notification Bar", and its child of
 * class "DirectUIHWND" that carries the bar's name is taken as the bar. Inside the bar, a child
 * with the text element's name that supports the value pattern must hold text matching one of
 * three prompt patterns. Save, close and cancel buttons must all be found. Only the bar itself is
 * stored, and Success stays false on any failure.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System;
using System.Linq;
using System.Windows.Automation;
using ArtOfTest.WebAii.Win32.Dialogs;

namespace Telerik.TestStudio.DialogMatches.InternetExplorer
{
    class IEDownloadNotificationBarDialogMatch : IDownloadNotificationBarDialogMatch
    {
        public IEDownloadNotificationBarDialogMatch(AutomationElement element)
        {
            // The class name and control type are checked before any child search, so an unrelated
            // element is rejected without walking its children.
            if (element.Current.ClassName != "Frame Notification Bar")
            {
                return;
            }

            if (element.Current.ControlType != ControlType.Pane)
            {
                return;
            }

            AutomationElement notificationBar = element.GetControlChild(x => 
                x.Current.Name == DownloadNotificationBar.AUTOMATION_CONTROL_NAME_NOTIFICATIONBAR &&
                x.Current.ClassName == "DirectUIHWND"
            );

            if (notificationBar == null)
            {
                return;
            }

            // The ValuePattern requirement means GetCurrentValue below reads from an element that
            // exposes a value, not just from one with the expected name.
            AutomationElement textElement = notificationBar.GetControlChild(child => 
                child.Current.Name == DownloadNotificationBar.AUTOMATION_CONTROL_NAME_NOTIFICATIONBAR_TEXT &&
                child.GetSupportedPatterns().Contains(ValuePattern.Pattern)
            );

            if (textElement == null)
            {
                return;
            }

            string text = textElement.GetCurrentValue();

            // A match with any one of the three prompt patterns is enough; text that matches none
            // of them rejects the bar.
            if (
                !(
                    DownloadNotificationBar.IE9DOWNLOAD_OPEN_OR_SAVE_PROMPT_REGEX.IsMatch(text) ||
                    DownloadNotificationBar.IE9DOWNLOAD_RUN_OR_OPEN_PROMPT_REGEX.IsMatch(text) ||
                    DownloadNotificationBar.IE9DOWNLOAD_SAVE_PROMPT_REGEX.IsMatch(text)
                )
            )
            {
                return;
            }

            // All three buttons must be found for a match, but none of them is stored.
            AutomationElement saveButton = DownloadNotificationBar.GetSaveButton(notificationBar);

            if (saveButton == null)
            {
                return;
            }

            AutomationElement closeButton = DownloadNotificationBar.GetCloseButton(notificationBar);

            if (closeButton == null)
            {
                return;
            }

            AutomationElement cancelButton = DownloadNotificationBar.GetCancelButton(notificationBar);

            if (cancelButton == null)
            {
                return;
            }

            NotificationBar = notificationBar;

            Success = true;
        }

        public AutomationElement NotificationBar { get; private set; }

        public bool Success { get; private set; }
    }
}
