/*
 * Offers a quick task that records the RadAsyncUpload's initial file input count in Initialize and
 * builds an InputFileCountVerificationDescriptor from it in GetTask. It derives from
 * RadControlQuickTask directly, so it keeps the default role of verification plus extraction.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.AsyncUpload
{
    public class InitialFileCountQuickTask : RadControlQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get { return string.Format("initial file input count is '{0}'.", count); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new InputFileCountVerificationDescriptor(ControlElement, count);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadAsyncUpload upload = ControlElement.As<RadAsyncUpload>();
            count = upload.InitialFileInputCount;
            // Always offered, even when the count is zero, since any integer is a valid expected
            // value.
            return true;
        }
    }
}
