/*
 * Offers a quick task that reads a gauge tick's TickHeight and builds a TickDimensionsVerification
 * on that property from the value read.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Gauge
{
    public class TickHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "tick height"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Passes "TickHeight" as the property name together with the readable text from
            // PropertyDescription.
            return new TickDimensionsVerification(ControlElement, this.Value, "TickHeight", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The cast throws InvalidCastException for a target that is not a FrameworkElement;
            // otherwise the method always returns true.
            FrameworkElement ce = (FrameworkElement)currentElement;
            double val = ce.CastAs<GaugeTick>().TickHeight;
            Initialize("tick", ce, val);
            return true;
        }
    }
}
