/*
 * Builds a width check for a comparative measure in the same way as the height task. Initialize
 * reads Width as a double and registers it with the tag name comparativemeasure through the base
 * Initialize. GetTask wraps ControlElement and Value in a
 * ComparativeMeasureDimensionsVerification.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common;

    public class ComparativeMeasureWidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "rectangle item width"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Only the literal Width differs from the height task's call, so both tasks share the
            // same verification type.
            return new ComparativeMeasureDimensionsVerification(ControlElement, Value, "Width", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            double width = element.CastAs<Telerik.WebAii.Controls.Xaml.ComparativeMeasure>().Width;
            this.Initialize("comparativemeasure", element, width);

            return true;
        }
    }
}
