/*
 * Test step kinds the visualizer tells apart by thumbnail, from navigation and dialogs to coded,
 * flow-control and capture steps.
 */
namespace ArtOfTest.WebAii.Design.UI.TestVisualizer
{
    enum StepImageThumbnailTypes
    {
        Navigate,
        NavigateBack,
        NavigateFoward,
        NavigateRefresh,
        NavigateStop,
        AlertDialog,
        LogonDialog,
        FileUploadDialog,
        DownloadDialog,
        HTMLDialog,
        CaptureBrowser,
        CustomAnnotation,
        ClearCookies,
        InspectionPoint,
        WaitForUrl,
        CaptureWindow,
        ChangeWindowState,
        Coded,
        Dialog,
        Annotate,
        IfElse,
        Loop,
        While,
        TestAsStep,
        CaptureDesktop,
        GenericDialog,
        /// <summary>
        /// Values are ordinal from Navigate = 0, so inserting a member shifts later values.
        /// </summary>
        Other,
        DelayExecution
    }
}
