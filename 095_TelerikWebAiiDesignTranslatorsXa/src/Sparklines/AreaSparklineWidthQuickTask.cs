/*
 * Offers a quick verification of an area sparkline's Width. Initialize reads Width as a double and
 * registers it under the "radareasparkline" key. GetTask builds an
 * AreaSparklineDimensionsVerification for "Width".
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class AreaSparklineWidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "area sparkline width"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // PropertyDescription is passed as the last argument, so editing that text changes
            // what the dimensions verification receives.
            return new AreaSparklineDimensionsVerification(this.ControlElement, this.Value, "Width", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            double _width = element.CastAs<RadAreaSparkline>().Width;
            this.Initialize("radareasparkline", element, _width);
            return true;
        }
    }
}
