/*
 * Offers a quick verification of a sparkline indicator item's Height. Initialize reads Height from
 * a RadSparklineIndicatorItem and registers it under the "indicatoritem" key. GetTask builds an
 * IndicatorItemDimensionsVerification for "Height".
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class IndicatorItemHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "indicator item height"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new IndicatorItemDimensionsVerification(this.ControlElement, this.Value, "Height", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The scatter item height task reads this same property but registers it under
            // "scatteritem" instead.
            double _height = element.CastAs<RadSparklineIndicatorItem>().Height;
            this.Initialize("indicatoritem", element, _height);
            return true;
        }
    }
}
