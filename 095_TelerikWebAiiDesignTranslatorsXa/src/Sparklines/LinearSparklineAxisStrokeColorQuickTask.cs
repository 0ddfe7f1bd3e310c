/*
 * Offers a quick verification of a linear sparkline's axis stroke color. Initialize reads
 * AxisStrokeColorValue and registers it under the "radlinearsparkline" key. GetTask builds a
 * LinearSparklineAxisStrokeVerification using that same property name.
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class LinearSparklineAxisStrokeColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "axis stroke color"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new LinearSparklineAxisStrokeVerification(this.ControlElement, this.Value, "AxisStrokeColorValue");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A target that is not a FrameworkElement makes this cast throw; the method returns
            // true whenever it completes.
            FrameworkElement element = (FrameworkElement)currentElement;
            string axisStrokeColorValue = element.CastAs<RadLinearSparkline>().AxisStrokeColorValue;
            this.Initialize("radlinearsparkline", element, axisStrokeColorValue);
            return true;
        }
    }
}
