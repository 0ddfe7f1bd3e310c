/*
 * Quick task that checks how many appointments the scheduler holds. Initialize counts
 * Appointments, and GetTask wraps that count in an appointment-count descriptor.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Scheduler;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
	public class SchedulerAppointmentCountQuickTask : RadControlQuickTask
	{
		#region Fields

		int count;

		#endregion
	
		#region Protected overrides

		protected override string DisplayMessage
		{
			get { return string.Format("appointment count is '{0}'.", count);}
		} 

		#endregion

		#region Public overrides

		public override bool Initialize(ITargetElement currentElement)
		{
			// Unlike the form and appointment tasks, this one calls base.Initialize with no
			// element name.
			base.Initialize(currentElement);

		    RadScheduler scheduler = ControlElement.As<RadScheduler>();
			// While the advanced form is open, the method returns false before counting, so count
			// keeps its earlier value, which is 0 on a new instance.
			if (scheduler.AdvancedFormVisible)
			{
				return false;
			}

			this.count = scheduler.Appointments.Count;
			return true;
		}

		public override AutomationDescriptor GetTask()
		{
			return new AppointmentCountVerificationDescriptor(ControlElement, count);
		}

		#endregion
	}
}
