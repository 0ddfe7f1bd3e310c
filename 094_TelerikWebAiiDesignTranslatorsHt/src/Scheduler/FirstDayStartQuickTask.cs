/*
 * Captures the scheduler's first day start date from the live control in Initialize, then hands it
 * to a FirstDayStartVerificationDescriptor from GetTask; DisplayMessage shows the same date.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
	public class FirstDayStartQuickTask : RadControlQuickTask
	{
        private DateTime date;

        override protected string DisplayMessage
        {
            get
            {
                // ToShortDateString follows the current culture, so the label's format can differ
                // between machines while the stored DateTime stays the same.
                return String.Format("first day start is '{0}'", this.date.ToShortDateString());
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new FirstDayStartVerificationDescriptor(ControlElement, date);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadScheduler radScheduler = ControlElement.As<RadScheduler>();

            // Returns false with the date left unread while the advanced form is open; otherwise
            // it returns true.
            if (radScheduler.AdvancedFormVisible)
                return false;

            this.date = radScheduler.FirstDayStart;

            return true;
        }
	}
}
