/*
 * Builds a tick height check for a vertical label tick. Initialize reads TickHeight as a double
 * and passes it with the tag name verticallabeltick to the base Initialize. GetTask wraps
 * ControlElement and Value in a VerticalLabelTickDimensionsVerification.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common;

    public class VerticalLabelTickHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "vertical label tick height"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The captured value comes from TickHeight, while the verification is given the
            // dimension name Height together with this task's PropertyDescription.
            return new VerticalLabelTickDimensionsVerification(ControlElement, Value, "Height", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            double height = element.CastAs<Telerik.WebAii.Controls.Xaml.VerticalLabelTick>().TickHeight;
            this.Initialize("verticallabeltick", element, height);

            return true;
        }
    }
}
