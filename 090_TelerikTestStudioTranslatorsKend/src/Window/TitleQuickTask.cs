/*
 * Quick task that reads a KendoWindow's current title and offers a title verification step that
 * expects exactly that text. Initialize has to run before DisplayMessage or GetTask, which both
 * use the stored title.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;

namespace Telerik.TestStudio.Translators.KendoUI.Window
{
	public class TitleQuickTask : KendoUIQuickTask
	{
		protected override string DisplayMessage
		{
			get
			{
				// A null or empty title gives "title is empty."; a title of "Orders" gives "title
				// is 'Orders'.".
				if (!string.IsNullOrEmpty(title))
				{
					return string.Format("title is '{0}'.", title);
				}
				return "title is empty.";
			}
		}

		string title;

		public override bool Initialize(ITargetElement currentElement)
		{
			base.Initialize(currentElement);

			var kendoWindow = ControlElement.As<KendoWindow>();

			title = kendoWindow.Title;

			return true;
		}

		public override AutomationDescriptor GetTask()
		{
			// The captured title becomes the expected value, later checked with the descriptor's
			// compare type.
			return new KendoUIWindowTitleVerificationDescriptor(ControlElement, title);
		}
	}
}
