/*
 * Names upload control parts as const strings: the total progress area with its bar and caption
 * texts, the browse, upload, pause, resume and cancel buttons, and the per-item progress bar and
 * icons.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public static class UploadElementNames
    {
        public const string ProgressCaptionTextBlockName = "ProgressCaptionText";
        public const string TotalProgressBarName = "TotalProgressBar";
        public const string TotalTextBlockName = "TotalText";
        public const string TotalPercentTextBlockName = "TotalPercentText";
        public const string TotalSizeTextBlockName = "TotalSizeText";
        public const string TotalProgressAreaGridName = "ProgressArea";
        public const string BrowseButtonName = "BrowseButton";
        public const string UploadButtonName = "UploadButton";
        public const string PauseButtonName = "PauseButton";
        public const string ResumeButtonName = "ResumeButton";
        public const string CancelButtonName = "CancelButton";
        /// <summary>
        /// Item-level parts: the file progress bar, and the delete and error icons.
        /// </summary>
        public const string ItemFileProgressBarName = "FileProgressBar";
        public const string ItemDeleteIconName = "IconDelete";
        public const string ErrorIconName = "IconError";
    }
}
