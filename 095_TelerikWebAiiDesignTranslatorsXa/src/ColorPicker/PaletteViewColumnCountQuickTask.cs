/*
 * Quick task that records a check on the number of columns of a RadColorPaletteView. Initialize
 * captures the current ColumnCount as the expected value. GetTask then builds an integer
 * verification from it, so the two calls must happen in that order.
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
	public class PaletteViewColumnCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "column count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "ColumnCount" names the same IRadColorPaletteView member that Initialize reads, so a
            // palette laid out in 10 columns records an expected value of 10.
            return new ColorPaletteViewIntegerPropertyVerification(ControlElement, Value, "ColumnCount",
                PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // A direct cast that throws for a non-FrameworkElement. Every element that gets past
            // it returns true.
            FrameworkElement uiElement = (FrameworkElement)currentElement;
            int value = uiElement.CastAs<IRadColorPaletteView>().ColumnCount;

            Initialize("radcolorpaletteview", uiElement, value);
            return true;
        }
    }
}
