/*
 * Offers a quick verification of a sparkline diamond indicator's Width. Initialize reads Width
 * from a RadSparklineDiamond and registers it under the "diamond" key. GetTask builds a
 * DiamondIndicatorDimensionsVerification for "Width".
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class DiamondIndicatorWidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "diamond indicator width"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The same verification class serves the height task; only "Width" and the description
            // text differ.
            return new DiamondIndicatorDimensionsVerification(this.ControlElement, this.Value, "Width", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            double _width = element.CastAs<RadSparklineDiamond>().Width;
            this.Initialize("diamond", element, _width);
            return true;
        }
    }
}
