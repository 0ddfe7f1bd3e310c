/*
 * Quick task that reads a filter item's ItemLevel and offers a step that verifies it. Initialize
 * accepts any item type, stores the level and returns true. GetTask then builds a
 * FilterItemLevelVerificationDescriptor with it, so calling GetTask before Initialize would pass a
 * level of 0.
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
    public class FilterItemLevelQuickTask : RadControlQuickTask
    {
        private int level;

        protected override string DisplayMessage
        {
            get { return string.Format("FilterItem level is '{0}'", this.level.ToString()); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadFilterItem filterItem = ControlElement.As<RadFilterItem>();

            level = filterItem.ItemLevel;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new FilterItemLevelVerificationDescriptor(ControlElement, level);
        }
    }
}
