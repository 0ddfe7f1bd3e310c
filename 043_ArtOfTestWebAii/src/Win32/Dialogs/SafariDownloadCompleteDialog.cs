using System;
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
    using NativeMethods = ArtOfTest.Common.Win32.NativeMethods;

    /// <summary>
    /// Recognises Safari's download window; it either closes it at once or waits for another window
    /// to take the foreground.
    /// </summary>
    internal class SafariDownloadCompleteDialog : BaseDialog, IDownloadCompleteDialog
    {
        // Member to track window closing hook
        private WinEventHook _hook;

        //-------------------------------------------------------------
        // Structs and Enums
        //-------------------------------------------------------------
        #region Structs and Enums

        void AttachClosingHook()
        {
            // Listens only for foreground changes, out of context, so the callback runs in this
            // process.
            _hook = new WinEventHook(Window, NativeMethods.AccessibleEvents.SystemForeground, NativeMethods.AccessibleEvents.SystemForeground,
                0, NativeMethods.SetWinEventHookParameter.WINEVENT_OUTOFCONTEXT);
            _hook.ForegroundWindowChanged += OnHookForegroundWindowChanged;
        }

        void OnHookForegroundWindowChanged(object sender, WindowEventArgs e)
        {
            // Only a window that still exists and is enabled gets closed; other foreground events
            // leave the hook attached to wait for the next one.
            if (e.Window.Exists && e.Window.Enabled)
            {
                e.Window.Close();
                // The hook is released after the first qualifying event so later foreground
                // changes close nothing else.
                _hook.Dispose();
                _hook = null;
                CurrentState = DialogCurrentState.Handled;
            }
        }

        #endregion

        //-------------------------------------------------------------
        // Public & Internal & Protected Members
        //-------------------------------------------------------------
        #region Public & Internal & Protected Members

        bool _waitForDownloadCompleted = true;

        /// <summary>
        /// Initializes a new instance of a download complete dialog.
        /// </summary>
        /// <param name="parentBrowser">
        /// The Browser that owns this download complete dialog.
        /// </param>
        /// <param name="dismissButton">
        /// Specify which button to use when dismissing the dialog.
        /// </param>
        public SafariDownloadCompleteDialog(Browser parentBrowser, DialogButton dismissButton, Desktop desktopObject)
            : base(parentBrowser, dismissButton) { }

        /// <summary>
        /// Passing false makes Handle wait for a foreground change instead of closing at once, and
        /// makes IsDownloadCompeteDialog always return false.
        /// </summary>
        public SafariDownloadCompleteDialog(Browser parentBrowser, DialogButton dismissButton, bool waitForDownloadCompleted)
            : base(parentBrowser, dismissButton)
        {
            _waitForDownloadCompleted = waitForDownloadCompleted;
        }

        /// <summary>
        /// Determines if this dialog is currently active by inspecting
        /// the input collection of windows.
        /// </summary>
        /// <param name="dialogs">A WindowCollection object that contains
        /// a collection of Windows that needs to be inspected for
        /// this dialog. This list usually contains all of the windows
        /// for the main window.</param>
        /// <returns>Returns true if the dialog is active. Otherwise
        /// false is returned.</returns>
        public override bool IsDialogActive(WindowCollection dialogs)
        {
            // The first window that the Safari matcher accepts becomes this dialog's window; later
            // windows are not checked.
            foreach (Window window in dialogs)
            {
                var ae = AutomationElement.FromHandle(window.Handle);
                var match = DialogMatchProvider?.CreateDialogMatch<DialogMatchDialogTypeContracts.IDownloadCompleteDialogMatch>(
                    BrowserType.Safari, ae);

                if (match != null && match.Success)
                {
                    SetDialogWindow(window);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Handles the current dialog. This involves the following actions
        /// in order:
        /// 1. Invoke the BeforeHandle event. This gives an opportunity to
        /// handle the event manually.
        /// 2. Check if there is a HandlerDelegate set, in which case the
        /// delegate will be invoked. If not, the default action will be
        /// performed.
        /// </summary>
        public override void Handle()
        {
            OnBeforeHandle(new EventArgs());

            // A custom delegate replaces both default paths and must set CurrentState itself.
            if (HandlerDelegate != null)
            {
                HandlerDelegate(this);
            }
            else
            {
                // Errors from closing or hooking are swallowed, leaving the state unchanged.
                try
                {
                    if (_waitForDownloadCompleted)
                    {
                        Window.Close();
                        CurrentState = DialogCurrentState.Handled;
                    }
                    else
                    {
                        // State becomes Handled only later, from the hook callback, not on return
                        // from here.
                        AttachClosingHook();
                    }
                }
                catch
                {
                }
            }
        }
        #endregion

        bool IDownloadCompleteDialog.IsDownloadCompeteDialog(Window window)
        {
            // With waiting disabled this never reports a match, whatever the window.
            if (_waitForDownloadCompleted)
            {
                var ae = AutomationElement.FromHandle(window.Handle);
                var match = DialogMatchProvider?.CreateDialogMatch<DialogMatchDialogTypeContracts.IDownloadCompleteDialogMatch>(
                    BrowserType.Safari, ae);

                if (match != null && match.Success)
                    return true;
            }
            return false;
        }

        private static IntPtr SAFARI_DOWNLOAD_COMPLETE_MSG = new IntPtr((int)NativeMethods.User32.RegisterWindowMessage("ArtOfTest.Connector.Safari.DownloadCompleteDialogMsg"));

        /// <summary>
        /// The message is sent to the ListBox found under the given window, not to the window
        /// itself.
        /// </summary>
        void IDownloadCompleteDialog.ModifyMessageParams(ref IntPtr handle, ref NativeMethods.COPYDATASTRUCT lParam)
        {
            // Click on the connector window, but it goes to the parent window of the
            // list box. Drill till we find it
            handle = WindowManager.FindWindowRecursively(handle, "ListBox", 0).Handle;
            // Unlike the Firefox dialog, no payload is set here; only the message id is changed.
            lParam.dwData = SAFARI_DOWNLOAD_COMPLETE_MSG;
        }
    }
}
