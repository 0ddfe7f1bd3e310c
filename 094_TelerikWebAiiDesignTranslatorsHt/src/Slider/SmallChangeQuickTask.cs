/*
 * Offers a quick task that records the slider's SmallChange and builds a
 * ChangeValuesVerificationDescriptor of type Small with it. Initialize stores the value before
 * GetTask or DisplayMessage uses it.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Slider
{
    public class SmallChangeQuickTask : RadControlQuickTask
    {
        decimal change;

        protected override string DisplayMessage
        {
            get { return string.Format("small change is '{0}'.", change); }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadSlider slider = this.ControlElement.As<RadSlider>();

            change = slider.SmallChange;

            // Returns true for any SmallChange, including zero. The large-change task, by
            // contrast, requires a positive value.
            return true;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new ChangeValuesVerificationDescriptor(ControlElement, SliderChangeValueType.Small, change);
        }
    }
}
