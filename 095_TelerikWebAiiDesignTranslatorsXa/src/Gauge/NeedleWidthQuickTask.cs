/*
 * Offers a quick task that records a gauge needle's current NeedleWidth and turns it into a
 * NeedleDimensionsVerification on that property.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Gauge
{
    public class NeedleWidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "needle width"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Uses the same verification type as the height task; only the property name
            // "NeedleWidth" and the description differ.
            return new NeedleDimensionsVerification(ControlElement, this.Value, "NeedleWidth", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Throws InvalidCastException for a target that is not a FrameworkElement; otherwise
            // it always returns true.
            FrameworkElement ce = (FrameworkElement)currentElement;
            double val = ce.CastAs<GaugeNeedle>().NeedleWidth;
            Initialize("needle", ce, val);
            return true;
        }
    }
}
