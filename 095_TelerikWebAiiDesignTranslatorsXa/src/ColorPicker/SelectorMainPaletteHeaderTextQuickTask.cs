/*
 * Quick task that records a check on the header text above a RadColorSelector's main palette.
 * Initialize captures MainPaletteHeaderText, and GetTask wraps that stored string in a string
 * verification, so Initialize must run first.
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
	public class SelectorMainPaletteHeaderTextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "main palette header text"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The property name matches the member Initialize reads. A header showing "Theme
            // Colors" at recording time is expected to show the same text when the step runs.
            return new ColorSelectorStringPropertyVerification(ControlElement, Value, "MainPaletteHeaderText",
                PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // A direct cast that throws for a non-FrameworkElement. Every element that passes
            // returns true.
            FrameworkElement uiElement = (FrameworkElement)currentElement;
            string value = uiElement.CastAs<IRadColorSelector>().MainPaletteHeaderText;

            Initialize("radcolorselector", uiElement, value);
            return true;
        }
    }
}
