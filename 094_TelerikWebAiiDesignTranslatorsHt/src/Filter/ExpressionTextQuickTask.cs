/*
 * Quick task that reads the expression text of a filter expression item and turns it into a
 * settings verification step. Initialize captures the expression, the item's level and its index
 * from the target item. GetTask passes them to a FilterItemSettingsVerificationDescriptor set to
 * the Expression settings type, so Initialize must run first.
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
    public class ExpressionTextQuickTask : RadControlQuickTask
    {
        private string settingValue;
        private FilterItemType currentItemType;
        private int level;
        private int index;

        protected override string DisplayMessage
        {
            get { return string.Format("Filter item '{0}' is set to '{1}'", FilterSettingsType.Expression, this.settingValue); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadFilterItem filterItem = ControlElement.As<RadFilterItem>();
            this.currentItemType = filterItem.ItemType;

            // Any item type other than Expression returns false and leaves settingValue, level and
            // index unset.
            if (currentItemType == FilterItemType.Expression)
            {
                this.settingValue = filterItem.BaseElement.As<RadFilterExpressionItem>().Expression; ;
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
            // Level and index are passed only so the descriptor can name the item in its messages.
            return new FilterItemSettingsVerificationDescriptor(ControlElement, FilterSettingsType.Expression, this.settingValue, this.index, this.level);
        }
    }
}
