/*
 * Builds list-view items that show a thumbnail for each automation step. GetImageType sorts a step
 * into a category by its descriptor type or its coded state. Categories other than Other get a
 * shared static icon, while Other loads the step's own image and shrinks it to 160 by 110. Init
 * and SetImageInError record whether the shown image is shared, and ReleaseImage disposes only
 * images that are not. Each item gets a fresh GUID string as both its ImageKey and Key, and the
 * step description as its tooltip.
 */
using System;
using System.Windows.Forms;
using ArtOfTest.WebAii.Design.ProjectModel;
using System.Drawing;
using System.IO;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.Properties;
using ArtOfTest.Common.Design;
using AutomationStepState = ArtOfTest.Common.Design.ProjectModel.AutomationStepState;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// Thumbnail categories chosen by GetImageType; Other means the step's own captured image is
    /// shown instead of a shared icon.
    /// </summary>
    enum StepImageThumbnailTypes
    {
        Navigate,
        NavigateBack,
        NavigateFoward,
        NavigateRefresh,
        NavigateStop,
        Coded,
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
        /// <summary>
        /// Unknown
        /// </summary>
        Other
    }

    class StepImageThumbnail : ListViewItem
    {
        /// <summary>
        /// Icons loaded once from resources; every thumbnail of a category points at the same
        /// Bitmap, so an item must never dispose them.
        /// </summary>
        static Bitmap GENERIC_NAVIGATE = Properties.Resources.navigateStep2;
        static Bitmap GENERIC_NAVIGATEBACK = Properties.Resources.navigateBack;
        static Bitmap GENERIC_NAVIGATEFOWARD = Properties.Resources.navigateFoward;
        static Bitmap GENERIC_NAVIGATEREFRESH = Properties.Resources.navigateRefresh;
        static Bitmap GENERIC_NAVIGATESTOP = Properties.Resources.navigateStop;
        static Bitmap GENERIC_CODED = Properties.Resources.codedStepText;
        static Bitmap GENERIC_CaptureBrowser = Properties.Resources.captureBrowser;
        static Bitmap GENERIC_CaptureDesktop = Properties.Resources.captureDesktop;
        static Bitmap GENERIC_CustomAnnotation = Properties.Resources.customAnnotation;
        static Bitmap GENERIC_AlertDialog = Properties.Resources.alertDialog;
        static Bitmap GENERIC_GenericDialog = Properties.Resources.genericDialog;
        static Bitmap GENERIC_LogonDialog = Properties.Resources.logonDialog;
        static Bitmap GENERIC_FileUploadDialog = Properties.Resources.fileUploadDialog;
        static Bitmap GENERIC_DownloadDialog = Properties.Resources.downloadDialog;
        static Bitmap GENERIC_HTMLDialog = Properties.Resources.htmlDialog;
        static Bitmap GENERIC_TESTASSTEP = Properties.Resources.testAsStep;
        /// <summary>
        /// Shown when a step has no image, or when its image cannot be read or shrunk; it counts as
        /// generic, so ReleaseImage leaves it alone.
        /// </summary>
        static Bitmap GENERIC_INERROR = Properties.Resources.missingImage;

        /// <summary>
        /// True when _image is one of the shared static bitmaps; false when it is a thumbnail this
        /// item owns and must dispose.
        /// </summary>
        private bool _isGeneric = false;
        private AutomationStep _step = null;
        private Image _image = null;
        private string _key = null;

        public StepImageThumbnail(AutomationStep step)
            : base(string.Empty)
        {
            // Example: a step whose descriptor is a navigate-back action gets the shared
            // navigate-back icon; a step that matches no category falls to Other and has its own
            // image loaded.
            StepImageThumbnailTypes type = GetImageType(step);

            if (type != StepImageThumbnailTypes.Other)
            {
                switch (type)
                {
                    case StepImageThumbnailTypes.Coded:
                        Init(GENERIC_CODED, true);
                        break;
                    case StepImageThumbnailTypes.Navigate:
                        Init(GENERIC_NAVIGATE, true);
                        break;
                    case StepImageThumbnailTypes.NavigateBack:
                        Init(GENERIC_NAVIGATEBACK, true);
                        break;
                    case StepImageThumbnailTypes.NavigateFoward:
                        Init(GENERIC_NAVIGATEFOWARD, true);
                        break;
                    case StepImageThumbnailTypes.NavigateRefresh:
                        Init(GENERIC_NAVIGATEREFRESH, true);
                        break;
                    case StepImageThumbnailTypes.NavigateStop:
                        Init(GENERIC_NAVIGATESTOP, true);
                        break;
                    case StepImageThumbnailTypes.AlertDialog:
                        Init(GENERIC_AlertDialog, true);
                        break;
                    case StepImageThumbnailTypes.DownloadDialog:
                        Init(GENERIC_DownloadDialog, true);
                        break;
                    case StepImageThumbnailTypes.FileUploadDialog:
                        Init(GENERIC_FileUploadDialog, true);
                        break;
                    case StepImageThumbnailTypes.GenericDialog:
                        Init(GENERIC_GenericDialog, true);
                        break;
                    case StepImageThumbnailTypes.LogonDialog:
                        Init(GENERIC_LogonDialog, true);
                        break;
                    case StepImageThumbnailTypes.HTMLDialog:
                        Init(GENERIC_HTMLDialog, true);
                        break;
                    case StepImageThumbnailTypes.CaptureBrowser:
                        Init(GENERIC_CaptureBrowser, true);
                        break;
                    case StepImageThumbnailTypes.CaptureDesktop:
                        Init(GENERIC_CaptureDesktop, true);
                        break;
                    case StepImageThumbnailTypes.CustomAnnotation:
                        Init(GENERIC_CustomAnnotation, true);
                        break;
                    case StepImageThumbnailTypes.TestAsStep:
                        Init(GENERIC_TESTASSTEP, true);
                        break;
                }
            }
            else // Other non-generic.
            {
                try
                {
                    // A null stream means the step has no stored image, so the error icon is used.
                    Stream imageStream = step.GetImage();
                    if (imageStream == null)
                    {
                        SetImageInError();
                    }
                    else
                    {
                        // The full-size bitmap goes to Init, which makes the thumbnail and then
                        // disposes this bitmap.
                        Bitmap bp = new Bitmap(imageStream);
                        Init(bp, false);
                    }

                }
                catch (Exception ex)
                {
                    // A failure to read or decode the image is logged and replaced by the error
                    // icon, so construction still completes.
                    SetImageInError();
                    Utils.LogError(ComponentType.TestExplorer, "StepImageThumbnail", ex.ToString());
                }
            }
      
           
            _step = step;
            // A new GUID string each time, so no two items share an image key, even for the same
            // step.
            _key = ImageKey = Guid.NewGuid().ToString();
            ToolTipText = _step.Description;
        }

        public AutomationStep Step
        {
            get
            {
                return _step;
            }
        }

        public bool IsGeneric
        {
            get { return _isGeneric; }
        }

        public Image Image
        {
            get
            {
                return _image;
            }
        }

        public string Key
        {
            get
            {
                return _key;
            }
        }

        /// <summary>
        /// Disposes only a thumbnail this item owns; shared icons stay alive for other items, so
        /// calling this on a generic item does nothing.
        /// </summary>
        public void ReleaseImage()
        {
            if(_isGeneric == false)
            {
                _image.Dispose();
            }
        }

        /// <summary>
        /// Checks run in order and the first match wins. The five navigation descriptors are tested
        /// before the coded state, so a coded navigation step still shows a navigation icon. The
        /// coded state is tested before the dialog, annotation, capture and test-as-step checks, so
        /// any other coded step shows the coded icon.
        /// </summary>
        StepImageThumbnailTypes GetImageType(AutomationStep step)
        {
            if (step.AutoStep is NavigateToActionDescriptor)
            {
                return StepImageThumbnailTypes.Navigate;
            }
            else if (step.AutoStep is NavigateForwardActionDescriptor)
            {
                return StepImageThumbnailTypes.NavigateFoward;
            }
            else if (step.AutoStep is RefreshBrowserActionDescriptor)
            {
                return StepImageThumbnailTypes.NavigateRefresh;

            }
            else if (step.AutoStep is StopNavigationActionDescriptor)
            {
                return StepImageThumbnailTypes.NavigateStop;
            }
            else if (step.AutoStep is NavigateBackActionDescriptor)
            {
                return StepImageThumbnailTypes.NavigateBack;
            }
            else if (step.StepState == AutomationStepState.Coded)
            {
                return StepImageThumbnailTypes.Coded;
            }
            else if ( step.AutoStep is HtmlDialogHandlerDescriptor)
            {
                return StepImageThumbnailTypes.HTMLDialog;
            }
            else if ( step.AutoStep is AlertDialogHandlerDescriptor)
            {
                return StepImageThumbnailTypes.AlertDialog;
            }
            else if ( step.AutoStep is GenericDialogHandlerDescriptor)
            {
                return StepImageThumbnailTypes.GenericDialog;
            }
            else if ( step.AutoStep is LogonDialogHandlerDescriptor)
            {
                return StepImageThumbnailTypes.LogonDialog;
            }
            else if ( step.AutoStep is FileUploadDialogHandlerDescriptor)
            {
                return StepImageThumbnailTypes.FileUploadDialog;
            }
            else if ( step.AutoStep is DownloadDialogHandlerDescriptor)
            {
                return StepImageThumbnailTypes.DownloadDialog;
            }
            else if ( step.AutoStep is CustomAnnotationActionDescriptor)
            {
                return StepImageThumbnailTypes.CustomAnnotation;
            }
            else if (step.AutoStep is CaptureWindowActionDescriptor)
            {
                // Desktop captures get the desktop icon; every other capture type gets the browser
                // icon.
                if (((CaptureWindowActionDescriptor)step.AutoStep).CaptureType == CaptureWindowType.Desktop)
                {
                    return StepImageThumbnailTypes.CaptureDesktop;
                }
                else
                {
                    return StepImageThumbnailTypes.CaptureBrowser;
                }
            }
            else if ( step.AutoStep is ExecuteTestActionDescriptor)
            {
                return StepImageThumbnailTypes.TestAsStep;
            }

            return StepImageThumbnailTypes.Other;
        }

        /// <summary>
        /// For an owned image, a new 160 by 110 thumbnail is made, and the source bitmap is then
        /// disposed whether or not that succeeded. Shared icons are stored as they are and are
        /// never disposed here.
        /// </summary>
        void Init(Bitmap bp, bool isGeneric)
        {
            if(isGeneric == false)
            {
                try
                {
                    _image = bp.GetThumbnailImage(160, 110, null, IntPtr.Zero);
                }
                catch (Exception ex)
                {
                    SetImageInError();
                    Utils.LogError(ComponentType.TestExplorer, "StepImageThumbnail", ex.ToString());
                }
            }
            else
            {
                _image = bp;
            }
            
            if (isGeneric == false)
            {
                bp.Dispose();
                bp = null;
            }
            // Also true when thumbnail creation failed and SetImageInError put the shared error
            // icon in place, so ReleaseImage will not dispose it.
            _isGeneric = isGeneric || _image == GENERIC_INERROR;
        }

        /// <summary>
        /// Points the item at the shared error bitmap and marks it generic, so it is never disposed
        /// through this item.
        /// </summary>
        void SetImageInError()
        {
            _isGeneric = true;
            _image = GENERIC_INERROR;
        }
    }
}
