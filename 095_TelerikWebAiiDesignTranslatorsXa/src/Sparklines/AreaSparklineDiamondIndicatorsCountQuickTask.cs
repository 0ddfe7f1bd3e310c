/*
 * Offers a quick verification of how many diamond indicators an area sparkline holds. Initialize
 * counts DiamondIndicatorsList on the element and registers the count under the "radareasparkline"
 * key. GetTask builds the verification from ControlElement, Value and the path
 * "DiamondIndicators.Count".
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class AreaSparklineDiamondIndicatorsCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "diamond indicators count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new AreaSparklineDiamondIndicatorsCountVerification(this.ControlElement, this.Value, "DiamondIndicators.Count");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The integer count is passed on as a double, so three indicators become 3.0 and an
            // empty list gives 0.0.
            double _diamondIndicatorsCount = (double)element.CastAs<RadAreaSparkline>().DiamondIndicatorsList.Count;
            this.Initialize("radareasparkline", element, _diamondIndicatorsCount);
            return true;
        }
    }
}
