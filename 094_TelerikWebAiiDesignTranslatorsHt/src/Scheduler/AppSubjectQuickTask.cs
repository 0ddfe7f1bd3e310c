/*
 * Quick task that checks an appointment's subject. Initialize stores the subject; DisplayMessage
 * quotes it and GetTask passes it to a subject verification descriptor.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Scheduler;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
	public class AppSubjectQuickTask : RadControlQuickTask
	{
		#region Fields

		string subject;

		#endregion

		#region Protected overrides

		protected override string DisplayMessage
		{
			get
			{
				return string.Format("subject is '{0}'", subject);
			}
		} 

		#endregion

		#region Public overrides

		public override AutomationDescriptor GetTask()
		{
			return new AppointmentSubjectVerificationDescriptor(ControlElement, subject);
		}

		public override bool Initialize(ITargetElement currentElement)
		{
			base.Initialize(currentElement, "Appointment");

			SchedulerAppointment app = ControlElement.As<SchedulerAppointment>();
			subject = app.Subject;

			// A null or empty subject makes this return false, although the field is still
			// assigned. For example, a subject of "" yields false and "Meeting" yields true.
			return !string.IsNullOrEmpty(app.Subject);
		}

		#endregion
	}
}
