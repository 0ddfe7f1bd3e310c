/*
 * Quick task that captures a KendoWindow's current minimized state and turns it into a
 * verification step. Initialize has to precede DisplayMessage and GetTask, since both read the
 * stored flag; before that it is false, so the message reads "is not minimized".
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;

namespace Telerik.TestStudio.Translators.KendoUI.Window
{
	public class IsMinimizedQuickTask : KendoUIQuickTask
	{
		protected override string DisplayMessage
		{
			get
			{
				return string.Format("{0} minimized", (value ? "is" : "is not"));
			}
		}

		bool value;

		public override bool Initialize(ITargetElement currentElement)
		{
			base.Initialize(currentElement);

			KendoWindow window = ControlElement.As<KendoWindow>();
			value = window.IsWindowMinimized;

			return true;
		}

		public override AutomationDescriptor GetTask()
		{
			// The captured flag is passed on as the state the verification step expects.
			return new KendoUIWindowMinimizedVerificationDescriptor(ControlElement, value);
		}
	}
}
