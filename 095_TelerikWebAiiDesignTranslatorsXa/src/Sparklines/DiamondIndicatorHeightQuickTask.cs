/*
 * Offers a quick verification of a sparkline diamond indicator's Height. Initialize treats the
 * element as a RadSparklineDiamond and registers its Height under the "diamond" key. GetTask
 * builds a DiamondIndicatorDimensionsVerification for "Height".
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class DiamondIndicatorHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "diamond indicator height"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The description is passed along as well, so the text "diamond indicator height"
            // reaches the verification.
            return new DiamondIndicatorDimensionsVerification(this.ControlElement, this.Value, "Height", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            double _height = element.CastAs<RadSparklineDiamond>().Height;
            this.Initialize("diamond", element, _height);
            return true;
        }
    }
}
