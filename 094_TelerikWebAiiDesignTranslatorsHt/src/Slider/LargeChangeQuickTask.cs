/*
 * Offers a quick task that records the slider's LargeChange when initialized and, when chosen,
 * turns it into a ChangeValuesVerificationDescriptor of type Large. Initialize must run before
 * GetTask or DisplayMessage, since both read the stored change.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Slider
{
    public class LargeChangeQuickTask : RadControlQuickTask
    {
        decimal change;

        protected override string DisplayMessage
        {
            get { return string.Format("large change is '{0}'.", change); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadSlider slider = this.ControlElement.As<RadSlider>();

            change = slider.LargeChange;

            // Only a positive change makes Initialize return true: 5 gives true, while 0 or -1
            // gives false.
            return change > 0;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new ChangeValuesVerificationDescriptor(ControlElement, SliderChangeValueType.Large, change);
        }
    }
}
