/*
 * Quick task that checks the resource values attached to an appointment. Initialize reads the
 * appointment's ResourceString and Subject. GetTask passes the subject as text, together with the
 * resources, to the resources descriptor.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Scheduler;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
	public class AppointmentResourcesQuickTask : RadControlIsOrIsNotQuickTask
	{
		#region Fields

		string resources;
		string text;

		#endregion
	
		#region Protected overrides

		protected override string DisplayMessage
		{
			get
			{
				return string.Format("resources values are {0}", resources);
			}
		} 

		#endregion

		#region Public overrides

		public override AutomationDescriptor GetTask()
		{
			return new AppointmentResourcesVerificationDescriptor(ControlElement, text, resources);
		}

		public override bool Initialize(ITargetElement currentElement)
		{
			base.Initialize(currentElement, "Appointment");

			SchedulerAppointment app = ControlElement.As<SchedulerAppointment>();
			resources = app.ResourceString;
			text = app.Subject;

			// Returns false when the resource string is null or empty, while still keeping the
			// subject and whatever string was read.
			return !string.IsNullOrEmpty(resources);
		}

		#endregion
	}
}
