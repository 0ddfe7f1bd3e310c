/*
 * Offers a quick verification of a column sparkline's axis stroke color. Initialize reads
 * AxisStrokeColorValue and registers it under the "radcolumnsparkline" key. GetTask wraps
 * ControlElement and Value in a ColumnSparklineAxisStrokeVerification.
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class ColumnSparklineAxisStrokeColorQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// The same "axis stroke color" text is used by the area, linear and scatter axis stroke
        /// tasks.
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "axis stroke color"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColumnSparklineAxisStrokeVerification(this.ControlElement, this.Value, "AxisStrokeColorValue");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A target that is not a FrameworkElement makes this cast throw; otherwise the method
            // returns true.
            FrameworkElement element = (FrameworkElement)currentElement;
            string axisStrokeColorValue = element.CastAs<RadColumnSparkline>().AxisStrokeColorValue;
            this.Initialize("radcolumnsparkline", element, axisStrokeColorValue);
            return true;
        }
    }
}
