/*
 * Quick task that checks an appointment's start date. Initialize binds the element as a
 * SchedulerAppointment, stores its Start and returns true unconditionally. GetTask passes the
 * stored value to a start-time descriptor.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Scheduler;
using System;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
	public class AppStartQuickTask : RadControlQuickTask
	{
		#region Fields

		DateTime start;

		#endregion

		#region Protected overrides

		protected override string DisplayMessage
		{
			get
			{
				// The message shows only the date part, in the current culture's short date
				// format, while GetTask passes the full DateTime to the descriptor.
				return string.Format("start date is '{0}'", start.ToShortDateString());
			}
		} 

		#endregion

		#region Public overrides

		public override AutomationDescriptor GetTask()
		{
			return new AppointmentStartTimeVerificationDescriptor(this.ControlElement, start);
		}

		public override bool Initialize(ITargetElement currentElement)
		{
			base.Initialize(currentElement, "Appointment");

			SchedulerAppointment app = this.ControlElement.As<SchedulerAppointment>();
			start = app.Start;

			return true;
		}

		#endregion
	}
}
