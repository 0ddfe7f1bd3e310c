/*
 * Builds a quick task that checks a win/loss sparkline's width. Initialize reads Width from the
 * selected element and passes it, with the element and the tag "radwinlosssparkline", to the
 * inherited Initialize. GetTask wraps ControlElement and Value in a
 * WinLossSparklineDimensionsVerification keyed on "Width".
 */
using Telerik.WebAii.Design.Translators.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class WinLossSparklineWidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "winloss sparkline width"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Pairs with the height task: the verification type is the same, and the "Width" key
            // selects the dimension.
            return new WinLossSparklineDimensionsVerification(this.ControlElement, this.Value, "Width", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement sparklineElement = (FrameworkElement)currentElement;
            // Width is read through FrameworkElement because of the cast.
            double element = ((FrameworkElement)sparklineElement.CastAs<RadWinLossSparkline>()).Width;
            this.Initialize("radwinlosssparkline", sparklineElement, element);
            return true;
        }
    }
}
