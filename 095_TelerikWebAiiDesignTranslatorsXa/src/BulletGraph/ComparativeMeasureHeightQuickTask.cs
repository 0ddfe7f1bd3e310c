/*
 * Builds a height check for a comparative measure. Initialize reads the element's Height as a
 * double and passes it with the tag name comparativemeasure to the base Initialize. GetTask turns
 * ControlElement and Value into a ComparativeMeasureDimensionsVerification.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common;

    public class ComparativeMeasureHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "rectangle item height"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The literal Height names the dimension, and this task's PropertyDescription text is
            // passed along with it.
            return new ComparativeMeasureDimensionsVerification(ControlElement, Value, "Height", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            double height = element.CastAs<Telerik.WebAii.Controls.Xaml.ComparativeMeasure>().Height;
            this.Initialize("comparativemeasure", element, height);

            return true;
        }
    }
}
