/*
 * Quick task that reads the field name of a filter expression item and offers a verification step
 * that compares it. Initialize records the field together with the item's level and index. GetTask
 * hands these to a FilterItemSettingsVerificationDescriptor with the Field settings type, so it
 * relies on Initialize having run and returned true.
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
    public class FiledTextQuickTask : RadControlQuickTask
    {
        private string settingValue;
        private FilterItemType currentItemType;
        private int level;
        private int index;

        protected override string DisplayMessage
        {
            get { return string.Format("Filter item '{0}' is set to '{1}'", FilterSettingsType.Field, this.settingValue); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadFilterItem filterItem = ControlElement.As<RadFilterItem>();
            this.currentItemType = filterItem.ItemType;

            // Only expression items have a field, so this uses the same item-type test as the
            // expression quick task; other types return false with nothing stored.
            if (currentItemType == FilterItemType.Expression)
            {
                RadFilterExpressionItem filterExpressionItem = filterItem.BaseElement.As<RadFilterExpressionItem>();

                this.settingValue = filterExpressionItem.Field;
                // Level and index come from the item itself, not from the expression view, and the
                // descriptor uses them only in its description and failure texts.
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
            return new FilterItemSettingsVerificationDescriptor(ControlElement, FilterSettingsType.Field, this.settingValue, this.index, this.level);
        }
    }
}
