using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.AsyncUpload
{
    public class UploadedFileCountQuickTask: RadControlQuickTask
    {
        /// <summary>
        /// Captures the uploaded file count at initialization; the verification step uses it as the
        /// expected number.
        /// </summary>
        private int count;

        protected override string DisplayMessage
        {
            get { return string.Format("uploaded file count is '{0}'.", count); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new UploadedFileCountVerificationDescriptor(ControlElement, count);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadAsyncUpload upload = ControlElement.As<RadAsyncUpload>();
            count = upload.UploadedFilesCount;
            // Always offered, including when the count is 0.
            return true;
        }
    }
}
