/*
 * Quick task that records a check on the visibility of a RadColorSelector's standard palette.
 * Initialize captures StandardPaletteVisibility as the expected Visibility, and GetTask builds a
 * visibility verification for the same property, so the two run in that order.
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
	public class SelectorStandardPaletteVisibilityQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "standard palette visibility"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "StandardPaletteVisibility" matches the member read in Initialize. A palette that is
            // Collapsed when recorded is expected to be Collapsed at playback.
            return new ColorSelectorVisibilityPropertyVerification(ControlElement, Value, "StandardPaletteVisibility",
                PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // A direct cast that throws for a non-FrameworkElement. Every element that passes
            // returns true.
            FrameworkElement uiElement = (FrameworkElement)currentElement;
            Visibility value = uiElement.CastAs<IRadColorSelector>().StandardPaletteVisibility;

            Initialize("radcolorselector", uiElement, value);
            return true;
        }
    }
}
