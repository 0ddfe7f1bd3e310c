/*
 * Offers a quick verification of a scatter sparkline's axis stroke color. Initialize reads
 * AxisStrokeColorValue and registers it under the "radscattersparkline" key. GetTask builds a
 * ScatterSparklineAxisStrokeVerification using the same property name.
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class ScatterSparklineAxisStrokeColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "axis stroke color"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ScatterSparklineAxisStrokeVerification(this.ControlElement, this.Value, "AxisStrokeColorValue");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // A target that is not a FrameworkElement makes the preceding cast throw; the method
            // returns true whenever it completes.
            string axisStrokeColorValue = element.CastAs<RadScatterSparkline>().AxisStrokeColorValue;
            this.Initialize("radscattersparkline", element, axisStrokeColorValue);
            return true;
        }
    }
}
