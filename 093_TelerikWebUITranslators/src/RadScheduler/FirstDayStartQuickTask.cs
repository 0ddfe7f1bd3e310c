/*
 * Quick task that captures the start date of the scheduler's first day and turns it into a
 * matching date verification; it applies only while the advanced form is closed.
 */
namespace Telerik.Web.UI.Translators.RadScheduler
{
    using System;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;

    public class FirstDayStartQuickTask : RadControlQuickTask
    {
        DateTime date;

        protected override string DisplayMessage
        {
            get
            {
                // Only the date part is shown, in the current culture's short date format.
                return string.Format("first day start is '{0}'",
                    date.ToShortDateString());
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new FirstDayStartVerificationDescriptor(this.ControlElement, date);
        }

        public override bool Initialize(ArtOfTest.WebAii.ObjectModel.Element currentElement)
        {
            base.Initialize(currentElement);

            RadSchedulerHtmlControl scheduler = currentElement.As<RadSchedulerHtmlControl>();

            // An open advanced form declines the task before the date is read, so date keeps its
            // earlier value.
            if (scheduler.AdvancedFormVisible)
            {
                return false;
            }

            date = scheduler.FirstDayStart;

            return true;
        }
    }
}
