/*
 * Quick task that checks whether the scheduler's advanced edit form is or is not visible.
 * Initialize stores the form's visibility in isVisible; DisplayMessage shows it and GetTask passes
 * it to a visibility verification descriptor.
 */
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
	public class AdvancedFormQuickTask : RadControlIsOrIsNotQuickTask
	{
		#region Fields

		bool isVisible;

		#endregion

		#region Protected overrides

		protected override string DisplayMessage
		{
			get
			{
				return string.Format("is '{0}'", isVisible ? "visible" : "not visible");
			}
		} 

		#endregion

		#region Public overrides

		public override AutomationDescriptor GetTask()
		{
			return new AdvancedEditFormVisibleVerificationDescriptor(ControlElement, isVisible);
		}

		public override bool Initialize(ITargetElement currentElement)
		{
			base.Initialize(currentElement, "AdvancedForm");

			RadScheduler scheduler = ControlElement.As<RadScheduler>();

			isVisible = scheduler.AdvancedFormVisible;

			// Returns the same value it stored, so a hidden form yields false and isVisible stays
			// false.
			return isVisible;
		}

		#endregion
	}
}
