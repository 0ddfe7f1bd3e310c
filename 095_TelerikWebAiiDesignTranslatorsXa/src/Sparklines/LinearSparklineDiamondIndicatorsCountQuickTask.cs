/*
 * Offers a quick verification of how many diamond indicators a linear sparkline holds. Initialize
 * counts DiamondIndicatorsList and registers it under the "radlinearsparkline" key. GetTask builds
 * a LinearSparklineDiamondIndicatorsCountVerification for "DiamondIndicators.Count".
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class LinearSparklineDiamondIndicatorsCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "diamond indicators count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new LinearSparklineDiamondIndicatorsCountVerification(this.ControlElement, this.Value, "DiamondIndicators.Count");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The count is converted to double: two diamonds give 2.0 and an empty list gives 0.0.
            double _diamondIndicatorsCount = (double)element.CastAs<RadLinearSparkline>().DiamondIndicatorsList.Count;
            this.Initialize("radlinearsparkline", element, _diamondIndicatorsCount);
            return true;
        }
    }
}
