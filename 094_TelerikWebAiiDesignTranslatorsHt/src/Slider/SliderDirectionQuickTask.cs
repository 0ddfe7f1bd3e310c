/*
 * Offers a quick task that reads whether the slider's direction is reversed and builds a
 * SliderDirectionVerificationDescriptor expecting that direction. Initialize converts the slider's
 * flag into the enum and stores it, and GetTask and DisplayMessage later read that stored value.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Slider
{
    public class SliderDirectionQuickTask : RadControlQuickTask
    {
        SliderDirection direction;

        protected override string DisplayMessage
        {
            get { return string.Format("direction is '{0}'.", direction); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            // The slider exposes a boolean, and the descriptor expects the enum: true becomes
            // Reversed and false becomes Standard.
            this.direction = this.ControlElement.As<RadSlider>().IsDirectionReversed ? SliderDirection.Reversed : SliderDirection.Standard;
            return true;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new SliderDirectionVerificationDescriptor(ControlElement, direction);
        }
    }
}
