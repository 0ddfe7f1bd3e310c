using System;
using System.IO;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    /// <summary>
    /// Answers the headless Chrome download prompt over CDP rather than through a window, so it is
    /// only selected through MatchesCDPDialogType.
    /// </summary>
    internal class ChromeHeadlessDownloadCompleteDialog : BaseDialog, IDialog
    {
        private string downloadPath;
        private Browser targetBrowser;

        /// <summary>
        /// Create a ChromeHeadlessDownloadCompleteDialog instance.
        /// </summary>
        /// <param name="parentBrowser">Browser</param>
        /// <param name="dismissButton">Dialog button to press when dialog is present during playback can be Save or Cancel.</param>
        /// <param name="downloadPath">Path of the destination file (where the file needs to be saved)</param>
        public ChromeHeadlessDownloadCompleteDialog(Browser parentBrowser, DialogButton dismissButton, string downloadPath)
            : base(parentBrowser, dismissButton)
        {
            // Only SAVE and CANCEL map to a CDP answer in Handle; any other button would leave the
            // download unanswered, so it is rejected up front.
            if (dismissButton != DialogButton.SAVE && dismissButton != DialogButton.CANCEL)
            {
                throw new ArgumentException("ChromeHeadless download dialog can only have dismiss button of type: SAVE or CANCEL.");
            }

            DownloadPath = downloadPath; // for specific directory
        }

        /// <summary>
        /// Gets and sets the download file name. Full path or fully qualified path is allowed.
        /// To turn off this feature pass it an empty string.
        /// </summary>
        public string DownloadPath
        {
            get { return downloadPath; }
            set
            {
                if (this.downloadPath != value)
                {
                    // Blank values are stored as given, which turns the feature off; anything else
                    // has environment variables expanded and is made absolute, so "%TEMP%\a.zip"
                    // becomes a full path.
                    this.downloadPath = string.IsNullOrWhiteSpace(value) ? value :
                        new System.IO.DirectoryInfo(Environment.ExpandEnvironmentVariables(value)).FullName;
                }
            }
        }

        /// <summary>
        /// Remembers the browser that raised the event, because Handle sends its answer to that
        /// browser and has no other way to reach it.
        /// </summary>
        internal override bool MatchesCDPDialogType(CDPDialogType dialogType, Browser targetBrowser)
        {
            if (dialogType == CDPDialogType.Download)
            {
                this.targetBrowser = targetBrowser;
                return true;
            }
            return false;
        }

        #region IDialog Members

        /// <summary>
        /// Check if this download dialog is active.
        /// </summary>
        public override bool IsDialogActive(WindowCollection dialogs)
        {
            // This dialog doesn't really follow the rule since it is only for internal use
            return false;
        }

        public override void Handle()
        {
            OnBeforeHandle(EventArgs.Empty);

            if (HandlerDelegate != null)
            {
                // Check that the browser is Cdp managed.
                if (targetBrowser != null && targetBrowser.IsCDPManaged)
                {
                    // A headless browser cannot show the dialog to a custom handler, so the
                    // download is dismissed first to unblock the page, and only then is the dialog
                    // marked as in error.
                    BrowserCommand cmd = new BrowserCommand(BrowserCommandType.Action, BrowserInformationType.OpenedJSDialog, BrowserActionType.HandleDialog
                        , string.Join("-%$%-TS-%$%-", CDPDialogType.Download, "dismiss"), null);
                    targetBrowser.ExecuteCommand(cmd);

                    this.CurrentState = DialogCurrentState.InError;
                    this.ErrorText = "Custom dialog handlers are not supported by headless browsers.";
                    return;
                }

                HandlerDelegate(this);
            }
            else
            {
                try
                {
                    TraceInfo.DialogPlayback.WriteLine("Handle ChromeHeadless download dialog");

                    BrowserCommand cmd = new BrowserCommand(BrowserCommandType.Action, BrowserInformationType.OpenedJSDialog, BrowserActionType.HandleDialog, null, null);

                    switch (this.DismissButton)
                    {
                        case DialogButton.SAVE:
                            // The CDP payload is the dialog type, the action and the target path,
                            // joined with the "-%$%-TS-%$%-" separator the browser side splits on.
                            cmd.Data = string.Join("-%$%-TS-%$%-", CDPDialogType.Download, "accept", DownloadPath);
                            this.targetBrowser.ExecuteCommand(cmd);

                            break;
                        case DialogButton.CANCEL:
                            cmd.Data = string.Join("-%$%-TS-%$%-", CDPDialogType.Download, "dismiss");
                            this.targetBrowser.ExecuteCommand(cmd);

                            break;
                    }

                    // The state is set only after the command has been sent; if sending throws,
                    // the catch below logs the error and the state stays unchanged.
                    this.CurrentState = DialogCurrentState.Handled;
                }
                catch (Exception error)
                {
                    TraceInfo.Error.ReportException(error);

                    Manager.Current.Log.WriteLine("ChromeHeadless download dialog:Handle():" + error.ToString());
                }
            }
        }
        #endregion
    }
}
