/*
 * Quick task that counts every item in a RadFilter and offers a step that verifies that count.
 * Initialize stores AllItems.Count once, and GetTask builds a
 * FilterItemCountVerificationDescriptor from it, so the suggested expected value is the count seen
 * at initialization.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.WebAii.Controls.Html;
namespace Telerik.WebAii.Design.Translators.Html.Filter
{
    public class FilterItemCountQuickTask : RadControlQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get { return string.Format("filter item count is '{0}'.", this.count); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Unlike the item-level quick tasks, this passes the control name "RadFilter" and then
            // reads ControlElement as the whole filter.
            base.Initialize(currentElement, "RadFilter");
            RadFilter filter = ControlElement.As<RadFilter>();

            this.count = filter.AllItems.Count;

            // Always returns true; a filter with no items still yields a valid count of 0.
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new FilterItemCountVerificationDescriptor(ControlElement, this.count);
        }
    }
}
