/*
 * Offers a quick verification of an area sparkline's negative area fill color. Initialize reads
 * NegativeAreaFillColorValue and registers it under the "radareasparkline" key. GetTask builds a
 * NegativeAreaFillVerification for the same property name.
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class NegativeAreaFillColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "negative area fill color"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new NegativeAreaFillVerification(this.ControlElement, this.Value, "NegativeAreaFillColorValue");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The fill color is kept as the string the control reports; the negative stroke task
            // reads its own property.
            string negativeAreaFillColorValue = element.CastAs<RadAreaSparkline>().NegativeAreaFillColorValue;
            this.Initialize("radareasparkline", element, negativeAreaFillColorValue);
            return true;
        }
    }
}
