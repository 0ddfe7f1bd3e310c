/*
 * Offers a quick verification of how many indicator items a linear sparkline holds. Initialize
 * counts IndicatorItemList and registers it under the "radlinearsparkline" key. GetTask builds a
 * LinearSparklineIndicatorItemsCountVerification for "IndicatorItems.Count".
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class LinearSparklineIndicatorItemsCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "indicator items count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new LinearSparklineIndicatorItemsCountVerification(this.ControlElement, this.Value, "IndicatorItems.Count");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The integer count becomes a double, so five items are recorded as 5.0 and an empty
            // list as 0.0.
            double _indicatorItemsCount = (double)element.CastAs<RadLinearSparkline>().IndicatorItemList.Count;
            this.Initialize("radlinearsparkline", element, _indicatorItemsCount);
            return true;
        }
    }
}
