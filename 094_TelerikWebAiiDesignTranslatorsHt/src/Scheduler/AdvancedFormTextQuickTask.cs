/*
 * Quick task that checks the text of the scheduler's advanced form. Initialize copies
 * AdvancedFormText into text; DisplayMessage quotes it and GetTask hands it to a text verification
 * descriptor.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Scheduler;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
	public class AdvancedFormTextQuickTask : RadControlQuickTask
	{
		#region Fields

		string text;

		#endregion

		#region Protected overrides

		protected override string DisplayMessage
		{
			get
			{
				return string.Format("text is '{0}'", text);
			}
		} 

		#endregion

		#region Public overrides

		public override AutomationDescriptor GetTask()
		{
			return new AdvancedEditFormTextVerificationDescriptor(ControlElement, text);
		}

		public override bool Initialize(ITargetElement currentElement)
		{
			base.Initialize(currentElement, "AdvancedForm");

			RadScheduler scheduler = ControlElement.As<RadScheduler>();
			// The text is read before the visibility check, so it is captured even when the method
			// then returns false because the form is hidden.
			this.text = scheduler.AdvancedFormText;

			return scheduler.AdvancedFormVisible;
		}

		#endregion
	}
}
