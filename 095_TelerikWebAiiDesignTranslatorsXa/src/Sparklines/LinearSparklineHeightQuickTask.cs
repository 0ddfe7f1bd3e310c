/*
 * Offers a quick verification of a linear sparkline's Height. Initialize reads Height and
 * registers it under the "radlinearsparkline" key. GetTask builds a
 * LinearSparklineDimensionsVerification for "Height" with the description text.
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class LinearSparklineHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "linear sparkline height"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new LinearSparklineDimensionsVerification(this.ControlElement, this.Value, "Height", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // Height is read through FrameworkElement after the cast, so a sparkline 30 high
            // yields 30.0.
            double _height = ((FrameworkElement)element.CastAs<RadLinearSparkline>()).Height;
            this.Initialize("radlinearsparkline", element, _height);
            return true;
        }
    }
}
