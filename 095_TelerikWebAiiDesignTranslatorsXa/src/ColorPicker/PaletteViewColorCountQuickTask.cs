/*
 * Quick task that records a check on how many color items a RadColorPaletteView holds. Initialize
 * reads the current count from the chosen element and stores it as the expected value. GetTask
 * then wraps that stored value in an integer property verification, so Initialize has to run
 * first.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;

namespace Telerik.WebAii.Design.Translators.Xaml.ColorPicker
{
	public class PaletteViewColorCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "color count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The property path is the same one Initialize reads, so the recorded expected value
            // and the later checked value come from the same member. With 40 items, the step
            // expects 40.
            return new ColorPaletteViewIntegerPropertyVerification(ControlElement, Value, "ItemElements.Count",
                PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // A direct cast: an element that is not a FrameworkElement throws. Any element that
            // passes the cast returns true.
            FrameworkElement uiElement = (FrameworkElement)currentElement;
            int value = uiElement.CastAs<IRadColorPaletteView>().ItemElements.Count;

            Initialize("radcolorpaletteview", uiElement, value);
            return true;
        }
    }
}
