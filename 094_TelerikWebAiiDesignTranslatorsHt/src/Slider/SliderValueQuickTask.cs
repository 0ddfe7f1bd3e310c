/*
 * Offers a quick task that captures the slider's CurrentValue and builds a
 * SliderValueVerificationDescriptor expecting it. Initialize stores the value before GetTask or
 * DisplayMessage reads it.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Slider
{
    public class SliderValueQuickTask : RadControlQuickTask
    {
        decimal selectedValue;

        protected override string DisplayMessage
        {
            get { return string.Format("current value is '{0}'.", selectedValue); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadSlider slider = this.ControlElement.As<RadSlider>();

            this.selectedValue = slider.CurrentValue;

            // Offered only when no selection range is enabled. This is the exact opposite of the
            // Start and End tasks, so a given slider gets either this task or those two.
            return !slider.IsSelectionRangeEnabled;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new SliderValueVerificationDescriptor(
                ControlElement,
                selectedValue);
        }
    }
}
