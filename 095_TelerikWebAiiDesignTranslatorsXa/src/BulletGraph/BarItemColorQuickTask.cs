/*
 * Captures a bar item's current color string when the quick task attaches, and later turns it into
 * a color verification. Initialize must run before GetTask, because GetTask reads the element and
 * value that Initialize stores in the base class.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;


    public class BarItemColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "bar item color"; } }


        public override AutomationDescriptor GetTask()
        {
            // The verification gets the same property name that Initialize reads, so the expected
            // value lines up with the captured one.
            return new BarItemColorVerification(ControlElement, Value, "BarItemColorValue");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            BarItem control = element.CastAs<BarItem>();

            string controlValue = control.BarItemColorValue;

            base.Initialize("baritem", element, controlValue);

            return true;
        }
    }
}
