/*
 * Offers a quick check of an upload control's maximum file count. Initialize reads MaxFileCount,
 * and GetTask wraps that count in a MaxFileCountVerificationDescriptor that expects it.
 */
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadUpload
{
    public class MaxFileCountQuickTask : RadControlQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get { return string.Format("max file count is '{0}'",count); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new MaxFileCountVerificationDescriptor(this.ControlElement, this.count);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadUploadHtmlControl currentTab = currentElement.As<RadUploadHtmlControl>();

            count = currentTab.MaxFileCount;

            // A count of 0 or less declines the task: a count of 3 returns true, and a count of 0
            // returns false.
            return count > 0;

        }
    }
}
