/*
 * Offers a quick verification of a sparkline indicator item's color. Initialize reads the color
 * string from a RadSparklineIndicatorItem and registers it under the "indicatoritem" key. GetTask
 * builds an IndicatorItemColorVerification.
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class IndicatorItemColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "indicator item color"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The path given here is SparklineIndicatorItemColorValue, while Initialize reads
            // SparklineIndicatorColorValue; the scatter item color task does the same.
            return new IndicatorItemColorVerification(this.ControlElement, this.Value, "SparklineIndicatorItemColorValue");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            string sparklineIndicatorItemColorValue = element.CastAs<RadSparklineIndicatorItem>().SparklineIndicatorColorValue;
            this.Initialize("indicatoritem", element, sparklineIndicatorItemColorValue);
            return true;
        }
    }
}
