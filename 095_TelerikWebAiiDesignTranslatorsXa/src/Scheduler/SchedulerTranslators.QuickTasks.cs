/*
 * Two quick tasks for scheduler appointment items. Each Initialize reads the current value from
 * the element under the cursor and passes it, with the tag "appointmentitem", to the base
 * Initialize. GetTask then wraps that stored value in a verification descriptor from the companion
 * scheduler file. The end-time-slot task returns false outside month view and for appointments
 * that span exactly one time slot, so it is offered only for multi-slot appointments in month
 * view.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using AppointmentItem = Telerik.WebAii.Controls.Xaml.Scheduler.AppointmentItem;
using SchedulerPresenter = Telerik.WebAii.Controls.Xaml.Scheduler.SchedulerPresenter;
using SchedulerViewType = Telerik.WebAii.Controls.Xaml.Scheduler.SchedulerViewType;

namespace Telerik.WebAii.Design.Translators.Xaml.Scheduler
{
    public class AppointmentItemEndTimeSlotQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "end time slot"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The path "EndTimeSlot.MonthDay" must match a case in
            // AppointmentItemStringPropertyVerification.GetValueByProperty, or verification throws
            // InvalidOperationException.
            return new AppointmentItemStringPropertyVerification(this.ControlElement, this.Value, "EndTimeSlot.MonthDay", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement currentElementContext = (FrameworkElement)currentElement;

            // The enclosing presenter decides applicability: any view type other than Month makes
            // Initialize return false.
            SchedulerPresenter presenter = currentElementContext.Parent<SchedulerPresenter>();
            if (presenter.PresenterType != SchedulerViewType.Month)
            {
                return false;
            }

            AppointmentItem appointment = currentElementContext.CastAs<AppointmentItem>();
            // A TimeSlotLength of 1 rejects the task, so the end slot is only offered for
            // appointments covering two or more slots.
            if(appointment.TimeSlotLength == 1)
            {
                return false;
            }

            string endTimeSlotText = appointment.EndTimeSlot.MonthDay;
            Initialize("appointmentitem", currentElementContext, endTimeSlotText);

            return true;
        }
    }

    public class AppointmentIsSelectedQuickTask : RadControlIsOrIsNotQuickTask
    {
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
            return new AppointmentItemIsOrIsNotVerification(this.ControlElement, this.Value, "IsSelected", this.DescriptionStart, this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement currentElementContext = (FrameworkElement)currentElement;
            // The live IsSelected state becomes the initial is/is-not value. Initialize returns
            // true unconditionally, so this task is offered for every appointment item.
            bool isSelected = currentElementContext.CastAs<AppointmentItem>().IsSelected;

            Initialize("appointmentitem", currentElementContext, isSelected);

            return true;
        }
    }
}
