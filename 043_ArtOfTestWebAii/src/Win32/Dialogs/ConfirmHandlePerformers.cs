/*
 * Answers a JavaScript confirm dialog with OK, or with CANCEL or CLOSE, which the performers that
 * take a DialogButton handle alike. The variants differ in how they reach the dialog: keyboard
 * input to the focused window, a caption-matched button click or a window close, an invoke on a UI
 * Automation element, or a HandleDialog command executed by the browser. Each performer stores its
 * targets at construction and acts when Perform runs.
 */
using System.Windows.Automation;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Extensions;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    internal class CommonConfirmHandlePerformer : IDialogHandlePerformer
    {
        private DialogButton _dismissButton;
        private Window _window;

        public CommonConfirmHandlePerformer(Window dialogWindow, DialogButton dismissButton)
        {
            _window = dialogWindow;
            _dismissButton = dismissButton;
        }

        #region IDialogHandlePerformer Members

        public void Perform()
        {
            Desktop desktop = new Desktop(Manager.Current);
            _window.SetActive();
            _window.SetFocus();
            // Waiting for the window to become stable after activating it lets the dialog finish
            // appearing before Enter or Escape is sent through the desktop keyboard, which goes to
            // whatever has focus.
            _window.WaitForStable();

            switch (this._dismissButton)
            {
                case DialogButton.OK:
                    desktop.KeyBoard.KeyPress(Keys.Enter);
                    break;
                case DialogButton.CANCEL:
                case DialogButton.CLOSE:
                    desktop.KeyBoard.KeyPress(Keys.Escape);
                    break;
            }
        }
        #endregion
    }

    internal class IEConfirmHandlePerformer : IDialogHandlePerformer
    {
        private DialogButton _dismissButton;
        private Window _window;

        public IEConfirmHandlePerformer(Window dialogWindow, DialogButton dismissButton)
        {
            _window = dialogWindow;
            _dismissButton = dismissButton;
        }

        #region IDialogHandlePerformer Members

        public void Perform()
        {
            // OK clicks the child button that matches the shared OK caption; CANCEL and CLOSE both
            // close the window without looking for a Cancel button.
            _window.WaitForStable();
            switch (this._dismissButton)
            {
                case DialogButton.OK:
                    Button okButton = new Button((HWND)_window.Handle, HandlerPerformersConstants.OK_BUTTON_TITLE);
                    okButton.Click();
                    break;
                case DialogButton.CANCEL:
                case DialogButton.CLOSE:
                    _window.Close();
                    break;
            }
        }
        #endregion
    }


    internal class PerformInvokeConfirmHandlePerformer : IDialogHandlePerformer
    {
        private AutomationElement _button;

        public PerformInvokeConfirmHandlePerformer(AutomationElement button)
        {
            _button = button;
        }

        #region IDialogHandlePerformer Members
        public void Perform()
        {
            if (_button == null) // user could have passed null
                return;

            _button.PerformInvoke();
        }
        #endregion
    }

    internal class HeadlessConfirmHandlePerformer : IDialogHandlePerformer
    {
        private DialogButton dismissButton;
        private Browser browser;
        /// <summary>
        /// The caller supplies the dialog type instead of it being fixed, and it becomes the first
        /// field of the command data.
        /// </summary>
        private CDPDialogType dialogType;

        public HeadlessConfirmHandlePerformer(Browser browser, DialogButton dismissButton, CDPDialogType dialogType)
        {
            this.browser = browser;
            this.dismissButton = dismissButton;
            this.dialogType = dialogType;
        }

        public void Perform()
        {
            BrowserCommand cmd = new BrowserCommand(BrowserCommandType.Action, BrowserInformationType.OpenedJSDialog, BrowserActionType.HandleDialog, null, null);

            switch (this.dismissButton)
            {
                case DialogButton.OK:
                    // The enum value is written by its name, so for a type named X, OK sends
                    // "X-%$%-TS-%$%-accept" and CANCEL or CLOSE send "X-%$%-TS-%$%-dismiss".
                    cmd.Data = string.Join("-%$%-TS-%$%-", dialogType, "accept");
                    this.browser.ExecuteCommand(cmd);

                    break;
                case DialogButton.CANCEL:
                case DialogButton.CLOSE:
                    cmd.Data = string.Join("-%$%-TS-%$%-", dialogType, "dismiss");
                    this.browser.ExecuteCommand(cmd);

                    break;
            }
        }
    }
}
