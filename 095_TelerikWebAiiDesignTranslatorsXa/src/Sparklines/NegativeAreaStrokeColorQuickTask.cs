/*
 * Offers a quick verification of an area sparkline's negative area stroke color. Initialize reads
 * NegativeAreaStrokeColorValue and registers it under the "radareasparkline" key. GetTask builds a
 * NegativeAreaStrokeVerification for that property name.
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class NegativeAreaStrokeColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "negative area stroke color"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new NegativeAreaStrokeVerification(this.ControlElement, this.Value, "NegativeAreaStrokeColorValue");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // This reads the stroke property, not the fill property, even though both tasks use
            // the same control key.
            string negativeAreaStrokeColorValue = element.CastAs<RadAreaSparkline>().NegativeAreaStrokeColorValue;
            this.Initialize("radareasparkline", element, negativeAreaStrokeColorValue);
            return true;
        }
    }
}
