/*
 * Offers a quick task that reads a gauge tick's SelectedTickColorValue string and builds a
 * TickColorVerification expecting that color.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Gauge
{
    public class TickColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "tick color"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // No description argument is passed; the verification gets only the element, the value
            // and the property name.
            return new TickColorVerification(ControlElement, this.Value, "SelectedTickColorValue");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Throws InvalidCastException unless the target is a FrameworkElement; the color is
            // captured as a string.
            FrameworkElement ce = (FrameworkElement)currentElement;
            string val = ce.CastAs<GaugeTick>().SelectedTickColorValue;
            Initialize("tick", ce, val);
            return true;
        }
    }
}
