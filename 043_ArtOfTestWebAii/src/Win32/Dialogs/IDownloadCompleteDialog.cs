using System;
using ArtOfTest.Common.Win32;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    /// <summary>
    /// A dialog that a browser shows when a download has finished: it tells its window apart and
    /// fills the message that asks the browser's connector to close it.
    /// </summary>
    internal interface IDownloadCompleteDialog
    {
        bool IsDownloadCompeteDialog(Window window);

        void ModifyMessageParams(ref IntPtr handle, ref ArtOfTest.Common.Win32.NativeMethods.COPYDATASTRUCT lParam);
    }

    /// <summary>
    /// Watches for the downloaded file and marks the download-complete dialog handled once the file
    /// is there (browsers that report a download before the file is written).
    /// </summary>
    internal interface IDownloadCompleteDialogCorrector
    {
        string FileName { get; set; }

        void Start();

        void Stop();
    }
}
