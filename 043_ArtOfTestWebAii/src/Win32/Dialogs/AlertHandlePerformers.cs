/*
 * Dismisses a JavaScript alert in one of four ways, chosen by which performer the caller builds:
 * keystrokes sent to a focused dialog window, a click on a caption-matched child button, an invoke
 * on a UI Automation element, or a HandleDialog command sent to the browser. Each performer stores
 * its target and the requested DialogButton in its constructor and acts only when Perform is
 * called. Button captions shared with other performers come from HandlerPerformersConstants.
 */
using System.IO;
using System.Windows.Automation;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Extensions;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    internal static class HandlerPerformersConstants
    {
        /// <summary>
        /// Static initializers run once, so each caption is read from its .mui file under
        /// MUI.MUIDirectory the first time the class is used and is then shared by the performers
        /// that look up a button by that title.
        /// </summary>
        internal static string OK_BUTTON_TITLE = MUI.GetString(Path.Combine(MUI.MUIDirectory, "ieframe.dll.mui"), 8420, "OK");
        internal static string CANCEL_BUTTON_TITLE = MUI.GetString(Path.Combine(MUI.MUIDirectory, "wininet.dll.mui"), 2007, "Cancel");
    }

    internal class CommonAlertHandlePerformer : IDialogHandlePerformer
    {
        private DialogButton _dismissButton;
        private Window _window;

        public CommonAlertHandlePerformer(Window dialogWindow, DialogButton dismissButton)
        {
            _window = dialogWindow;
            _dismissButton = dismissButton;
        }

        #region IDialogHandlePerformer Members

        public void Perform()
        {
            // Key presses go through the desktop keyboard rather than to a window handle, so the
            // dialog must be active and focused first or Enter and Escape would reach another
            // window.
            _window.SetActive();
            _window.SetFocus();

            // When the dialog has a WebViewWindowClass descendant, focus moves into it so the
            // following key press goes to that child rather than to the outer dialog window.
            Window webviewWindowClass = WindowManager.FindWindowRecursively(_window.Handle, "WebViewWindowClass", 0);
            if (webviewWindowClass != null)
            {
                webviewWindowClass.SetFocus();
            }

            Desktop desktop = new Desktop(Manager.Current);
            switch (this._dismissButton)
            {
                case DialogButton.OK:
                    desktop.KeyBoard.KeyPress(Keys.Enter);
                    break;
                case DialogButton.CLOSE:
                    desktop.KeyBoard.KeyPress(Keys.Escape);
                    break;
            }
        }
        #endregion
    }

    internal class IEAlertHandlePerformer : IDialogHandlePerformer
    {
        private DialogButton _dismissButton;
        private Window _window;

        public IEAlertHandlePerformer(Window dialogWindow, DialogButton dismissButton)
        {
            _window = dialogWindow;
            _dismissButton = dismissButton;
        }

        #region IDialogHandlePerformer Members

        public void Perform()
        {
            switch (this._dismissButton)
            {
                case DialogButton.OK:

                    // The child button whose caption equals the shared OK title is found and
                    // clicked directly, so no focus or keyboard step is needed here; CLOSE closes
                    // the dialog window instead.
                    Button okButton = new Button((HWND)_window.Handle, HandlerPerformersConstants.OK_BUTTON_TITLE);
                    okButton.Click();
                    break;
                case DialogButton.CLOSE:
                    _window.Close();
                    break;
            }
        }
        #endregion
    }

    internal class PerformInvokeAlertHandlePerformer : IDialogHandlePerformer
    {
        private AutomationElement _okButton;

        public PerformInvokeAlertHandlePerformer(AutomationElement okButton)
        {
            _okButton = okButton;
        }

        #region IDialogHandlePerformer Members

        public void Perform()
        {
            // A performer built without an element does nothing when performed.
            if (_okButton == null)
                return;

            _okButton.PerformInvoke();
        }
        #endregion
    }

    internal class HeadlessAlertHandlePerformer : IDialogHandlePerformer
    {
        private DialogButton dismissButton;
        private Browser browser;

        public HeadlessAlertHandlePerformer(Browser browser, DialogButton dismissButton)
        {
            this.browser = browser;
            this.dismissButton = dismissButton;
        }

        public void Perform()
        {
            // Data starts null and is filled in per button; string.Join writes the enum by its
            // name, so OK sends "Alert-%$%-TS-%$%-accept" and CLOSE sends the same prefix with
            // "dismiss".
            BrowserCommand cmd = new BrowserCommand(BrowserCommandType.Action, BrowserInformationType.OpenedJSDialog, BrowserActionType.HandleDialog, null, null);

            switch (this.dismissButton)
            {
                case DialogButton.OK:
                    cmd.Data = string.Join("-%$%-TS-%$%-", CDPDialogType.Alert, "accept");
                    this.browser.ExecuteCommand(cmd);
                    break;

                case DialogButton.CLOSE:
                    cmd.Data = string.Join("-%$%-TS-%$%-", CDPDialogType.Alert, "dismiss");
                    this.browser.ExecuteCommand(cmd);

                    break;
            }
        }
    }
}
