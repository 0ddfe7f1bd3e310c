/*
 * Offers a quick verification of whether a calendar's fast navigation popup is showing. Initialize
 * captures PopupVisible once and DisplayMessage words that captured value. GetTask turns it into a
 * verification descriptor carrying the same value, so Initialize must run before either of them.
 */
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    public class FastNavigationVisibleQuickTask : RadControlQuickTask
    {
        private bool state;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("popup is {0}.", state ? "visible" : "not visible");
            }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "CalendarFastNavigation");
            var calendar = currentElement.As<RadCalendarHtmlControl>();
            state = calendar.PopupVisible;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new FastNavigationVisibleVerificationDescriptor(ControlElement, state);
        }
    }
}
