/*
 * Builds a tick width check for a vertical label tick, in the same way as the tick height task.
 * Initialize reads TickWidth as a double and registers it under the tag name verticallabeltick.
 * GetTask wraps ControlElement and Value in a VerticalLabelTickDimensionsVerification.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common;

    public class VerticalLabelTickWidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "vertical label tick width"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The value comes from TickWidth, but the dimension name handed over is Width, along
            // with this task's PropertyDescription.
            return new VerticalLabelTickDimensionsVerification(ControlElement, Value, "Width", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            double width = element.CastAs<Telerik.WebAii.Controls.Xaml.VerticalLabelTick>().TickWidth;
            this.Initialize("verticallabeltick", element, width);

            return true;
        }
    }
}
