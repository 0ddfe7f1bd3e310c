/*
 * Builds a tick color check for a vertical label tick. Initialize reads the TickColorValue string
 * and passes it with the tag name verticallabeltick to the base Initialize. GetTask wraps
 * ControlElement and Value in a VerticalTickColorVerification that names TickColorValue.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common;

    public class VerticalTickColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "vertical tick color"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new VerticalTickColorVerification(ControlElement, Value,"TickColorValue");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The element type and tag are the same as in the label color task, but here the
            // tick's color is read instead of the label's.
            string value = element.CastAs<Telerik.WebAii.Controls.Xaml.VerticalLabelTick>().TickColorValue;
            this.Initialize("verticallabeltick", element, value);

            return true;
        }
    }
}
