/*
 * Offers a quick verification of an area sparkline's positive area fill color. Initialize reads
 * PositiveAreaFillColorValue and registers it under the "radareasparkline" key. GetTask builds a
 * PositiveAreaFillVerification for the same property name.
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class PositiveAreaFillColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "positive area fill color"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new PositiveAreaFillVerification(this.ControlElement, this.Value, "PositiveAreaFillColorValue");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The color is passed on as the string the control reports, matching the negative fill
            // task's handling.
            string positiveAreaFillColorValue = element.CastAs<RadAreaSparkline>().PositiveAreaFillColorValue;
            this.Initialize("radareasparkline", element, positiveAreaFillColorValue);
            return true;
        }
    }
}
