using System;
using System.IO;
using System.Threading.Tasks;
using ArtOfTest.WebAii.Core;

namespace Telerik.TestingFramework.CDP.Dialogs
{
    /// <summary>
    /// Handles one finished download in the temporary downloads folder; the file can be moved out
    /// or deleted, but not while State is "inProgress".
    /// </summary>
    internal class CDPDownloadDialogWrapper : ICDPDialogWrapper
    {
        private readonly string tempFilePath;
        public CDPDownloadDialogWrapper(string tempFilePath)
        {
            this.tempFilePath = tempFilePath;
            State = "inProgress";
        }

        public CDPDialogType DialogType
        {
            get
            {
                return CDPDialogType.Download;
            }
        }

        public string State { get; set; }

        /// <summary>
        /// Accept the download and move it to the given target path
        /// </summary>
        /// <param name="targetPath">path to save the file. Should contain also the file name</param>
        /// <returns>A task which will complete when the operation is completed</returns>
        public async Task AcceptAsync(string targetPath)
        {
            if (State == "inProgress")
            {
                throw new InvalidOperationException("Attempted to handle a download which is still in progress.");
            }

            // The copy overwrites any existing file at targetPath, and the temp file is deleted
            // only after the copy succeeds, so a failed copy keeps the download.
            await Task.Run(() =>
            {
                var directory = new FileInfo(targetPath).Directory.FullName;
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                File.Copy(tempFilePath, targetPath, true);
                File.Delete(tempFilePath);
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Stop handling the current download, and delete the download folder
        /// </summary>
        /// <returns>A task which will complete when the operation is completed</returns>
        public async Task DismissAsync()
        {
            if (State == "inProgress")
            {
                throw new InvalidOperationException("Attempted to handle a download which is still in progress.");
            }

            // Removes only the downloaded file; the downloads folder is disposed with the browser.
            await Task.Run(() =>
            {
                File.Delete(tempFilePath);
            }).ConfigureAwait(false);
        }
    }
}
