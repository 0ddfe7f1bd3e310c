using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Win32.Dialogs;
using Grid = ArtOfTest.WebAii.Silverlight.UI.Grid;
using TextBlock = ArtOfTest.WebAii.Silverlight.UI.TextBlock;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// A Xaml flavor of the Telerik RadUpload control.
    /// </summary>
    public class RadUpload : ItemsControl
    {
        /// <summary>
        /// The caption value that WaitForUploadEnd and UploadCompleted compare against; the match
        /// is exact and case-sensitive, so a different caption never counts as done.
        /// </summary>
        private const string UploadCompletedText = "Upload Done";

        /// <summary>
        /// Only this exact caption makes Uploading true, and PauseResume depends on that.
        /// </summary>
        private const string UploadInProgressText = "Uploading...";

        /// <summary>
        /// Read through GetProperty, so each access queries the live control rather than a cached
        /// value.
        /// </summary>
        private static readonly AutomationProperty progressCaptionText = new AutomationProperty("CaptionText", typeof(string));

        private static readonly AutomationProperty totalPercentText = new AutomationProperty("TotalPercent", typeof(string));

        private static readonly AutomationProperty totalSizeText = new AutomationProperty("TotalSize", typeof(string));

        private IList<RadUploadItem> items;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadUpload" /> class.
        /// </summary>
        public RadUpload()
        {
        }

        /// <summary>
        /// Gets the text of the caption.
        /// </summary>
        /// <value>The caption text.</value>
        public string ProgressCaptionText
        {
            get
            {
                return (string)GetProperty(progressCaptionText);
            }
        }

        /// <summary>
        /// Gets the progress bar element.
        /// </summary>
        /// <value>The progress bar frame work element reference.</value>
        public RadProgressBar TotalProgressBar
        {
            get
            {
                // The progress area may be absent from the visual tree, and then this returns null
                // instead of throwing.
                FrameworkElement progressArea = TotalProgressArea;
                if (progressArea != null)
                {
                    return progressArea.Find.ByName<RadProgressBar>("TotalProgressBar");
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the text which displays the selected and total bytes.
        /// </summary>
        /// <value>The total text.</value>
        public string TotalText
        {
            get
            {
                FrameworkElement progressArea = TotalProgressArea;
                if (progressArea != null)
                {
                    // Only the area is null-checked; if the area exists but has no "TotalText"
                    // block, the Text read below fails.
                    TextBlock element = progressArea.Find.ByName<TextBlock>("TotalText");

                    return element.Text;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the text of the percent of the progress bar.
        /// </summary>
        /// <value>The total percent text.</value>
        public string TotalPercentText
        {
            get
            {
                return (string)GetProperty(totalPercentText);
            }
        }

        /// <summary>
        /// Gets the text of the total size of the files remaining to upload.
        /// </summary>
        /// <value>The total size text.</value>
        public string TotalSizeText
        {
            get
            {
                return (string)GetProperty(totalSizeText);
            }
        }

        private Grid TotalProgressArea
        {
            get
            {
                return Find.ByName<Grid>("ProgressArea");
            }
        }

        /// <summary>
        /// Gets the text of an error message.
        /// </summary>
        /// <value>The error tooltip text.</value>
        public string ErrorTooltipText
        {
            get
            {
                FrameworkElement iconError = IconError;
                if (iconError != null)
                {
                    return iconError.ToolTipText;
                }

                return null;
            }
        }

        private FrameworkElement BrowseButton
        {
            get
            {
                return Find.ByName("BrowseButton");
            }
        }

        private FrameworkElement UploadButton
        {
            get
            {
                return Find.ByName("UploadButton");
            }
        }

        private FrameworkElement PauseButton
        {
            get
            {
                return Find.ByName("PauseButton");
            }
        }

        private FrameworkElement ResumeButton
        {
            get
            {
                return Find.ByName("ResumeButton");
            }
        }

        private FrameworkElement CancelButton
        {
            get
            {
                return Find.ByName("CancelButton");
            }
        }

        private FrameworkElement IconError
        {
            get
            {
                // Assumes a Grid named "RootElement" exists; only the ContentControl under it is
                // allowed to be missing.
                return Find.ByName<Grid>("RootElement").Find.ByType("ContentControl");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="RadUpload" /> is uploading.
        /// </summary>
        /// <value><c>true</c> if uploading; otherwise, <c>false</c>.</value>
        public bool Uploading
        {
            get
            {
                // A null caption yields false here, because Equals is called on the constant.
                return UploadInProgressText.Equals(ProgressCaptionText);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the upload progress completed.
        /// </summary>
        /// <value><c>true</c> if upload completed; otherwise, <c>false</c>.</value>
        public bool UploadCompleted
        {
            get
            {
                return UploadCompletedText.Equals(ProgressCaptionText);
            }
        }

        /// <summary>
        /// Gets <see cref="RadUploadItem" />s held by <see cref="RadUpload" />.
        /// </summary>
        /// <value>The items.</value>
        public IList<RadUploadItem> Items
        {
            get
            {
                // Built once and cached; AssignReference clears it so a rebound control re-reads
                // its children.
                if (items == null)
                {
                    items = new List<RadUploadItem>();

                    ItemsPresenter presenter = this.Find.ByType<ItemsPresenter>();
                    // Items sit in the presenter's first child panel; a presenter with no children
                    // gives an empty list, not null.
                    if (presenter != null && presenter.Children.Count > 0)
                    {
                        foreach (FrameworkElement item in presenter.Children[0].Children)
                        {
                            items.Add(item.CastAs<RadUploadItem>());
                        }
                    }
                }

                return items;
            }
        }

        /// <summary>
        /// Assigning of the reference of the components of the control and all of his sub components if they are exists.
        /// </summary>
        /// <param name="reference">The current reference of the object.</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // Clears the cache so Items is rebuilt against the new reference on next access.
            items = null;
        }

        /// <summary>
        /// Uploads a file to a remote server.
        /// </summary>
        /// <param name="filePath">The absolute path to the file that will be uploaded.</param>
        public void UploadFile(string filePath)
        {
            UploadFile(filePath, false);
        }

        /// <summary>
        /// Uploads a file to a remote serve with specified behavior of <see cref="UploadFile(string, bool)" />.
        /// </summary>
        /// <param name="filePath">The absolute path to the file that will be uploaded.</param>
        /// <param name="isAutomaticUpload">Whether <see cref="Upload" /> should be performed automatically or you need to call it manually to initiate the transfer.</param>
        public void UploadFile(string filePath, bool isAutomaticUpload)
        {
            // Uses the same 10000 ms default as WaitForUploadEnd().
            UploadFile(filePath, isAutomaticUpload, 10000);
        }

        /// <summary>
        /// Uploads a file to a remote serve with specified behavior of <see cref="UploadFile(string, bool)" />.
        /// </summary>
        /// <param name="filePath">The absolute path to the file that will be uploaded.</param>
        /// <param name="isAutomaticUpload">Whether <see cref="Upload" /> should be performed automatically or you need to call it manually to initiate the transfer.</param>
        /// <param name="timeout">The time to wait in milliseconds before uploading is considered stalled.</param>
        public void UploadFile(string filePath, bool isAutomaticUpload, int timeout)
        {
            this.Browse(filePath);
            // With automatic upload the control starts transferring after the file is chosen, so
            // clicking Upload would be redundant.
            if (!isAutomaticUpload)
            {
                this.Upload();
            }

            // Throws if the caption has not reached "Upload Done" within the timeout, even when
            // the upload is only slow.
            this.WaitForUploadEnd(timeout);
        }

        /// <summary>
        /// Browse for the specified file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public void Browse(string filePath)
        {
            // The click has to come first so that the dialog handler is registered while the
            // dialog opens.
            this.Browse();

            HandleUploadDialog(filePath);
        }

        /// <summary>
        /// Performs a RadUpload dialog browse operation.
        /// </summary>
        public void Browse()
        {
            this.BrowseButton.User.Click();
        }

        /// <summary>
        /// Initiates the upload process.
        /// </summary>
        public void Upload()
        {
            this.UploadButton.User.Click();
        }

        /// <summary>
        /// Pauses the upload process.
        /// </summary>
        public void Pause()
        {
            this.PauseButton.User.Click();
        }

        /// <summary>
        /// Resumes the upload process.
        /// </summary>
        public void Resume()
        {
            this.ResumeButton.User.Click();
        }

        /// <summary>
        /// Cancels the upload process.
        /// </summary>
        public void Cancel()
        {
            this.CancelButton.User.Click();
        }

        /// <summary>
        /// Waits for upload propcess to complete.
        /// </summary>
        public void WaitForUploadEnd()
        {
            WaitForUploadEnd(10000);
        }

        /// <summary>
        /// Waits for upload propcess to complete.
        /// </summary>
        /// <param name="timeout">The time to wait in milliseconds before uploading is considered stalled.</param>
        public void WaitForUploadEnd(int timeout)
        {
            // Polls the caption until it equals "Upload Done" or the timeout elapses, then fails
            // with the given message.
            this.Wait.For(text => UploadCompletedText.Equals(ProgressCaptionText), timeout, "Upload timeout!");
        }

        /// <summary>
        /// Use for simutaneously invokation of pause and resume.
        /// </summary>
        private void PauseResume()
        {
            // Only pauses while the caption reads "Uploading..."; in any other state it throws
            // instead of clicking.
            if (Uploading)
            {
                PauseButton.User.Click();
            }
            else
            {
                throw new InvalidOperationException("RadUpload has either not started uploading or already completed!");
            }
        }

        /// <summary>
        /// Handles the file upload dialog.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public static void HandleUploadDialog(string filePath)
        {
            Manager manager = Manager.Current;
            Browser activeBrowser = manager.ActiveBrowser;

            // Answers the dialog titled "Open" by entering filePath and pressing Open.
            FileUploadDialog uploadDialog = new FileUploadDialog(activeBrowser, filePath, DialogButton.OPEN, "Open");

            manager.DialogMonitor.AddDialog(uploadDialog);

            // Starts the shared monitor of the current Manager; it keeps running after this call.
            manager.DialogMonitor.Start();

            // The handler is removed once it has answered, so that a later browse with another
            // file path is not answered with this one.
            uploadDialog.WaitUntilHandled();
            manager.DialogMonitor.RemoveDialog(uploadDialog);

            activeBrowser.WaitUntilReady();
        }
    }
}
