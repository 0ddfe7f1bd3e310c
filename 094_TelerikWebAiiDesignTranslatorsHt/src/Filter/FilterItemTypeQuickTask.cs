/*
 * Quick task that records a filter item's ItemType and offers a step that verifies it. Initialize
 * accepts any filter item and always returns true, so this task applies to group and expression
 * items alike. GetTask then passes the stored type to a FilterItemTypeVerificationDescriptor,
 * which relies on Initialize having run first.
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
    public class FilterItemTypeQuickTask : RadControlQuickTask
    {
        private FilterItemType currentItemType;

        protected override string DisplayMessage
        {
            get { return string.Format("FilterItemType is '{0}'", currentItemType.ToString()); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadFilterItem filterItem = ControlElement.As<RadFilterItem>();

            currentItemType = filterItem.ItemType;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new FilterItemTypeVerificationDescriptor(ControlElement, currentItemType);
        }
    }
}
