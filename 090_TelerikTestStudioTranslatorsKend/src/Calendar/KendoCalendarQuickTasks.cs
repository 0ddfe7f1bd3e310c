/*
 * Supplies the quick tasks that read a live Kendo calendar and turn its current state into a
 * verification step. Each class follows the same order. Initialize first runs the base
 * initializer, which stores the target element and the display prefix. It then wraps the element
 * as a KendoCalendar and caches one property, and DisplayMessage and GetTask later use only that
 * cached value. Initialize's return value decides whether the task applies: the date-value,
 * footer-text and value tasks need a non-empty string, while the footer-present and full-date
 * tasks always return true. GetTask passes the cached value into the matching descriptor as its
 * expected value.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestingFramework.Controls.KendoUI;

namespace Telerik.TestStudio.Translators.KendoUI.Calendar
{
    public class DateValueQuickTask : KendoUIQuickTask
    {
        private string dateValue;
        /// <summary>
        /// Set by the same test that Initialize returns, so it is true whenever the task was
        /// accepted; the descriptor receives it as its is/is-not flag.
        /// </summary>
        private bool value;

        protected override string DisplayMessage
        {
            get { return string.Format("Selected element's \"date-value\" attribute {0} {1}", value ? "is" : "is not", dateValue); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Must run first: it sets ControlElement, which the As<KendoCalendar>() call on the
            // next line reads.
            base.Initialize(currentElement);
            var calendar = ControlElement.As<KendoCalendar>();
            dateValue = calendar.DateValue;
            value = !string.IsNullOrEmpty(dateValue);
            return (!string.IsNullOrEmpty(dateValue));
        }

        public override AutomationDescriptor GetTask()
        {
            return new KendoUICalendarDateValueVerificationDescriptor(ControlElement, value,dateValue);
        }
    }

    public class FooterPresentQuickTask : KendoUIQuickTask
    {
        private bool footerPresent;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("Calendar footer present: '{0}' ", footerPresent);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new KendoUICalendarFooterPresentVerificationDescriptor(ControlElement, footerPresent);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            var calendar = ControlElement.As<KendoCalendar>();

            // Stored whether true or false, because the descriptor turns false into an "is not"
            // check; this is why Initialize accepts the task in both cases.
            footerPresent = calendar.FooterPresent;

            return true;
        }
    }

    public class CalendarFooterTextQuickTask : KendoUIQuickTask
    {

        private string footerText;

        protected override string DisplayMessage
        {
            get
            {
                return String.Format("Footer text is {0}", footerText);
            }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            var calendar = ControlElement.As<KendoCalendar>();

            footerText = calendar.FooterText;

            // An empty or missing footer text makes Initialize return false, so no footer-text
            // task is offered for that calendar.
            return !string.IsNullOrEmpty(footerText);
        }

        public override AutomationDescriptor GetTask()
        {
            return new KendoUICalendarFooterTextVerificationDescriptor(ControlElement, footerText);
        }
    }

    public class CalendarFullDateValueQuickTask : KendoUIQuickTask
    {
        /// <summary>
        /// Always set to true in Initialize, so the message and the descriptor both use the "is"
        /// form.
        /// </summary>
        private bool value;
        private DateTime calendarFullDateValue;

        protected override string DisplayMessage
        {
            get
            {
                // new DateTime(1, 1, 1) equals default(DateTime), so a calendar reporting the
                // default value is shown as having no selection; GetTask still passes that value
                // to the descriptor unchanged.
                if (calendarFullDateValue == new DateTime(1, 1, 1))
                {
                    return string.Format("No date is selected");
                }

                return string.Format("Selected calendar value {0} {1}", value ? "is" : "is not", calendarFullDateValue);
            }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            var calendar = ControlElement.As<KendoCalendar>();
            value = true;
            calendarFullDateValue = calendar.CalendarFullDateValue;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new KendoUICalendarFullDateValueVerificationDescriptor(ControlElement, value, calendarFullDateValue);
        }
    }

    public class CalendarValueQuickTask : KendoUIQuickTask
    {
        private string calendarValue;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("Selected calendar value: {0}", calendarValue);
            }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            var calendar = ControlElement.As<KendoCalendar>();

            calendarValue = calendar.CalendarValue;

            // Same rule as the footer text task: with no value, no task is offered.
            return !string.IsNullOrEmpty(calendarValue);
        }

        public override AutomationDescriptor GetTask()
        {
            return new KendoUICalendarValueVerificationDescriptor(ControlElement, calendarValue);
        }
    }
}
