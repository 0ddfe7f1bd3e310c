/*
 * Checks whether a UI Automation element has the layout of an Edge download-complete notification
 * bar and, if it does, keeps its text and close elements. Every check runs in the constructor, and
 * any failed check or thrown exception returns early. In that case Success stays false and the
 * element properties stay null, so callers must read Success before they use TextElement or
 * CloseButton.
 */
using System.Windows.Automation;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.Common;
using ArtOfTest.Common.Extensions;

namespace Telerik.TestStudio.DialogMatches.Edge
{
    internal class EdgeDownloadCompleteNotificationBarDialogMatch : IDownloadCompleteNotificationBarDialogMatch
    {
        #region IDialogMatch Members

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="element"></param>
        public EdgeDownloadCompleteNotificationBarDialogMatch(AutomationElement element)
        {
            AutomationElement text, closeButton;
            try
            {
                // The bar must have four or five control children; any other count rejects it
                // before any child is searched.
                if (element.GetControlChildrenCount() < 4 || element.GetControlChildrenCount() > 5)
                    return;

                text = element.GetControlFirstChild((AutomationElement ch) => ch.Current.ControlType == ControlType.Text);
                if (text == null) return;

                // Either an Open or a Run button is enough, and the element is rejected only when
                // both are missing.
                if (DownloadNotificationBar.GetOpenButton(element) == null && DownloadNotificationBar.GetRunButton(element) == null) return;

                // The open-folder button is not required on build 10240; every other build value
                // must have it.
                if (RegistryConstants.WindowsBuildVersion != 10240)
                {
                    if (DownloadNotificationBar.GetOpenFolderButton(element) == null) return;
                }

                if (DownloadNotificationBar.GetViewDownloadsButton(element) == null) return;
                // Builds up to 14393 look for a close button and later builds look for a dismiss
                // button; whichever is found is stored as CloseButton.
                if (RegistryConstants.WindowsBuildVersion <= 14393)
                {
                    closeButton = DownloadNotificationBar.GetCloseButton(element);
                }
                else
                {
                    closeButton = DownloadNotificationBar.GetDismissButton(element);
                }
                if (closeButton == null) return;
            }
            catch
            {
                // Any exception thrown by the automation calls is treated as no match.
                return;
            }


            // The properties are set only here, after every check has passed, so a failed match
            // never exposes partly found elements.
            this.TextElement = text;
            this.CloseButton = closeButton;
            this.Success = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the text element
        /// </summary>
        public AutomationElement TextElement { get; private set; }

        /// <summary>
        /// Gets the close button
        /// </summary>
        public AutomationElement CloseButton { get; private set; }

        /// <summary>
        /// Gets the notification bar
        /// </summary>
        public AutomationElement NotificationBar { get; private set; }

        /// <summary>
        /// Is Dialog match successful
        /// </summary>
        public bool Success { get; private set; }

        #endregion
    }
}
