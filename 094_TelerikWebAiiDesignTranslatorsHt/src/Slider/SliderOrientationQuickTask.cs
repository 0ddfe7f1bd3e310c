/*
 * Offers a quick task that captures the slider's current Orientation on Initialize and builds a
 * SliderOrientationVerificationDescriptor expecting it. Initialize stores the value and always
 * returns true, and GetTask and DisplayMessage both depend on that stored value.
 */
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.Slider
{
    public class SliderOrientationQuickTask : RadControlQuickTask
    {
        SliderOrientation orientation;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("orientation is '{0}'.", orientation);
            }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            // Unlike the direction task, the slider already returns the enum type, so no
            // conversion is needed.
            this.orientation = this.ControlElement.As<RadSlider>().Orientation;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new SliderOrientationVerificationDescriptor(
                ControlElement,
                orientation);
        }
    }
}
