/*
 * Offers a quick task that reads a gauge radial bar's SelectedRadialBarColorValue string and
 * builds a RadialBarColorVerification expecting that color value.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Gauge
{
    public class RadialBarColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "radial bar color"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Unlike the dimension tasks, this constructor takes no description argument, only the
            // element, the expected value and the property name.
            return new RadialBarColorVerification(ControlElement, this.Value, "SelectedRadialBarColorValue");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The captured value is a string, not a double; a target that is not a
            // FrameworkElement makes the cast throw.
            FrameworkElement ce = (FrameworkElement)currentElement;
            string val = ce.CastAs<GaugeRadialBar>().SelectedRadialBarColorValue;
            Initialize("radialbar", ce, val);
            return true;
        }
    }
}
