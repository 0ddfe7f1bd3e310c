/*
 * Declares an internal enum of thumbnail kinds for steps; its values are implicit consecutive
 * integers, so each member's number depends on where it is declared.
 */
using ArtOfTest.WebAii.ObjectModel;
using System.CodeDom;
using Microsoft.CSharp;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.Logging;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// Defines available steps state for translator tracker step
    /// </summary>
    enum StepImageThumbnailTypes
    {
        /// <summary>
        /// Explicit zero starts the sequence and each later member is one more, so TestAsStep is
        /// 19; inserting a member mid-list shifts every value after it.
        /// </summary>
        Navigate = 0,
        NavigateBack,
        NavigateFoward,
        NavigateRefresh,
        NavigateStop,
        Coded,
        Dialog,
        Annotate,
        Capture,
        Other,
        AlertDialog,
        GenericDialog,
        LogonDialog,
        FileUploadDialog,
        DownloadDialog,
        HTMLDialog,
        CaptureBrowser,
        CaptureDesktop,
        CustomAnnotation,
        TestAsStep,
    }
}
