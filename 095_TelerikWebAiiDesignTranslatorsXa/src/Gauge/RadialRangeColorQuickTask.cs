/*
 * Offers a quick task that reads a gauge radial range's SelectedColorValue string and builds a
 * RadialRangeColorVerification expecting that color.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Gauge
{
    public class RadialRangeColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "radial range color"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Only the element, the captured value and the property name "SelectedColorValue" are
            // passed; no description string is given.
            return new RadialRangeColorVerification(ControlElement, this.Value, "SelectedColorValue");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Throws InvalidCastException when the target is not a FrameworkElement; the captured
            // value is kept as a string.
            FrameworkElement ce = (FrameworkElement)currentElement;
            string val = ce.CastAs<GaugeRadialRange>().SelectedColorValue;
            Initialize("radialrange", ce, val);
            return true;
        }
    }
}
