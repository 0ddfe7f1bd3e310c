/*
 * Offers a quick check of a RadCalendar's UseRowHeadersAsSelectors setting. Initialize reads the
 * current value, and GetTask turns it into a UseRowHeadersAsSelectorsVerificationDescriptor
 * expecting that value.
 */
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using Telerik.Web.UI.Translators.RadCalendar;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    public class UseRowHeadersAsSelectorsQuickTask : RadControlQuickTask
    {
        private bool value;

        protected override string DisplayMessage
        {
            get { return string.Format("UseRowHeadersAsSelectors is {0}.", (value) ? "enabled" : "disabled"); }
        }

        /// <summary>
        /// base.Initialize runs first. The calendar is then read from the base class's
        /// ControlElement, not from currentElement. The flag itself is returned, so a disabled
        /// setting returns false.
        /// </summary>
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadCalendarHtmlControl calendar = this.ControlElement.As<RadCalendarHtmlControl>();
            value = calendar.UseRowHeadersAsSelectors;
            return value;
        }

        public override AutomationDescriptor GetTask()
        {
            return new UseRowHeadersAsSelectorsVerificationDescriptor(this.ControlElement, this.value);
        }
    }
}
