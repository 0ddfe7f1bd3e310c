/*
 * Offers a quick orientation check on a slider. Initialize reads the slider's current Orientation
 * as the expected value, and GetTask turns that value into a SliderOrientationVerification on the
 * "Orientation" property, the one name that verification answers.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Slider
{
    public class OrientationQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        { get { return "orientation"; } }

        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            return new SliderOrientationVerification(ControlElement, Value, "Orientation");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // The cast throws if the element is not a FrameworkElement; unlike the selection quick
            // tasks, this one returns true without any condition.
            FrameworkElement sliderElement = (FrameworkElement)currentElement;
            Orientation elementOrientation = sliderElement.CastAs<IRadSlider>().Orientation;

            base.Initialize("radslider", sliderElement, elementOrientation);

            return true;
        }

        #endregion
    }     
}
