/*
 * Captures a vertical bullet graph's Height as a double when attached and builds a
 * VerticalBulletGraphDimensionsVerification with it as the expected value. Initialize stores the
 * key, element and value in the base class, and GetTask reads them, so Initialize must come first.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;


    public class VerticalBulletGraphHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "vertical bullet graph height"; } }


        public override AutomationDescriptor GetTask()
        {
            // "Height" names the dimension the verification checks.
            return new VerticalBulletGraphDimensionsVerification(ControlElement, Value, "Height", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            RadVerticalBulletGraph control = element.CastAs<RadVerticalBulletGraph>();

            double controlValue = control.Height;

            // A height of 200 gives "radverticalbulletgraph: vertical bullet graph height is
            // '200'."
            base.Initialize("radverticalbulletgraph", element, controlValue);

            return true;
        }
    }
}
