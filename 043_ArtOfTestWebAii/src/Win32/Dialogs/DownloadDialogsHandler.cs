using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    /// <summary>
    /// Handles the dialogs of one download in the browser: the dialog that asks what to do with the
    /// file is answered with the dismiss button, and the file is saved at the given path where the
    /// browser lets it be chosen. Made before the click that starts the download; WaitUntilHandled
    /// waits for the last of its dialogs and takes them off the dialog monitor.
    /// </summary>
    public class DownloadDialogsHandler
    {
        private readonly DialogMonitor _monitor;
        private readonly List<BaseDialog> _dialogs = new List<BaseDialog>();
        private readonly BaseDialog _lastDialog;
        private readonly DownloadCompleteDialogCorrector _corrector;

        public DownloadDialogsHandler(Browser browser, DialogButton dismissButton, string saveFileName, Desktop desktop)
        {
            if (browser == null)
            {
                throw new ArgumentNullException("browser");
            }
            _monitor = browser.Manager.DialogMonitor;
            bool saving = dismissButton == DialogButton.SAVE && !string.IsNullOrEmpty(saveFileName);

            switch (browser.BrowserType)
            {
                case BrowserType.ChromeHeadless:
                case BrowserType.EdgeChromiumHeadless:
                    // The browser asks over the DevTools protocol; the answer names the path.
                    _dialogs.Add(new ChromeHeadlessDownloadCompleteDialog(browser, dismissButton, saveFileName));
                    break;
                case BrowserType.EdgeChromium:
                    _dialogs.Add(new Download.EdgeChromiumOpenDownloadDialog(browser, dismissButton));
                    if (saving)
                    {
                        // The download bar is closed once the file is on disk.
                        _dialogs.Add(new Download.EdgeChromiumDownloadInProgressDialog(browser, saveFileName));
                    }
                    break;
                case BrowserType.InternetExplorer:
                    _dialogs.Add(new IE9DownloadNotificationBar(browser, dismissButton, desktop));
                    if (saving)
                    {
                        // IE reports the download done before the file is written: the corrector
                        // closes the complete bar when the file is there.
                        BaseDialog complete = new IE9DownloadCompleteNotificationBar(browser, DialogButton.CLOSE);
                        complete.DialogMatchProvider = _monitor.DialogMatchProvider;
                        _corrector = new DownloadCompleteDialogCorrector(_dialogs[0], complete, saveFileName);
                        _lastDialog = complete;
                    }
                    break;
                case BrowserType.FireFox:
                    _dialogs.Add(new FFDownloadCompleteDialog(browser, DialogButton.CLOSE, desktop));
                    break;
                case BrowserType.Safari:
                    _dialogs.Add(new SafariDownloadCompleteDialog(browser, DialogButton.CLOSE, desktop));
                    break;
                default:
                    throw new NotSupportedException(string.Format("Downloads in {0} have no dialogs to handle.", browser.BrowserType));
            }

            if (_lastDialog == null)
            {
                _lastDialog = _dialogs[_dialogs.Count - 1];
            }
            foreach (BaseDialog dialog in _dialogs)
            {
                _monitor.AddDialog(dialog);
            }
            _monitor.Start();
            if (_corrector != null)
            {
                _corrector.Start();
            }
        }

        /// <summary>
        /// Waits at most timeout milliseconds until the download's last dialog was handled (throws
        /// TimeoutException when it wasn't), then takes the dialogs off the monitor.
        /// </summary>
        public void WaitUntilHandled(int timeout)
        {
            try
            {
                _lastDialog.WaitUntilHandled(timeout);
            }
            finally
            {
                if (_corrector != null)
                {
                    _corrector.Stop();
                }
                foreach (BaseDialog dialog in _dialogs)
                {
                    _monitor.RemoveDialog(dialog);
                }
            }
        }
    }
}
