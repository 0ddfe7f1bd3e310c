/*
 * Quick task that checks whether the recurrence panel of the scheduler's advanced form is visible.
 * DisplayMessage and GetTask read isVisible, which Initialize fills from the scheduler.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Scheduler;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
	public class AdvancedFormRecurringPanelQuickTask : RadControlIsOrIsNotQuickTask
	{
		#region Fields

		bool isVisible;

		#endregion

		#region Protected overrides

		protected override string DisplayMessage
		{
			get
			{
				return string.Format("recurring panel is '{0}'", isVisible ? "visible" : "not visible");
			}
		} 

		#endregion

		#region Public overrides

		public override AutomationDescriptor GetTask()
		{
			return new AdvancedEditFormPanelsVisibleVerificationDescriptor(ControlElement,
				AdvancedFormPanelType.RecurrencePanel, isVisible);
		}

		public override bool Initialize(ITargetElement currentElement)
		{
			base.Initialize(currentElement, "AdvancedForm");

			RadScheduler scheduler = ControlElement.As<RadScheduler>();
			// If the advanced form is hidden, the method returns false early and leaves isVisible
			// at its previous value, which is false on a new instance. The recurrence panel is
			// read only while the form is shown.
			if (!scheduler.AdvancedFormVisible)
			{
				return false;
			}
			this.isVisible = scheduler.AdvancedFormRecurrencePanelVisible;

			return true;
		}

		#endregion
	}
}
