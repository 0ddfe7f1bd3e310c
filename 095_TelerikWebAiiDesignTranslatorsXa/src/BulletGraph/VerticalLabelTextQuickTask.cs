/*
 * Builds a label text check for a vertical label tick. Initialize reads LabelText and passes it
 * with the tag name verticallabeltick to the base Initialize. GetTask wraps ControlElement and
 * Value in a VerticalLabelTextVerification that names LabelText.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common;

    public class VerticalLabelTextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "vertical label text"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new VerticalLabelTextVerification(ControlElement, Value,"LabelText");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The color and size tasks for this tag read through CastAs, but the text is read here
            // through As.
            string value = element.As<Telerik.WebAii.Controls.Xaml.VerticalLabelTick>().LabelText;
            this.Initialize("verticallabeltick", element, value);

            return true;
        }
    }
}
