/*
 * Offers a quick check that a RadScheduler's calendar is visible, and declines while the advanced
 * form is shown.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using Telerik.Web.UI.Translators;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    public class CalendarVisibleQuickTask : RadControlQuickTask
    {
        private bool isVisible;

        protected override string DisplayMessage
        {
            get { return string.Format("calendar is '{0}'", this.isVisible ? "visible" : "not visible"); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new CalendarVisibleVerificationDescriptor(ControlElement, isVisible);
        }

        /// <summary>
        /// Returns false while AdvancedFormVisible is true, leaving isVisible unread. Otherwise it
        /// returns the calendar visibility itself, so a hidden calendar also returns false. GetTask
        /// passes the stored isVisible as the expected value.
        /// </summary>
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadSchedulerHtmlControl reg = currentElement.As<RadSchedulerHtmlControl>();

            if (reg.AdvancedFormVisible)
            {
                return false;
            }

            isVisible = reg.CalendarVisible;

            return this.isVisible;
        }
    }
}
