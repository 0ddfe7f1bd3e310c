/*
 * Offers a quick verification of a RadMenu's root item count. Initialize stores RootItems.Count
 * and always returns true, so the task is offered for any menu. GetTask builds a
 * MenuItemsCountVerificationDescriptor with that count and the Root items type.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadMenu
{
	public class MenuRootItemsCountQuickTask : RadControlQuickTask
	{
		private int count;
		protected override string DisplayMessage
		{
			get
			{
				// Shows text such as "root items count is '3'".
				return string.Format("root items count is '{0}'", this.count);
			}
		}
		
		public override bool Initialize(Element currentElement)
		{
            base.Initialize(currentElement);
            RadMenuHtmlControl menu = currentElement.As<RadMenuHtmlControl>();
			this.count = menu.RootItems.Count;
			return true;
		}
		
		public override AutomationDescriptor GetTask()
		{
			return new MenuItemsCountVerificationDescriptor(this.ControlElement, this.count, MenuItemsType.Root);
		}
	}
}
