/*
 * Offers a quick task that reads a gauge state indicator's StateWidth and builds a
 * StateIndicatorDimensionsVerification on that property from the value read.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Gauge
{
    public class StateIndicatorWidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "state indicator width"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Same verification type as the height task; "StateWidth" selects the width property
            // instead.
            return new StateIndicatorDimensionsVerification(ControlElement, this.Value, "StateWidth", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A target that is not a FrameworkElement makes the cast throw InvalidCastException;
            // otherwise the result is always true.
            FrameworkElement ce = (FrameworkElement)currentElement;
            double val = ce.CastAs<GaugeStateIndicator>().StateWidth;
            Initialize("stateindicator", ce, val);
            return true;
        }
    }
}
