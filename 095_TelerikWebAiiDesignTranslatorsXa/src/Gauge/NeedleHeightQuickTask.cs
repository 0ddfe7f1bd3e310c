/*
 * Offers a quick task that captures a gauge needle's current NeedleHeight and, when chosen, builds
 * a NeedleDimensionsVerification comparing that property against the captured value.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Gauge
{
    public class NeedleHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "needle height"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Passes "NeedleHeight" as the property name, with the readable text from
            // PropertyDescription.
            return new NeedleDimensionsVerification(ControlElement, this.Value, "NeedleHeight", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The explicit cast throws InvalidCastException if the target is not a
            // FrameworkElement; otherwise the method always reports success.
            FrameworkElement ce = (FrameworkElement)currentElement;
            double val = ce.CastAs<GaugeNeedle>().NeedleHeight;
            Initialize("needle", ce, val);
            return true;
        }
    }
}
