/*
 * Offers a quick check of a slider's selection end. Initialize takes SelectionEnd as the expected
 * value only when a selection range is enabled. GetTask wraps that value in a
 * SliderValuesVerification on "SelectionEnd" with the "selection end" description, which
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
    public class SelectionEndQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        { get { return "selection end"; } }

        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            return new SliderValuesVerification(ControlElement, Value, "SelectionEnd", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement sliderElement = (FrameworkElement)currentElement;
            IRadSlider radSliderControl = sliderElement.CastAs<IRadSlider>();

            // With the range disabled it returns false and skips base Initialize, so no value is
            // captured; SliderValueQuickTask covers that case instead.
            if (radSliderControl.IsSelectionRangeEnabled)
            {
                double selectionEnd = radSliderControl.SelectionEnd;
                base.Initialize("radslider", sliderElement, selectionEnd);

                return true;
            }
            else
                return false;
        }
        #endregion
    }
}
