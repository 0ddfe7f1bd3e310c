/*
 * Offers a quick verification of how many diamond indicators a scatter sparkline holds. Initialize
 * counts DiamondIndicatorsList and registers it under the "radscattersparkline" key. GetTask
 * builds a ScatterSparklineDiamondIndicatorsCountVerification for "DiamondIndicators.Count".
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class ScatterSparklineDiamondIndicatorsCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            // The text shown here is "scatter indicators count", while the path checked is
            // DiamondIndicators.Count.
            get { return "scatter indicators count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ScatterSparklineDiamondIndicatorsCountVerification(this.ControlElement, this.Value, "DiamondIndicators.Count");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The count is converted to double, so two diamonds give 2.0.
            double _diamondIndicatorsCount = (double)element.CastAs<RadScatterSparkline>().DiamondIndicatorsList.Count;
            this.Initialize("radscattersparkline", element, _diamondIndicatorsCount);
            return true;
        }
    }
}
