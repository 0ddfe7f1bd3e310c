/*
 * Builds a quick task that checks the axis stroke color of a win/loss sparkline. Initialize reads
 * AxisStrokeColorValue as a string and passes it, with the element and the tag
 * "radwinlosssparkline", to the inherited Initialize. GetTask wraps ControlElement and Value in a
 * WinLossSparklineAxisStrokeVerification.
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
    public class WinLossSparklineAxisStrokeColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "axis stroke color"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "AxisStrokeColorValue" is the key the verification reads, and it matches the member
            // read in Initialize.
            return new WinLossSparklineAxisStrokeVerification(this.ControlElement, this.Value, "AxisStrokeColorValue");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement sparklineElement = (FrameworkElement)currentElement;
            string element = sparklineElement.CastAs<RadWinLossSparkline>().AxisStrokeColorValue;
            this.Initialize("radwinlosssparkline", sparklineElement, element);
            // Returns true for every element; casting failures surface as exceptions.
            return true;
        }
    }
}
