using System;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    /// <summary>
    /// Handles the native file chooser of an upload: OPEN enters FilePath and opens it, CANCEL and
    /// CLOSE dismiss the chooser. The chooser is the window with the title whose controls the
    /// dialog-match plug-in finds (Windows only), or the Upload dialog that a DevTools-managed
    /// browser reports.
    /// </summary>
    public class FileUploadDialog : BaseDialog, IDialog
    {
        private IFileUploadDialogMatch _match;
        private Browser _cdpBrowser;

        public FileUploadDialog(Browser parentBrowser, string filePath, DialogButton dismissButton)
            : this(parentBrowser, filePath, dismissButton, null)
        {
        }

        /// <summary>
        /// With a null title the browser's usual title of the chooser is looked for.
        /// </summary>
        public FileUploadDialog(Browser parentBrowser, string filePath, DialogButton dismissButton, string title)
            : base(parentBrowser, dismissButton)
        {
            if (dismissButton != DialogButton.OPEN && dismissButton != DialogButton.CANCEL && dismissButton != DialogButton.CLOSE)
            {
                throw new ArgumentException("File upload dialogs can only be dismissed using an OPEN, CANCEL or CLOSE button");
            }
            FilePath = filePath;
            Title = title ?? UsualTitle(parentBrowser.BrowserType);
        }

        public string FilePath { get; set; }

        /// <summary>
        /// The caption of the chooser window.
        /// </summary>
        public string Title { get; set; }

        private static string UsualTitle(BrowserType browserType)
        {
            switch (browserType)
            {
                case BrowserType.InternetExplorer:
                    return "Choose File to Upload";
                case BrowserType.FireFox:
                    return "File Upload";
                default:
                    return "Open";
            }
        }

        /// <summary>
        /// Remembers the browser that reported the chooser: Handle answers it there.
        /// </summary>
        internal override bool MatchesCDPDialogType(CDPDialogType dialogType, Browser targetBrowser)
        {
            if (dialogType == CDPDialogType.Upload)
            {
                _cdpBrowser = targetBrowser;
                return true;
            }
            return false;
        }

        public override bool IsDialogActive(WindowCollection dialogs)
        {
            foreach (Window window in dialogs)
            {
                if (window.Caption != Title)
                {
                    continue;
                }
                IFileUploadDialogMatch match = this.DialogMatchProvider?.CreateDialogMatch<IFileUploadDialogMatch>(window);
                if (match != null && match.Success)
                {
                    Window = window;
                    _match = match;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the custom handler when there is one, else writes the path into the file name box
        /// and presses the button. A chooser that a DevTools-managed browser reported is answered
        /// there (a custom handler is marked InError).
        /// </summary>
        public override void Handle()
        {
            if (_cdpBrowser != null)
            {
                HandleWithPerformer(PerformOverDevTools);
                return;
            }

            this.OnBeforeHandle(new EventArgs());

            if (HandlerDelegate != null)
            {
                HandlerDelegate(this);
            }
            else if (_match != null)
            {
                switch (DismissButton)
                {
                    case DialogButton.OPEN:
                        NativeMethods.User32.SendMessage(_match.FileNameEdit.Handle, (int)Constants.WindowMessages.WM_SETTEXT, IntPtr.Zero, FilePath ?? string.Empty);
                        _match.OpenButton.Click();
                        break;
                    case DialogButton.CANCEL:
                        _match.CancelButton.Click();
                        break;
                    case DialogButton.CLOSE:
                        Window.Close();
                        break;
                }
                this.CurrentState = DialogCurrentState.Handled;
            }
        }

        /// <summary>
        /// OPEN sets FilePath in the chooser's file input, CANCEL and CLOSE leave it empty.
        /// </summary>
        private void PerformOverDevTools()
        {
            BrowserCommand cmd = new BrowserCommand(BrowserCommandType.Action, BrowserInformationType.NotSet, BrowserActionType.HandleDialog, null, null);
            cmd.Data = DismissButton == DialogButton.OPEN
                ? string.Join("-%$%-TS-%$%-", CDPDialogType.Upload, "accept", FilePath)
                : string.Join("-%$%-TS-%$%-", CDPDialogType.Upload, "dismiss");
            _cdpBrowser.ExecuteCommand(cmd);
        }
    }
}
