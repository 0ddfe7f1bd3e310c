/*
 * Offers a quick verification of a scatter item's color. Initialize reads the color string from a
 * RadSparklineIndicatorItem and registers it under the "scatteritem" key. GetTask builds a
 * ScatterItemColorVerification.
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class ScatterItemColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "scatter item color"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The path is SparklineIndicatorItemColorValue, as in the indicator item color task,
            // although Initialize reads SparklineIndicatorColorValue.
            return new ScatterItemColorVerification(this.ControlElement, this.Value, "SparklineIndicatorItemColorValue");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            string sparklineIndicatorItemColorValue = element.CastAs<RadSparklineIndicatorItem>().SparklineIndicatorColorValue;
            this.Initialize("scatteritem", element, sparklineIndicatorItemColorValue);
            return true;
        }
    }
}
