/*
 * Builds a quick check of a RadRating's selected value. Initialize takes a snapshot of the live
 * SelectedValue as a decimal. DisplayMessage shows it, and GetTask passes the same value to a new
 * SelectedValueVerificationDescriptor as the expected value.
 */
namespace Telerik.WebAii.Design.Translators.Html.Rating
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    public class SelectedValueQuickTask : RadControlQuickTask
    {
        private decimal selectedValue;

        protected override string DisplayMessage
        {
            get { return string.Format("RadRating value is '{0}'.", this.selectedValue); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadRating rating = ControlElement.As<RadRating>();
            // string.Format uses the current culture, so a value of 2.5 may display as '2.5' or
            // '2,5'.
            this.selectedValue = rating.SelectedValue;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new SelectedValueVerificationDescriptor(this.ControlElement, this.selectedValue);
        }
    }
}
