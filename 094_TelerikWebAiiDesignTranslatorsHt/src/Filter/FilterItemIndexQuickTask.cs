/*
 * Quick task that reads a filter item's ItemIndex and offers a step that verifies it. Initialize
 * stores the index and returns true for any item type. GetTask passes that index to a
 * FilterItemIndexVerificationDescriptor, so Initialize must run first, or the index stays 0.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
namespace Telerik.WebAii.Design.Translators.Html.Filter
{
    public class FilterItemIndexQuickTask : RadControlQuickTask
    {
        private int index;

        protected override string DisplayMessage
        {
            get { return string.Format("FilterItem index is '{0}'", this.index.ToString()); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            Telerik.WebAii.Controls.Html.RadFilterItem filterItem = ControlElement.As<Telerik.WebAii.Controls.Html.RadFilterItem>();

            index = filterItem.ItemIndex;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new FilterItemIndexVerificationDescriptor(ControlElement, index);
        }
    }
}
