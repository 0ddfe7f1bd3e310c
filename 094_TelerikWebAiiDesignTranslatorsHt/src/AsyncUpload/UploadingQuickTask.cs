using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.AsyncUpload
{
    public class UploadingQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Captures the uploading state at initialization so the verification step expects the
        /// state seen while recording.
        /// </summary>
        private bool uploading;

        protected override string DisplayMessage
        {
            get { return string.Format("is {0} uploading", uploading ? string.Empty : "not "); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new UploadingVerificationDescriptor(ControlElement, uploading);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadAsyncUpload upload = ControlElement.As<RadAsyncUpload>();
            uploading = upload.IsUploading;
            // Always offered; the recorded state may be either true or false.
            return true;
        }
    }
}
