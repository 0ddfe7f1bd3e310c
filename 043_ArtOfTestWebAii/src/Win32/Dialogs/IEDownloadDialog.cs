using System;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    /// <summary>
    /// Internet Explorer's "File Download" window (before the notification bar), answered with the
    /// button of its dismiss button: Open, Save, Run, Cancel, Close or OK.
    /// </summary>
    public class IEDownloadDialog : BaseDialog, IDialog
    {
        private const string TITLE = "File Download";

        /// <param name="desktopObject">The Desktop of the manager (the window is answered through its buttons).</param>
        public IEDownloadDialog(Browser parentBrowser, DialogButton dismissButton, Desktop desktopObject)
            : base(parentBrowser, dismissButton)
        {
        }

        public override bool IsDialogActive(WindowCollection dialogs)
        {
            return IsDialogActiveByTitleAndTextContent(dialogs, TITLE, false, null);
        }

        public override void Handle()
        {
            OnBeforeHandle(new EventArgs());

            if (HandlerDelegate != null)
            {
                HandlerDelegate(this);
                return;
            }

            try
            {
                // The captions carry an access key ("&Save"), so a part of the caption is matched.
                new Button(Window, ButtonCaption(DismissButton), true).Click();
                CurrentState = DialogCurrentState.Handled;
            }
            catch (Exception ex)
            {
                CurrentState = DialogCurrentState.InError;
                ErrorText = ex.Message;
            }
        }

        private static string ButtonCaption(DialogButton button)
        {
            switch (button)
            {
                case DialogButton.OPEN: return "Open";
                case DialogButton.SAVE: return "Save";
                case DialogButton.RUN: return "Run";
                case DialogButton.CANCEL: return "Cancel";
                case DialogButton.CLOSE: return "Close";
                default: return "OK";
            }
        }
    }
}
