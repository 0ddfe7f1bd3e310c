/*
 * Offers a verification quick task for a RadAsyncUpload. Initialize reads the control's extension
 * string, and GetTask wraps that string in a FileExtensionsVerificationDescriptor. Initialize must
 * run first, because GetTask and the display text both use the stored string.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.AsyncUpload
{
    public class FileExtensionQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Captured once in Initialize; later changes on the page are not reflected until
        /// Initialize runs again.
        /// </summary>
        private string extensions;

        protected override string DisplayMessage
        {
            get { return string.Format("allowed extensions are {0}", extensions); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new FileExtensionsVerificationDescriptor(ControlElement, extensions);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadAsyncUpload upload = ControlElement.As<RadAsyncUpload>();
            extensions = upload.FileExtensionsString;
            // A null or empty extension string returns false, so no task is offered for a control
            // that reports no extensions.
            return !string.IsNullOrEmpty(extensions);
        }
    }
}
