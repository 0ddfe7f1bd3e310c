/*
 * Quick task that records a check on a RadColorPaletteView's Orientation. Initialize captures the
 * current Orientation enum value as the expected value. GetTask builds an orientation verification
 * from it, so Initialize must run first.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;

namespace Telerik.WebAii.Design.Translators.Xaml.ColorPicker
{
	public class PaletteViewOrientationQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "orientation"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // This verification takes no description argument, unlike the other palette quick
            // tasks. "Orientation" matches the member read in Initialize.
            return new ColorPaletteViewOrientationPropertyVerification(ControlElement, Value, "Orientation");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // A direct cast that throws for a non-FrameworkElement. Any element that passes
            // returns true.
            FrameworkElement uiElement = (FrameworkElement)currentElement;
            Orientation value = uiElement.CastAs<IRadColorPaletteView>().Orientation;

            Initialize("radcolorpaletteview", uiElement, value);
            return true;
        }
    }
}
