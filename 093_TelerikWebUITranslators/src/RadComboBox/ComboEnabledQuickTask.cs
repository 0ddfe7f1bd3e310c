/*
 * Offers a quick verification of a RadComboBox's enabled state. Initialize reads Enabled from the
 * element, DisplayMessage shows it as enabled or disabled, and GetTask turns the stored flag into
 * a ComboBoxEnabledVerificationDescriptor for the same control.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadComboBox
{
	public class ComboEnabledQuickTask : RadControlQuickTask
	{
		private bool isEnabled;

		protected override string DisplayMessage
		{
			get
			{
				return string.Format("control is {0}", isEnabled ? "enabled" : "disabled");
			}
		}

		public override AutomationDescriptor GetTask()
		{
			return new ComboBoxEnabledVerificationDescriptor(ControlElement, isEnabled);
		}

		public override bool Initialize(Element currentElement)
		{
            base.Initialize(currentElement);
			// Reads from currentElement directly, not from the ControlElement that the base call
			// sets.
			RadComboBoxHtmlControl combo = currentElement.As<RadComboBoxHtmlControl>();
			this.isEnabled = combo.Enabled;
			// The task is offered for both enabled and disabled combos and records the
			// current state.
			return true;
		}
	}
}
