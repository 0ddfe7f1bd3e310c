/*
 * Presents a test result's screen recording: its path, codec, a readable size, and whether the
 * file can be played. The constructor copies the values from the TestResult and checks File.Exists
 * during construction only, so a file that appears or vanishes later is not noticed until a play
 * attempt fails. Each property setter raises a change notification for binding. The play command
 * hands the recording path to Process.Start and, on any exception, shows the exception text and
 * disables playing. The copy command puts the current Path on the clipboard.
 */
using System.Diagnostics;
using System.IO;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.Windows.Controls;
using Telerik.TestStudio.BaseUI.Common;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design.UI.ResultsViewer.ViewModel
{
    public class ScreenRecordingResultViewModel : ViewModelBase
    {
        private readonly ScreenRecordingResult parent;
        private readonly TestResult result;
        private string path;
        private string codec;
        private string size;
        private string errorMessage;
        private bool enablePlayButton;
        private bool showErrorDialog;
        private CommandHandler playCommand;
        private CommandHandler copyToClipboardLinkCommand;

        public ScreenRecordingResultViewModel(ScreenRecordingResult parent, TestResult result)
        {
            this.parent = parent;
            this.result = result;

            Path = result.ScreenRecordingResultPath;
            Codec = result.ScreenRecordingResultCodec;
            // For example, 1536 bytes is formatted as "1.50 KB".
            Size = SizeSuffix(result.ScreenRecordingResultSize, 2);
            EnablePlayButton = CanPlayVideo();
            ShowErrorDialog = !CanPlayVideo();
            // The generic message is set whether or not the file exists; PlayCommand may later
            // replace it with an exception's text.
            ErrorMessage = GetErrorMessage();
        }

        public string Path
        {
            get { return path; }
            set
            {
                path = value;
                OnPropertyChanged("Path");
            }
        }

        public string Codec
        {
            get { return codec; }
            set
            {
                codec = value;
                OnPropertyChanged("Codec");
            }
        }

        public string Size
        {
            get { return size; }
            set
            {
                size = value;
                OnPropertyChanged("Size");
            }
        }

        public bool EnablePlayButton
        {
            get { return enablePlayButton; }
            set
            {
                enablePlayButton = value;
                OnPropertyChanged("EnablePlayButton");
            }
        }

        public bool ShowErrorDialog
        {
            get { return showErrorDialog; }
            set
            {
                showErrorDialog = value;
                OnPropertyChanged("ShowErrorDialog");
            }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
            set
            {
                errorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }

        public CommandHandler CopyToClipboardLinkCommand
        {
            get
            {
                return copyToClipboardLinkCommand ?? (copyToClipboardLinkCommand = new CommandHandler(param =>
                {
                    ClipboardWrapper.SetText(Path);
                }));
            }
        }

        public CommandHandler PlayCommand
        {
            get
            {
                return playCommand ?? (playCommand = new CommandHandler(param =>
                {
                    try
                    {
                        // Opens result's stored path rather than the Path property, so assigning
                        // Path changes what is copied but not what is played.
                        Process.Start(result.ScreenRecordingResultPath);
                    }
                    catch (System.Exception e)
                    {
                        // Nothing in this class re-enables the play button after a failure, so it
                        // stays disabled for this view model's lifetime.
                        ErrorMessage = e.Message;
                        ShowErrorDialog = true;
                        EnablePlayButton = false;
                    }
                }));
            }  
        }

        private bool CanPlayVideo()
        {
            return RecordingExists();
        }

        private string GetErrorMessage()
        {
            return "Verify that the file exists and that you can access it.";
        }

        private bool RecordingExists()
        {
            // File.Exists returns false rather than throwing for a null or empty path or one the
            // caller cannot access.
            return File.Exists(Path);
        }

        /// <summary>
        /// Size Suffixes for Big Numbers 
        /// </summary>
        private static string[] SizeSuffixes = { "bytes", "KB", "MB", "GB", "TB" };

        private string SizeSuffix(long value, int decimalPlaces = 2)
        {
            // Negative sizes are formatted by their magnitude with a leading minus, always at two
            // decimals.
            if (value < 0) { return "-" + SizeSuffix(-value, 2); }

            int i = 0;
            decimal dValue = (decimal)value;
            // Divides by 1024 while the rounded value reaches 1000, capped at TB. Testing the
            // rounded value keeps output such as "1,000.00 KB" from appearing. For example, 1000
            // bytes becomes 0.9765625 and then "0.98 KB".
            while (System.Math.Round(dValue, decimalPlaces) >= 1000 && i < SizeSuffixes.Length - 1)
            {
                dValue /= 1024;
                i++;
            }

            // The "n" format adds culture-specific group separators. Because the loop stops at TB,
            // sizes beyond that show values of 1000 TB or more.
            return string.Format("{0:n" + decimalPlaces + "} {1}",  dValue, SizeSuffixes[i]);
        }
    }
}
