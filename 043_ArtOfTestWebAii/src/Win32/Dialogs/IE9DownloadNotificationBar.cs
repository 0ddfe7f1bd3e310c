using System;
using System.Runtime.Remoting;
using System.Runtime.ConstrainedExecution;
using ArtOfTest.Common.Win32;
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using System.Threading;
using System.Windows.Forms;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32.Dialogs;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    /// <summary>
    /// Recognises the Internet Explorer bar that asks what to do with a download, and can choose
    /// Save As from its save button's menu.
    /// </summary>
    public class IE9DownloadNotificationBar : DownloadNotificationBar
    {
        //-------------------------------------------------------------
        // Constructor and Private fields
        //-------------------------------------------------------------
        #region Constructor and Private Fields

        // The desktop as passed.
        private readonly Desktop _desktopObject;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="parentBrowser">The browser which this notification bar in the window of.</param>
        /// <param name="dismissButton">The Button to Press in the notification bar. By default this is SAVE.</param>
        /// <remarks>
        /// Will be matches by an instance of <see cref="ArtOfTest.WebAii.Win32.Dialogs.DownloadNotificationBarMatch"/>
        /// </remarks>
        public IE9DownloadNotificationBar(Browser parentBrowser, DialogButton dismissButton)
            : base(parentBrowser, dismissButton) { }

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="parentBrowser">The browser which this notification bar is in the window of.</param>
        /// <param name="dismissButton">The Button to Press in the notification bar. By default this is SAVE.</param>
        /// <param name="desktopObject">The Desktop object that can be used to send keys to the top level window.</param>
        /// <remarks>
        /// Will be match by an instance of <see cref="ArtOfTest.WebAii.Win32.Dialogs.DownloadNotificationBarMatch"/>
        /// </remarks>
        public IE9DownloadNotificationBar(Browser parentBrowser, DialogButton dismissButton, Desktop desktopObject)
            : this(parentBrowser, dismissButton)
        {
            // Only this constructor sets the desktop; with the other one the SAVE path in Handle
            // uses the browser manager's desktop instead.
            _desktopObject = desktopObject;
        }

        #endregion

        /// <summary>
        /// <see cref="ArtOfTest.WebAii.Win32.Dialog.MatchesUIAutomationElement"/>
        /// <para>Declared to inherit documentation comments.</para>
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public override bool MatchesUIAutomationElement(AutomationElement element)
        {
            var match = DialogMatchProvider?.CreateDialogMatch<DialogMatchDialogTypeContracts.IDownloadNotificationBarDialogMatch>(
                BrowserType.InternetExplorer, element);

            // A null provider or a failed match both mean no match, and NotificationBar stays as
            // it was.
            if (match != null && match.Success)
            {
                NotificationBar = match.NotificationBar;
                return true;
            }

            return false;
        }

        /// <summary>
        /// <see cref="ArtOfTest.WebAii.Win32.Dialog.Handle"/>.
        /// <para>Declared to inherit documentation comments.</para>
        /// </summary>
        public override void Handle()
        {
            OnBeforeHandle(new EventArgs());

            if (DismissButton == DialogButton.SAVE)
            {
                // Each missing piece ends handling quietly without setting Handled, so the bar can
                // be found and handled again later.
                if (NotificationBar == null)
                    return;

                var saveButton = GetSaveButton(NotificationBar);
                if (saveButton == null)
                    return;

                // The invokable part is the first child of the save button, not the button itself.
                var firstChild = saveButton.GetControlFirstChild();
                if (firstChild == null)
                    return;

                // Gives the bar time to become ready before it is invoked; invoking too early may
                // not open the menu.
                Thread.Sleep(1000);

                // Invoke the save button to open the context menu
                firstChild.PerformInvoke();

                // Use the keyboard to make sure the "Save As" option is selected and then
                // press enter.
                // Down then Return selects the second menu entry, so this relies on that menu
                // order.
                Desktop desktop = _desktopObject ?? ParentBrowser.Manager.Desktop;
                desktop.KeyBoard.KeyPress(Keys.Down);
                desktop.KeyBoard.KeyPress(Keys.Return);
                CurrentState = DialogCurrentState.Handled;
            }
            else
            {
                base.Handle();
            }
        }
    }
}
