/*
 * Quick task that checks whether the more-controls panel of the scheduler's advanced form is
 * visible. Initialize binds the element as a RadScheduler and stores the panel state in isVisible.
 * DisplayMessage and GetTask both read that stored value.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Scheduler;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
	public class AdvancedFormAdvancedPanelQuickTask : RadControlIsOrIsNotQuickTask
	{
		#region Fields

		/// <summary>
		/// Panel visibility recorded by Initialize; it is false until Initialize assigns it.
		/// </summary>
		bool isVisible;

		#endregion

		#region Protected overrides

		protected override string DisplayMessage
		{
			get
			{
				return string.Format("advanced panel is '{0}'", isVisible ? "visible" : "not visible");
			}
		} 

		#endregion

		#region Public overrides

		public override AutomationDescriptor GetTask()
		{
			return new AdvancedEditFormPanelsVisibleVerificationDescriptor(ControlElement,
				AdvancedFormPanelType.AdvancedControlPanel, isVisible);
		}

		public override bool Initialize(ITargetElement currentElement)
		{
			base.Initialize(currentElement, "AdvancedForm");

			RadScheduler scheduler = ControlElement.As<RadScheduler>();
			// The panel state is read even when the advanced form is hidden; only the returned
			// value reflects the form's own visibility.
			this.isVisible = scheduler.AdvancedFormMoreControlsPanelVisible;

			return scheduler.AdvancedFormVisible;
		}

		#endregion
	}
}
