/*
 * Offers a quick check of a RadComboBox item's enabled state. Initialize captures the item's text
 * and state, and GetTask turns them into an item-state verification.
 */
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadComboBox
{
	public class ItemEnabledQuickTask : RadControlQuickTask
	{
		#region Protected Methods

		protected override string DisplayMessage
		{
			// Example: item "Apple" that is disabled gives: item'Apple' is disabled.
			get { return string.Format("item'{0}' is {1}", itemText, isEnabled? "enabled": "disabled"); }
		}
		#endregion

		#region IQuickTask Members
		public override AutomationDescriptor GetTask()
		{
            return new ComboBoxItemStateVerificationDescriptor(ControlElement, itemText, ComboBoxItemState.Enabled, isEnabled);
		}

		public override bool Initialize(Element currentElement)
		{
			Initialize(currentElement, "RadComboBoxItem");

            RadComboBoxItemHtmlControl item = currentElement.As<RadComboBoxItemHtmlControl>();
			// Only a disabled item makes Initialize return true.
			isEnabled = item.Enabled;
			itemText = item.Text;
			
			// Return false so it is not shown to the user
			return !isEnabled;
		}

		#endregion

		#region Private Members and Properties

		private string itemText;
		private bool isEnabled;

		#endregion Private Members and Properties

	}
}
