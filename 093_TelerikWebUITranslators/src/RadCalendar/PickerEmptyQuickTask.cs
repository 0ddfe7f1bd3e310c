/*
 * Offers a quick verification that a RadPicker has no value. Initialize reads the picker's IsEmpty
 * state and returns it, so the task is offered only for empty pickers. GetTask then builds a
 * PickerEmptyVerificationDescriptor from the same element and the stored flag.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadCalendar
{
	public class PickerEmptyQuickTask : RadControlQuickTask
	{
		private bool isEmpty;

		protected override string DisplayMessage
		{
			get
			{
				return string.Format("is empty.");
			}
		}

		public override bool Initialize(Element currentElement)
		{
			// Binds ControlElement under the RadPicker control name before the next line reads it.
			base.Initialize(currentElement, "RadPicker");
			RadPickerHtmlControl pickerElement = this.ControlElement.As<RadPickerHtmlControl>();
			this.isEmpty = pickerElement.IsEmpty;
			return this.isEmpty;
		}

		public override AutomationDescriptor GetTask()
		{
			return new PickerEmptyVerificationDescriptor(this.ControlElement, this.isEmpty);
		}	
	}
}
