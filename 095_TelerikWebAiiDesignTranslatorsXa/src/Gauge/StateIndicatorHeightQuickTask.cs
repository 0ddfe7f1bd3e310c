/*
 * Offers a quick task that reads a gauge state indicator's StateHeight and builds a
 * StateIndicatorDimensionsVerification on that property, seeded with the height read.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Gauge
{
    public class StateIndicatorHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "state indicator height"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "StateHeight" is the property name the verification receives, alongside the readable
            // text from PropertyDescription.
            return new StateIndicatorDimensionsVerification(ControlElement, this.Value, "StateHeight", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The cast throws InvalidCastException for a target that is not a FrameworkElement;
            // otherwise the method always returns true.
            FrameworkElement ce = (FrameworkElement)currentElement;
            double val = ce.CastAs<GaugeStateIndicator>().StateHeight;
            Initialize("stateindicator", ce, val);
            return true;
        }
    }
}
