/*
 * Quick task that checks whether an appointment is an all-day one. Initialize records IsAllDay and
 * the subject, and GetTask sends the subject together with the expected state to the descriptor.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Scheduler;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
	public class AppointmentIsAllDayQuickTask : RadControlIsOrIsNotQuickTask
	{
		#region Fields

		bool state;
		string subject;

		#endregion

		#region Protected overrides

		protected override string DisplayMessage
		{
			get
			{
				return string.Format("is '{0}'", state ? "all day" : "not all day");
			}
		}

		#endregion

		#region Public overrides

		public override AutomationDescriptor GetTask()
		{
			return new AppointmentIsAllDayVerificationDescriptor(ControlElement, subject, state);
		}

		public override bool Initialize(ITargetElement currentElement)
		{
			base.Initialize(currentElement, "Appointment");

			SchedulerAppointment app = ControlElement.As<SchedulerAppointment>();
			state = app.IsAllDay;
			subject = app.Subject;

			// Returns the flag itself, so for an appointment that is not all day the method
			// reports false and state holds false.
			return app.IsAllDay;
		}

		#endregion
	}
}
