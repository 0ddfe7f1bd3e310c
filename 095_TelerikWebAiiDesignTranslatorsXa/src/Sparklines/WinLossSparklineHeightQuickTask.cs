/*
 * Builds a quick task that checks a win/loss sparkline's height. Initialize reads Height from the
 * selected element and passes it, with the element and the tag "radwinlosssparkline", to the
 * inherited Initialize. GetTask wraps ControlElement and Value in a
 * WinLossSparklineDimensionsVerification keyed on "Height".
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
    public class WinLossSparklineHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "winloss sparkline height"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The width task uses the same verification type; only the "Height" key and the
            // description set the two apart.
            return new WinLossSparklineDimensionsVerification(this.ControlElement, this.Value, "Height", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement sparklineElement = (FrameworkElement)currentElement;
            // The cast back to FrameworkElement makes Height resolve to FrameworkElement's member.
            double element = ((FrameworkElement)sparklineElement.CastAs<RadWinLossSparkline>()).Height;
            this.Initialize("radwinlosssparkline", sparklineElement, element);
            return true;
        }
    }
}
