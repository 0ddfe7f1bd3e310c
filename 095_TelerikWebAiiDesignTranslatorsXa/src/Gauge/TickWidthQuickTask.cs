/*
 * Offers a quick task that reads a gauge tick's TickWidth and builds a TickDimensionsVerification
 * on that property from the value read.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Gauge
{
    public class TickWidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "tick width"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Same verification type as the tick height task; "TickWidth" selects the property.
            return new TickDimensionsVerification(ControlElement, this.Value, "TickWidth", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Throws InvalidCastException when the target is not a FrameworkElement; a successful
            // read always returns true.
            FrameworkElement ce = (FrameworkElement)currentElement;
            double val = ce.CastAs<GaugeTick>().TickWidth;
            Initialize("tick", ce, val);
            return true;
        }
    }
}
