/*
 * Offers a quick verification of an area sparkline's axis stroke color. Initialize reads
 * AxisStrokeColorValue from the selected element and registers it under the "radareasparkline"
 * key. GetTask wraps ControlElement and Value in an AreaSparklineAxisStrokeVerification for the
 * same property name.
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class AreaSparklineAxisStrokeColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "axis stroke color"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new AreaSparklineAxisStrokeVerification(this.ControlElement, this.Value, "AxisStrokeColorValue");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The direct cast throws InvalidCastException when the target is not a
            // FrameworkElement; otherwise the method returns true in every case.
            FrameworkElement element = (FrameworkElement)currentElement;
            string axisStrokeColorValue = element.CastAs<RadAreaSparkline>().AxisStrokeColorValue;
            this.Initialize("radareasparkline", element, axisStrokeColorValue);
            return true;
        }
    }
}
