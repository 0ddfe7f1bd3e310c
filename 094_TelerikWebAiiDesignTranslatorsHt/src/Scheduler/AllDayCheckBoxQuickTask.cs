/*
 * Quick task that checks the checked state of the advanced form's 'all day' checkbox. Initialize
 * reads the checkbox only when the form is visible and returns whether it did. GetTask then builds
 * a checkbox-state descriptor of type AllDay from isChecked.
 */
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
	public class AllDayCheckBoxQuickTask : RadControlIsOrIsNotQuickTask
	{
		#region Fields

		bool isChecked;

		#endregion

		#region Protected overrides

		protected override string DisplayMessage
		{
			get
			{
				return string.Format("checkbox 'all day' is '{0}'", isChecked ? "Checked" : "UnChecked");
			}
		} 

		#endregion

		#region Public overrides

		public override AutomationDescriptor GetTask()
		{
			return new AdvancedEditFormCheckBoxesStateVerificationDescriptor(ControlElement,
				AdvancedEditFormCheckBoxType.AllDay, isChecked);
		}

		public override bool Initialize(ITargetElement currentElement)
		{
			base.Initialize(currentElement, "AdvancedForm");

			RadScheduler scheduler = ControlElement.As<RadScheduler>();
			// The checkbox is read only inside this branch. If the form is hidden, the method
			// returns false and isChecked keeps its prior value.
			if (scheduler.AdvancedFormVisible)
			{
				this.isChecked = scheduler.AdvancedFormAllDayCheckBox.Checked;

				return true;
			}

			return false;
		}

		#endregion
	}
}
