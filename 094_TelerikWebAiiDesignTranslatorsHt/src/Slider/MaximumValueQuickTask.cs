/*
 * Offers a quick task that records the slider's MaximumValue on Initialize and, through GetTask,
 * builds a BoundaryValuesVerificationDescriptor of type Maximum from it. Initialize has to run
 * first, because both the display message and the descriptor use the stored value.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Slider
{
    public class MaximumValueQuickTask : RadControlQuickTask
    {
        decimal value;

        protected override string DisplayMessage
        {
            get { return string.Format("maximum value is '{0}'.", value); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadSlider slider = this.ControlElement.As<RadSlider>();

            value = slider.MaximumValue;

            // Returns true whatever the maximum is, zero or negative included, unlike the
            // large-change task.
            return true;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new BoundaryValuesVerificationDescriptor(ControlElement, SliderBoundaryValueType.Maximum, value);
        }
    }
}
