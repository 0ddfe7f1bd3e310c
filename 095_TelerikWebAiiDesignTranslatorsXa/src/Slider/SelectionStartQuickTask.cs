/*
 * Offers a quick check of a slider's selection start. Initialize takes SelectionStart as the
 * expected value only when a selection range is enabled. GetTask wraps that value in a
 * SliderValuesVerification on "SelectionStart" with the "selection start" description, which
 * SliderValuesVerification maps back to the same property.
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
    public class SelectionStartQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        { get { return "selection start"; } }
        
        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            return new SliderValuesVerification(ControlElement, Value, "SelectionStart", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement sliderElement = (FrameworkElement)currentElement;
            IRadSlider radSliderControl =  sliderElement.CastAs<IRadSlider>();

            // With the range disabled it returns false and skips base Initialize;
            // SliderValueQuickTask handles single-value sliders instead.
            if (radSliderControl.IsSelectionRangeEnabled)
            {
                double selectionStart = radSliderControl.SelectionStart;
                base.Initialize("radslider", sliderElement, selectionStart);

                return true;
            }
            else
                return false;
        }

        #endregion
    }
}
