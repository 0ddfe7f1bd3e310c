/*
 * Clicks a button in a leave-page dialog window by its caption, trying the OnBeforeUnloadDialog
 * captions first and the shared HandlerPerformersConstants captions as a fallback.
 */
using System;
using System.Windows.Forms;
using ArtOfTest.Common.Win32;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    internal class IEOnBeforeUnloadDialogPerformer : IDialogHandlePerformer
    {
        private Window _window;
        private DialogButton _dismissButton;
        /// <summary>
        /// Holds the last button created by Perform; each call overwrites it.
        /// </summary>
        private Button btn;

        #region IDialogHandlePerformer Members
        public IEOnBeforeUnloadDialogPerformer(Window window, DialogButton dismissButton)
        {
            _window = window;
            _dismissButton = dismissButton;
        }


        public void Perform()
        {
            switch (this._dismissButton)
            {
                // CANCEL dismisses the leave-page dialog the same way as CLOSE.
                case DialogButton.CANCEL:
                    goto case DialogButton.CLOSE;
                case DialogButton.OK:
                    try
                    {
                        // If finding or clicking the button by IE90_OK_BUTTON_TITLE throws
                        // ArgumentException, the shared OK caption is tried; an exception from
                        // that second attempt propagates out of Perform.
                        btn = new Button((HWND)_window.Handle, OnBeforeUnloadDialog.IE90_OK_BUTTON_TITLE);
                        btn.Click();
                    }
                    catch (ArgumentException)
                    {
                        btn = new Button((HWND)_window.Handle, HandlerPerformersConstants.OK_BUTTON_TITLE);
                        btn.Click();
                    }
                    break;
                case DialogButton.CLOSE:
                    try
                    {
                        // The same two-step caption lookup is used for the cancel button, which
                        // both CANCEL and CLOSE reach.
                        btn = new Button((HWND)_window.Handle, OnBeforeUnloadDialog.IE90_CANCEL_BUTTON_TITLE);
                        btn.Click();
                    }
                    catch (ArgumentException)
                    {
                        btn = new Button((HWND)_window.Handle, HandlerPerformersConstants.CANCEL_BUTTON_TITLE);
                        btn.Click();
                    }
                    break;
            }
        }
        #endregion
    }
}
