/*
 * Quick task that reads the logical operator of a filter group item and offers a step that
 * verifies it. Initialize captures the operator text along with the item's level and index.
 * GetTask wraps these in a FilterItemSettingsVerificationDescriptor for the Operator settings
 * type, so it depends on a successful Initialize.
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
    public class OperatorTextQuickTask : RadControlQuickTask
    {
        private string settingValue;
        private FilterItemType currentItemType;
        private int level;
        private int index;

        protected override string DisplayMessage
        {
            get { return string.Format("Filter item '{0}' is set to '{1}'", FilterSettingsType.Operator, this.settingValue); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadFilterItem filterItem = ControlElement.As<RadFilterItem>();
            this.currentItemType = filterItem.ItemType;

            // Only group items carry an operator, so any other item type returns false with
            // nothing captured; this is the reverse of the expression and field quick tasks.
            if (currentItemType == FilterItemType.Group)
            { 
                this.settingValue = filterItem.BaseElement.As<RadFilterGroupItem>().Operator;
                this.level = filterItem.ItemLevel;
                this.index = filterItem.ItemIndex;
                return true;
            }
            else
            {
                return false;
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new FilterItemSettingsVerificationDescriptor(ControlElement, FilterSettingsType.Operator, this.settingValue, this.index, this.level);
        }
    }
}
