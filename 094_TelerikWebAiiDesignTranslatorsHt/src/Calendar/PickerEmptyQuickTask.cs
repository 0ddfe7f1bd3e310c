/*
 * Offers a quick "picker is empty" verification for a RadPicker. Initialize stores IsEmpty, and
 * GetTask passes that stored flag to a PickerEmptyVerificationDescriptor.
 */
using System.Windows.Forms;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Properties;



namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    public class PickerEmptyQuickTask:RadControlIsOrIsNotQuickTask
    {
        private bool isEmpty;

        protected override string DisplayMessage
        {
            // The message is the same whether or not the picker is empty.
            get { return string.Format("is empty."); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // Passes "RadPicker" to the base initialization, unlike the calendar tasks, which call
            // it without a name.
            base.Initialize(currentElement, "RadPicker");
            RadPicker picker = ControlElement.As<RadPicker>();
            this.isEmpty = picker.IsEmpty;
            // Returns the emptiness itself, so a picker that holds a value yields false.
            return isEmpty;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new PickerEmptyVerificationDescriptor(ControlElement, isEmpty);
        }
    }
}
