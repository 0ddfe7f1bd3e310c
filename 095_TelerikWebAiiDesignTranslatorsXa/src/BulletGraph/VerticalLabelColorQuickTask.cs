/*
 * Builds a label color check for a vertical label tick. Initialize reads the LabelColorValue
 * string through CastAs and passes it with the tag name verticallabeltick to the base Initialize.
 * GetTask wraps ControlElement and Value in a VerticalLabelColorVerification.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common;

    public class VerticalLabelColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "vertical label color"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The property name given here is the same one that Initialize reads below.
            return new VerticalLabelColorVerification(ControlElement, Value,"LabelColorValue");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            string value = element.CastAs<Telerik.WebAii.Controls.Xaml.VerticalLabelTick>().LabelColorValue;
            this.Initialize("verticallabeltick", element, value);

            return true;
        }
    }
}
