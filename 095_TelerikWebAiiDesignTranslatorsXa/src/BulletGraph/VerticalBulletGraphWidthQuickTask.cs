/*
 * Builds a width check for a vertical bullet graph. Initialize casts the target to
 * RadVerticalBulletGraph, reads its Width and passes it with the tag name radverticalbulletgraph
 * to the base Initialize. GetTask wraps ControlElement and Value in a
 * VerticalBulletGraphDimensionsVerification for Width.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common;

    public class VerticalBulletGraphWidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "vertical bullet graph width"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new VerticalBulletGraphDimensionsVerification(ControlElement, Value, "Width", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // The explicit cast throws for a target that is not a FrameworkElement, so true is
            // reached only after the width has been read.
            FrameworkElement element = (FrameworkElement)currentElement;
            double width = element.CastAs<Telerik.WebAii.Controls.Xaml.RadVerticalBulletGraph>().Width;
            this.Initialize("radverticalbulletgraph", element, width);

            return true;
        }
    }
}
