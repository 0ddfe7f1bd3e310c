/*
 * Builds a color check for a comparative measure. Initialize reads the
 * ComparativeMeasureColorValue string and passes it with the tag name comparativemeasure to the
 * base Initialize. GetTask wraps the base ControlElement and Value in a
 * ComparativeMeasureColorVerification that names the same property.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common;

    public class ComparativeMeasureColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "rectangle item color"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ComparativeMeasureColorVerification(ControlElement, Value,"ComparativeMeasureColorValue");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // A target that is not a FrameworkElement makes this explicit cast throw, so true is
            // returned only after the color string has been read.
            FrameworkElement element = (FrameworkElement)currentElement;
            string value = element.CastAs<Telerik.WebAii.Controls.Xaml.ComparativeMeasure>().ComparativeMeasureColorValue;
            this.Initialize("comparativemeasure", element, value);

            return true;
        }
    }
}
