/*
 * Fills in and submits, or cancels, a credential dialog. IELogOnDialogPerformer locates the user
 * name and password edit controls by handle, writes them with WM_SETTEXT and clicks the OK button
 * by caption, while CommonLogOnDialogPerformer only focuses the parent window and types into
 * whichever field has focus, pausing between steps. Both take the window and DialogButton at
 * construction and receive the credentials in Perform.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using Keys = System.Windows.Forms.Keys;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    internal class IELogOnDialogPerformer : ILogOnHandlePerformer
    {
        private Window _window;
        private DialogButton _dismissButton;

        public IELogOnDialogPerformer(Window window, DialogButton dismissButton)
        {
            _window = window;
            _dismissButton = dismissButton;
        }

        private void FindUserAndPassFields(out IntPtr userNameField, out IntPtr passwordField)
        {
            // initialize 
            userNameField = IntPtr.Zero;
            passwordField = IntPtr.Zero;

            // Before Windows 7 the fields are reached through nested dialog item IDs: the first
            // GetDlgItem returns a container control, and the next two are looked up inside it.
            if (!Utils.IsWin7OrLater())  //Windows Vista
            {
                IntPtr dialogFields = NativeMethods.User32.GetDlgItem(this._window.Handle, 1002);
                userNameField = NativeMethods.User32.GetDlgItem(dialogFields, 1003);
                passwordField = NativeMethods.User32.GetDlgItem(dialogFields, 1005);
            }
            else
            {
                // From Windows 7 on, the layout is recognised only by the exact number of child
                // windows; any other count leaves both handles as IntPtr.Zero, which
                // WriteTextToField then skips. For example, 17 children gives the user name at
                // index 14 and the password at index 16.
                if (_window.AllChildren.Count == 15) //Windows 7, 12.40.9600.18394, just password
                {
                    // Only the password is located in this layout, so a supplied user name is
                    // never written.
                    passwordField = _window.AllChildren[14].Handle;
                    return;
                }
                if (_window.AllChildren.Count == 17) //Windows 7 12.0.9200.17118 (based on ie8)
                {
                    userNameField = _window.AllChildren[14].Handle;
                    passwordField = _window.AllChildren[16].Handle;
                    return;
                }
                if (_window.AllChildren.Count == 19) //Windows 7 12.0.9200.17118 (based on ie8)
                {
                    userNameField = _window.AllChildren[16].Handle;
                    passwordField = _window.AllChildren[18].Handle;
                    return;
                }
            }
        }

        private void WriteTextToField(string text, IntPtr field)
        {
            // Null or empty text and a zero handle both mean nothing is written, so a field that
            // was not found is left as it is.
            if (string.IsNullOrEmpty(text))
                return;

            if (field == IntPtr.Zero)
                return;

            // This works much better than setWindowtext, and the old way, by selecting all, deleting, and sending WM_CHAR messages
            int result = NativeMethods.User32.SendMessage(field, (int)Constants.WindowMessages.WM_SETTEXT, IntPtr.Zero, text);
            if (result == 0)
            {
                System.Runtime.InteropServices.Marshal.GetLastWin32Error();
            }
        }

        #region ILogOnHandlePerformer Members

        public void Perform(string userName, string password)
        {
            this._window.SetFocus();
            this._window.WaitForStable();

            switch (this._dismissButton)
            {
                case DialogButton.OK:
                    // Now locate the username and the password field
                    IntPtr usernameField = IntPtr.Zero;
                    IntPtr passwordField = IntPtr.Zero;
                    FindUserAndPassFields(out usernameField, out passwordField);

                    // Write the user and pass to their field
                    WriteTextToField(userName, usernameField);
                    WriteTextToField(password, passwordField);

                    // Now locate and press the ok button.
                    Button okButton = new Button((HWND)_window.Handle, LogonDialog.OK_BUTTON_TITLE);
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

    internal class CommonLogOnDialogPerformer : ILogOnHandlePerformer
    {
        private Window _parentWindow;
        private DialogButton _dismissButton;

        public CommonLogOnDialogPerformer(Window parentWindow, DialogButton dismissButton)
        {
            _parentWindow = parentWindow;
            _dismissButton = dismissButton;
        }

        public void Perform(string userName, string password)
        {
            Desktop desktop = new Desktop(Manager.Current);
            _parentWindow.SetFocus();
            // Every step is separated by a fixed one-second sleep; with both a user name and a
            // password, Perform waits four seconds in total before pressing Enter.
            Thread.Sleep(1000);

            switch (this._dismissButton)
            {
                case DialogButton.OK:
                    if (!string.IsNullOrEmpty(userName))
                    {
                        desktop.KeyBoard.TypeText(userName);
                        Thread.Sleep(1000);
                    }

                    // Unlike the user name, an empty but non-null password still sends Tab, so
                    // focus moves to the second field even though nothing is typed.
                    if (password != null)
                    {
                        desktop.KeyBoard.KeyPress(Keys.Tab);
                        Thread.Sleep(1000);
                        desktop.KeyBoard.TypeText(password);
                        Thread.Sleep(1000);
                    }

                    desktop.KeyBoard.KeyPress(Keys.Enter);
                    break;

                case DialogButton.CANCEL:
                    desktop.KeyBoard.KeyPress(Keys.Escape);
                    break;
            }
        }
    }
}
