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
    /// Recognises the download window only by a caption of "Downloads"; the constructor ignores the
    /// Desktop it is given.
    /// </summary>
    internal class FFDownloadCompleteDialog : BaseDialog, IDownloadCompleteDialog
    {
        //-------------------------------------------------------------
        // Structs and Enums
        //-------------------------------------------------------------
        #region Structs and Enums

        #endregion

        //-------------------------------------------------------------
        // Public & Internal & Protected Members
        //-------------------------------------------------------------
        #region Public & Internal & Protected Members

        /// <summary>
        /// Initializes a new instance of a download complete dialog.
        /// </summary>
        /// <param name="parentBrowser">
        /// The Browser that owns this download complete dialog.
        /// </param>
        /// <param name="dismissButton">
        /// Specify which button to use when dismissing the dialog.
        /// </param>
        /// <param name="desktopObject">The Desktop object that can be used to send keys to the top level window.</param>
        public FFDownloadCompleteDialog(Browser parentBrowser, DialogButton dismissButton, Desktop desktopObject)
            : base(parentBrowser, dismissButton) { }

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
            // Matching is by title against the collection passed in, so any window titled
            // "Downloads" in that set counts as this dialog.
            return IsDialogActiveByTitle(dialogs, TITLE);
        }

        /// <summary>
        /// Handles the current dialog.
        /// </summary>
        public override void Handle()
        {
            OnBeforeHandle(new EventArgs());

            // A custom delegate replaces the default close entirely, so it must set CurrentState
            // itself if the test is to continue.
            if (HandlerDelegate != null)
            {
                HandlerDelegate(this);
            }
            else
            {
                // Any failure while closing is swallowed and CurrentState is left unchanged, so
                // the dialog stays unhandled rather than throwing.
                try
                {
                    Window.Close();
                    CurrentState = DialogCurrentState.Handled;
                }
                catch
                {
                }
            }
        }
        #endregion

                //-------------------------------------------------------------
        // Private Members
        //-------------------------------------------------------------
        #region Private Members

        private static string TITLE = "Downloads";

        #endregion

        bool IDownloadCompleteDialog.IsDownloadCompeteDialog(Window window)
        {
            // EndsWith lets captions with a prefix before "Downloads" match too; the comparison is
            // culture-sensitive and case-sensitive.
            return window.Caption.EndsWith(TITLE);
        }

        /// <summary>
        /// Registered once per process; every caller registering the same string gets the same
        /// message id, which is how the receiving side tells this request apart.
        /// </summary>
        private static IntPtr FF_DOWNLOAD_COMPLETE_MSG = new IntPtr((int)NativeMethods.User32.RegisterWindowMessage("ArtOfTest.Connector.FF.DownloadCompleteDialogMsg"));

        void IDownloadCompleteDialog.ModifyMessageParams(ref IntPtr handle, ref NativeMethods.COPYDATASTRUCT lParam)
        {
            lParam.lpData = TITLE;
            // The byte count adds one for the terminating null. With the default ANSI encoding
            // "Downloads" is 9 bytes, so cbData is 10.
            lParam.cbData = (System.Text.Encoding.Default.GetBytes(TITLE)).Length + 1;

            lParam.dwData = FF_DOWNLOAD_COMPLETE_MSG;
        }
    }
}
