/*
 * Offers a quick check of a slider's single value. Initialize takes Value as the expected value
 * only when no selection range is enabled. GetTask wraps that value in a SliderValuesVerification
 * on "Value" with the "value" description.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Slider
{
    public class SliderValueQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        { get { return "value"; } }

        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            return new SliderValuesVerification(ControlElement, Value, "Value", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement sliderElement = (FrameworkElement)currentElement;
            IRadSlider radSliderControl =  sliderElement.CastAs<IRadSlider>();

            // The inverse of the selection start and end quick tasks: with a range enabled it
            // returns false and skips base Initialize, so for a given flag value only one of the
            // two groups initializes.
            if (!radSliderControl.IsSelectionRangeEnabled)
            {
                double sliderValue = radSliderControl.Value;
                base.Initialize("radslider", sliderElement, sliderValue);

                return true;
            }
            else
                return false;
        }
        #endregion
    }   
}
