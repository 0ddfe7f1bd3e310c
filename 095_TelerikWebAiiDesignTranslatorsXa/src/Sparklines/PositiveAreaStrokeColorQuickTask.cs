/*
 * Offers a quick verification of an area sparkline's positive area stroke color. Initialize reads
 * PositiveAreaStrokeColorValue and registers it under the "radareasparkline" key. GetTask builds a
 * PositiveAreaStrokeVerification for that property name.
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class PositiveAreaStrokeColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "positive area stroke color"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new PositiveAreaStrokeVerification(this.ControlElement, this.Value, "PositiveAreaStrokeColorValue");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // This reads the stroke property, not the fill property, though both positive tasks
            // use the same control key.
            string positiveAreaStrokeColorValue = element.CastAs<RadAreaSparkline>().PositiveAreaStrokeColorValue;
            this.Initialize("radareasparkline", element, positiveAreaStrokeColorValue);
            return true;
        }
    }
}
