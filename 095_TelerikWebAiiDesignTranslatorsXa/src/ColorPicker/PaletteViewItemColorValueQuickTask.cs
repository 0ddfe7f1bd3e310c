/*
 * Quick task that records a check on the RGB value of a single palette item. Initialize reads the
 * item's ColorValue string and stores it as the expected value under the palette item tag. GetTask
 * turns that value into a string verification on the item, so Initialize must come first.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.ColorPicker
{
	public class PaletteViewItemColorValueQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "color RGB value"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The target is the palette item, not the palette view. "ColorValue" matches the
            // member read in Initialize, so the expected string is the exact text captured at
            // recording.
            return new ColorPaletteViewItemStringPropertyVerification(ControlElement, Value, "ColorValue",
                PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // A direct cast that throws for a non-FrameworkElement. The method returns true for
            // every element that passes it.
            FrameworkElement uiElement = (FrameworkElement)currentElement;
            string value = uiElement.CastAs<IRadColorPaletteViewItem>().ColorValue;

            Initialize("radcolorpaletteviewitem", uiElement, value);
            return true;

        }
    }
}
