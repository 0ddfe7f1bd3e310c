/*
 * Offers a quick verification of a sparkline indicator item's Width. Initialize reads Width from a
 * RadSparklineIndicatorItem and registers it under the "indicatoritem" key. GetTask builds an
 * IndicatorItemDimensionsVerification for "Width".
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class IndicatorItemWidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "indicator item width"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new IndicatorItemDimensionsVerification(this.ControlElement, this.Value, "Width", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The scatter item width task reads the same Width but registers it under the
            // "scatteritem" key.
            double _width = element.CastAs<RadSparklineIndicatorItem>().Width;
            this.Initialize("indicatoritem", element, _width);
            return true;
        }
    }
}
