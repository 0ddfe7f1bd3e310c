/*
 * Quick task that records whether a KendoWindow is modal and proposes a verification step
 * expecting that answer. DisplayMessage and GetTask both depend on Initialize having stored the
 * flag; without it the default false gives "is not modal.".
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;

namespace Telerik.TestStudio.Translators.KendoUI.Window
{
	public class IsModalQuickTask : KendoUIQuickTask
	{
		protected override string DisplayMessage
		{
			get
			{
				return string.Format("{0} modal.", (isModal ? "is" : "is not"));
			}
		}

		bool isModal;

		public override bool Initialize(ITargetElement currentElement)
		{
			base.Initialize(currentElement);

			KendoWindow kendoWindow = ControlElement.As<KendoWindow>();
			isModal = kendoWindow.IsWindowModal();

			return true;
		}

		public override AutomationDescriptor GetTask()
		{
			// The modal flag read in Initialize is what the verification step expects.
			return new KendoUIWindowModalVerificationDescriptor(ControlElement, isModal);
		}
	}
}
