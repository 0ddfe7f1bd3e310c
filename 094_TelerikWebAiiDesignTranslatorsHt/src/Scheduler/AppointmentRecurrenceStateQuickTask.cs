/*
 * Quick task that checks an appointment's recurrence state, which is kept as a string rather than
 * a flag. Initialize captures the state and the subject, and GetTask passes both to the
 * recurrence-state descriptor.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Scheduler;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
	public class AppointmentRecurrenceStateQuickTask :RadControlIsOrIsNotQuickTask
	{
		#region Fields

		string state;
		string subject;
		
		#endregion
	
		#region Protected overrides

		protected override string DisplayMessage
		{
			// The raw state string is shown in quotes exactly as read, with no mapping to other
			// words.
			get { return string.Format("is '{0}'", state); }
		} 

		#endregion

		#region Public overrides

		public override AutomationDescriptor GetTask()
		{
			return new AppointmentRecurrenceStateVerificationDescriptor(ControlElement, subject , state);
		}

		public override bool Initialize(ITargetElement currentElement)
		{
			base.Initialize(currentElement, "Appointment");

			SchedulerAppointment app = ControlElement.As<SchedulerAppointment>();
			state = app.RecurrenceState;
			subject = app.Subject;
		   
			// A null or empty recurrence state yields false; any non-empty string yields true,
			// whatever its wording.
			return !string.IsNullOrEmpty(app.RecurrenceState);
		}

		#endregion
	}
}
