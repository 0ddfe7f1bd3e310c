/*
 * Supplies quick tasks that offer property checks on RadScheduler parts: appointment items, the
 * appointments control, the presenter, the scheduler itself and time slot items. Each Initialize
 * casts the current element, reads the live property value and hands a tag, the element and that
 * value to the base Initialize. It returns false when the check does not fit the element's current
 * view. GetTask then builds a verification descriptor from ControlElement, Value, a property path
 * and the task's PropertyDescription. Several tasks test the presenter's view type or the slot's
 * month-view flag, so the same element can be offered different checks depending on the active
 * view.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using AppointmentItem = Telerik.WebAii.Controls.Xaml.Scheduler.AppointmentItem;
using AppointmentsControl = Telerik.WebAii.Controls.Xaml.Scheduler.AppointmentsControl;
using RadScheduler = Telerik.WebAii.Controls.Xaml.Scheduler.RadScheduler;
using SchedulerPresenter = Telerik.WebAii.Controls.Xaml.Scheduler.SchedulerPresenter;
using SchedulerViewType = Telerik.WebAii.Controls.Xaml.Scheduler.SchedulerViewType;
using TimeSlotItem = Telerik.WebAii.Controls.Xaml.Scheduler.TimeSlotItem;

namespace Telerik.WebAii.Design.Translators.Xaml.Scheduler
{
    /// <summary>
    /// Offers a check of an appointment item's recurrent mask visibility; Initialize never returns
    /// false, so it applies to any appointment item.
    /// </summary>
    public class AppointmentItemRecurrentMaskVisibilityQuickTask : RadControlPropertyQuickTask
    {
        #region Overrides

        protected override string PropertyDescription
        {
            get { return "recurrent mask visibility"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The path RecurrentMaskVisibility names the same property that Initialize reads.
            AppointmentItemVisibilityPropertyVerification result = new AppointmentItemVisibilityPropertyVerification(ControlElement,
                Value, "RecurrentMaskVisibility", PropertyDescription);

            return result;
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // This explicit cast throws InvalidCastException if the target is not a
            // FrameworkElement; every task in this file begins the same way.
            FrameworkElement element = (FrameworkElement)currentElement;

            Visibility result = element.CastAs<AppointmentItem>().RecurrentMaskVisibility;

            // The tag appointmentitem matches the element kind the value was read from.
            Initialize("appointmentitem", element, result);

            return true;
        }

        #endregion
    }

    /// <summary>
    /// Offered only in month view for appointments whose slot length is not 1, the counterpart of
    /// the time slot owner task.
    /// </summary>
    public class AppointmentItemStartTimeSlotQuickTask : RadControlPropertyQuickTask
    {
        #region Overrides

        protected override string PropertyDescription
        {
            get { return "start time slot"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // A dotted path, so the verification compares the MonthDay of the start slot rather
            // than the slot itself.
            AppointmentItemStringPropertyVerification result = new AppointmentItemStringPropertyVerification(ControlElement,
                Value, "StartTimeSlot.MonthDay", PropertyDescription);

            return result;
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            // is in month view?
            if (element.Parent<SchedulerPresenter>().PresenterType != SchedulerViewType.Month)
            {
                return false;
            }

            AppointmentItem appointmentItem = element.CastAs<AppointmentItem>();
            // A length of exactly 1 is left to the time slot owner task; an appointment spanning 3
            // slots passes and reports its start slot's MonthDay, while one in a single slot
            // returns false here.
            if (appointmentItem.TimeSlotLength == 1)
            {
                return false;
            }

            string result = appointmentItem.StartTimeSlot.MonthDay;

            Initialize("appointmentitem", element, result);

            return true;
        }

        #endregion
    }

    public class AppointmentItemSubjectQuickTask : RadControlPropertyQuickTask
    {
        #region Overrides

        protected override string PropertyDescription
        {
            get { return "subject"; }
        }

        public override AutomationDescriptor GetTask()
        {
            AppointmentItemStringPropertyVerification result = new AppointmentItemStringPropertyVerification(ControlElement,
                Value, "Subject", PropertyDescription);

            return result;
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            // The subject is read as it stands when the task is set up and becomes the value the
            // verification expects.
            string result = element.CastAs<AppointmentItem>().Subject;

            Initialize("appointmentitem", element, result);

            return true;
        }

        #endregion
    }

    public class AppointmentItemTimeSlotLengthQuickTask : RadControlPropertyQuickTask
    {
        #region Overrides

        protected override string PropertyDescription
        {
            get { return "time slot length"; }
        }

        public override AutomationDescriptor GetTask()
        {
            AppointmentItemIntegerPropertyVerification result = new AppointmentItemIntegerPropertyVerification(ControlElement,
                Value, "TimeSlotLength", PropertyDescription);

            return result;
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            // The slot count the appointment spans, checked through an integer verification under
            // the path TimeSlotLength.
            int result = element.CastAs<AppointmentItem>().TimeSlotLength;

            Initialize("appointmentitem", element, result);

            return true;
        }

        #endregion
    }

    public class AppointmentItemTimeSlotOwnerQuickTask : RadControlPropertyQuickTask
    {
        #region Overrides

        protected override string PropertyDescription
        {
            get { return "time slot owner"; }
        }

        public override AutomationDescriptor GetTask()
        {
            AppointmentItemStringPropertyVerification result = new AppointmentItemStringPropertyVerification(ControlElement,
                Value, "TimeSlotOwner.MonthDay", PropertyDescription);

            return result;
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            // make sure we are in month view
            if (element.Parent<SchedulerPresenter>().PresenterType != SchedulerViewType.Month)
            {
                return false;
            }

            // Reached only in month view, the same condition the start-slot task tests.
            AppointmentItem appointmentItem = element.CastAs<AppointmentItem>();

            // make sure the this appointment does not have a span
            // ie when timeslotinterval > 1
            if (appointmentItem.TimeSlotLength > 1)
            {
                // Lengths above 1 return false, so length 1 reaches the MonthDay read below; a
                // length of 0 would pass both this check and the start-slot check.
                return false;
            }

            string result = appointmentItem.TimeSlotOwner.MonthDay;

            Initialize("appointmentitem", element, result);

            return true;
        }

        #endregion
    }

    /// <summary>
    /// Counts appointments across an appointments control rather than one item, so the tag here is
    /// appointmentscontrol.
    /// </summary>
    public class AppointmentItemCountQuickTask : RadControlPropertyQuickTask
    {
        #region Overrides

        protected override string PropertyDescription
        {
            get { return "appointment item count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            AppointmentsControlIntegerPropertyVerification result = new AppointmentsControlIntegerPropertyVerification(ControlElement,
                Value, "Appointments.Count", PropertyDescription);

            return result;
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            // The count is captured when the task is set up; the verification uses the path
            // Appointments.Count for the same collection.
            int result = element.CastAs<AppointmentsControl>().Appointments.Count;

            Initialize("appointmentscontrol", element, result);

            return true;
        }

        #endregion
    }

    /// <summary>
    /// Shares the appointments-control integer verification with the appointment count task and
    /// differs only in the path TimeSlots.Count.
    /// </summary>
    public class TimeslotItemCountQuickTask : RadControlPropertyQuickTask
    {
        #region Overrides

        protected override string PropertyDescription
        {
            get { return "timeslot item count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            AppointmentsControlIntegerPropertyVerification result = new AppointmentsControlIntegerPropertyVerification(ControlElement,
                Value, "TimeSlots.Count", PropertyDescription);

            return result;
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            int result = element.CastAs<AppointmentsControl>().TimeSlots.Count;

            Initialize("appointmentscontrol", element, result);

            return true;
        }

        #endregion
    }

    public class PresenterTypeQuickTask : RadControlPropertyQuickTask
    {
        #region Overrides

        protected override string PropertyDescription
        {
            get { return "presenter type"; }
        }

        public override AutomationDescriptor GetTask()
        {
            SchedulerPresenterTypePropertyVerification result = new SchedulerPresenterTypePropertyVerification(ControlElement,
                Value, "PresenterType", PropertyDescription);

            return result;
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            // The presenter's view type, paired with the schedulerpresenter tag and checked by its
            // own view-type verification.
            SchedulerViewType result = element.CastAs<SchedulerPresenter>().PresenterType;

            Initialize("schedulerpresenter", element, result);

            return true;
        }

        #endregion
    }

    public class SchedulerCurrentViewQuickTask : RadControlPropertyQuickTask
    {
        #region Overrides

        protected override string PropertyDescription
        {
            get { return "current view"; }
        }

        public override AutomationDescriptor GetTask()
        {
            SchedulerViewTypePropertyVerification result = new SchedulerViewTypePropertyVerification(ControlElement,
                Value, "CurrentView", PropertyDescription);

            return result;
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            // Reads CurrentView from the scheduler control, which is a different source from the
            // presenter's PresenterType in the task above.
            SchedulerViewType result = element.CastAs<RadScheduler>().CurrentView;

            Initialize("radscheduler", element, result);

            return true;
        }

        #endregion
    }

    public class SchedulerDateHeaderTextQuickTask : RadControlPropertyQuickTask
    {
        #region Overrides

        protected override string PropertyDescription
        {
            get { return "date header text"; }
        }

        public override AutomationDescriptor GetTask()
        {
            SchedulerStringPropertyVerification result = new SchedulerStringPropertyVerification(ControlElement,
                Value, "DateHeaderText", PropertyDescription);

            return result;
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            // The header text is captured as a string and checked by the scheduler string
            // verification.
            string result = element.CastAs<RadScheduler>().DateHeaderText;

            Initialize("radscheduler", element, result);

            return true;
        }

        #endregion
    }

    public class TimeslotItemDayNameQuickTask : RadControlPropertyQuickTask
    {
        #region Overrides

        protected override string PropertyDescription
        {
            get { return "day name"; }
        }

        public override AutomationDescriptor GetTask()
        {
            TimeslotItemStringPropertyVerification result = new TimeslotItemStringPropertyVerification(ControlElement,
                Value, "DayName", PropertyDescription);

            return result;
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            TimeSlotItem item = element.CastAs<TimeSlotItem>();
            // Only slots in month view offer this check; others return false before the base
            // Initialize is called.
            if (item.IsInMonthView == true)
            {
                string result = item.DayName;
                Initialize("timeslotitem", element, result);
            }
            else
            {
                return false;
            }

            return true;
        }

        #endregion
    }

    public class TimeslotIsSelectedQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Overrides

        /// <summary>
        /// DescriptionStart and PropertyDescription are passed to the verification in GetTask
        /// together with the IsSelected property name.
        /// </summary>
        protected override string DescriptionStart
        {
            get { return "item"; }
        }

        protected override string PropertyDescription
        {
            get { return "selected"; }
        }

        public override AutomationDescriptor GetTask()
        {
            TimeslotItemIsOrIsNotVerification result = new TimeslotItemIsOrIsNotVerification(ControlElement,
                Value, "IsSelected", DescriptionStart, PropertyDescription);

            return result;
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            // The current selection state becomes the expected value; unlike the day and month
            // name tasks, there is no view condition.
            bool result = element.CastAs<TimeSlotItem>().IsSelected;

            Initialize("timeslotitem", element, result);

            return true;
        }

        #endregion
    }

    public class TimeslotItemMonthNameQuickTask : RadControlPropertyQuickTask
    {
        #region Overrides

        protected override string PropertyDescription
        {
            get { return "month name"; }
        }

        public override AutomationDescriptor GetTask()
        {
            TimeslotItemStringPropertyVerification result = new TimeslotItemStringPropertyVerification(ControlElement,
                Value, "MonthName", PropertyDescription);

            return result;
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            TimeSlotItem item = element.CastAs<TimeSlotItem>();
            // Uses the same month-view condition as the day name task; outside month view no value
            // is captured and the task is not offered.
            if (item.IsInMonthView == true)
            {
                string result = item.MonthName;
                Initialize("timeslotitem", element, result);
            }
            else
            {
                return false;
            }

            return true;
        }

        #endregion
    }

    public class ShowMoreButtonVisibilityQuickTask : RadControlPropertyQuickTask
    {
        #region Overrides

        protected override string PropertyDescription
        {
            get { return "show more button visibility"; }
        }

        public override AutomationDescriptor GetTask()
        {
            TimeslotItemVisibilityPropertyVerification result = new TimeslotItemVisibilityPropertyVerification(ControlElement,
                Value, "ShowMoreButtonVisibility", PropertyDescription);

            return result;
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            // The presenter is found from the time slot through Parent, so the outcome depends on
            // the view hosting this slot.
            SchedulerViewType presenterType = element.Parent<SchedulerPresenter>().PresenterType;
            // Week and Day presenters are excluded; any other presenter type, such as Month, goes
            // on to read the slot's visibility.
            if (presenterType == SchedulerViewType.Week || presenterType == SchedulerViewType.Day)
            {
                return false;
            }

            Visibility result = element.CastAs<TimeSlotItem>().ShowMoreButtonVisibility;

            Initialize("timeslotitem", element, result);

            return true;
        }

        #endregion
    }
}
