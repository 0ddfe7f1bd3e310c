/*
 * Offers a quick verification of a calendar's EnableMultiSelect setting. Initialize snapshots the
 * flag, DisplayMessage shows it as enabled or disabled, and GetTask builds a descriptor carrying
 * that snapshot. Initialize must therefore run before the other two members.
 */
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    public class MultipleSelectionEnabledQuickTask : RadControlQuickTask
    {
        private bool value;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("multi selection is {0}.", this.value ? "enabled" : "disabled");
            }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadCalendarHtmlControl calendar = ControlElement.As<RadCalendarHtmlControl>();

            this.value = calendar.EnableMultiSelect;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new MultipleSelectionEnabledVerificationDescriptor(ControlElement, value);
        }
    }
}
