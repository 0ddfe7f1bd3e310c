/*
 * Offers a quick verification of how many indicator items an area sparkline holds. Initialize
 * counts IndicatorItemList and registers the number under the "radareasparkline" key. GetTask
 * turns ControlElement and Value into an AreaSparklineIndicatorItemsCountVerification for
 * "IndicatorItems.Count".
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class AreaSparklineIndicatorItemsCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "indicator items count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new AreaSparklineIndicatorItemsCountVerification(this.ControlElement, this.Value, "IndicatorItems.Count");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The count is converted to double: four items give 4.0 and an empty list gives 0.0.
            double _indicatorItemsCount = (double)element.CastAs<RadAreaSparkline>().IndicatorItemList.Count;
            this.Initialize("radareasparkline", element, _indicatorItemsCount);
            return true;
        }
    }
}
