/*
 * Offers a quick verification of how many scatter items a scatter sparkline holds. Initialize
 * counts ScatterItemList and registers it under the "radscattersparkline" key. GetTask builds a
 * ScatterItemsCountVerification for "ScatterItems.Count".
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class ScatterItemsCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "scatter items count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ScatterItemsCountVerification(this.ControlElement, this.Value, "ScatterItems.Count");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The integer count becomes a double, so six items give 6.0 and an empty list gives
            // 0.0.
            double _scatterItemsCount = (double)element.CastAs<RadScatterSparkline>().ScatterItemList.Count;
            this.Initialize("radscattersparkline", element, _scatterItemsCount);
            return true;
        }
    }
}
