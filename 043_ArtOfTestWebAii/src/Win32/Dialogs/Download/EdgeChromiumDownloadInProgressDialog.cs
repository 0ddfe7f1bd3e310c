/*
 * Waits for an Edge Chromium download to finish writing and then closes its in-progress dialog.
 * MatchesUIAutomationElement must succeed first, because it builds the performer from the matched
 * OK button. Handle then polls the expected file's folder every two seconds until that file has a
 * write time later than when this object was created, and only then runs the performer. A handler
 * delegate, when set, replaces this wait and the performer entirely.
 */
using System;
using System.IO;
using System.Threading;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace ArtOfTest.WebAii.Win32.Dialogs.Download
{
    internal class EdgeChromiumDownloadInProgressDialog : BaseDialog, IDialog
    {
        private IDialogHandlePerformer _handlePerformer;
        /// <summary>
        /// The constructor overwrites this with the creation time, which is the cutoff
        /// EnsureDownloadCompleted compares write times against.
        /// </summary>
        private readonly DateTime _startTime = DateTime.MaxValue;
        private string _fileName;

        public EdgeChromiumDownloadInProgressDialog(Browser parentBrowser, string fileName) : base(parentBrowser, DialogButton.CLOSE)
        {
            // A null or empty name leaves _fileName null rather than normalising it.
            if (!string.IsNullOrEmpty(fileName))
            {
                FileName = fileName;
            }

            _startTime = DateTime.Now;
        }


        public string FileName
        {
            get => _fileName;
            set
            {
                if (_fileName != value)
                {
                    // Environment variables are expanded and the path is made absolute, so
                    // "%TEMP%\a.zip" is stored as the full temp-folder path and can match the
                    // FullName values returned by GetFiles.
                    _fileName = new DirectoryInfo(Environment.ExpandEnvironmentVariables(value)).FullName;
                }
            }
        }

        public override bool IsDialogActive(WindowCollection dialogs)
        {
            // Returns false for any window collection, whatever it contains.
            return false;
        }

        public override void Handle()
        {
            OnBeforeHandle(new EventArgs());

            if (HandlerDelegate != null)
            {
                // The delegate takes over; the download wait, the performer and the state change
                // are all skipped.
                HandlerDelegate(this);
                return;
            }

            try
            {
                // Without a prior successful match there is no performer, so Handle does nothing
                // and the state stays unchanged.
                if (_handlePerformer != null)
                {
                    while (!EnsureDownloadCompleted())
                    {
                        Thread.Sleep(2000);
                    }

                    _handlePerformer.Perform();
                    // The state is set only after Perform returns; an exception is swallowed and
                    // leaves the state as it was.
                    CurrentState = DialogCurrentState.Handled;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Determines if a dialog matches the given AutomationElement.
        /// </summary>
        /// <param name="element">The element of that dialog.</param>
        /// <returns>True if the given element matches a dialog.</returns>
        /// <remarks>When called, the handle performer is constructed.</remarks>
        public override bool MatchesUIAutomationElement(System.Windows.Automation.AutomationElement element)
        {
            var match = DialogMatchProvider?.CreateDialogMatch<IDownloadDialogMatch>(BrowserType.EdgeChromium, element);

            if (match != null && match.Success)
            {
                // The matched OK button is the one the performer will use.
                _handlePerformer = new EdgeChromiumDownloadInProgressDialogPerformer(ParentBrowser.Window, match.OkButton);



                return true;
            }
            return false;
        }

        private bool EnsureDownloadCompleted()
        {
            var d = Directory.GetParent(FileName);

            if (!d.Exists)
            {
                // A folder that does not exist yet counts as an unfinished download.
                return false;
            }

            FileInfo[] files = d.GetFiles();
            foreach (FileInfo file in files)
            {
                string cfile = file.FullName;

                // This is a case-insensitive match on the full path, so a name with an added
                // suffix in the same folder does not count.
                if (string.Equals(cfile, _fileName, StringComparison.OrdinalIgnoreCase))
                {
                    // The write time must be strictly later than the creation time, so a
                    // same-named file left from before does not count.
                    if (File.GetLastWriteTime(cfile) > _startTime)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
