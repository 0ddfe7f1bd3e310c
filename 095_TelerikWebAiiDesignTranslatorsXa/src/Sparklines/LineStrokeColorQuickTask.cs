/*
 * Offers a quick verification of the line stroke color of a linear sparkline. Initialize reads
 * LineStrokeColorValue and registers it under the "radlinearsparkline" key. GetTask wraps
 * ControlElement and Value in a LineStrokeVerification.
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class LineStrokeColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "line stroke color"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new LineStrokeVerification(this.ControlElement, this.Value, "LineStrokeColorValue");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The color is kept as the string the control reports, not parsed into a color object.
            string lineStrokeColorValue = element.CastAs<RadLinearSparkline>().LineStrokeColorValue;
            this.Initialize("radlinearsparkline", element, lineStrokeColorValue);
            return true;
        }
    }
}
