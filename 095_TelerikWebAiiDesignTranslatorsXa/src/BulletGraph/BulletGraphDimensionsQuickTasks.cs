/*
 * Quick tasks that capture the height or width of a horizontal bullet graph when attached, then
 * build a HorizontalBulletGraphDimensionsVerification for it. Each Initialize stores the key,
 * element and double value in the base class, and GetTask forwards the element and value along
 * with the dimension name. GetTask therefore depends on Initialize having run. Neither Initialize
 * can return false; a wrong element type fails at the cast.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;


    public class HorizontalBulletGraphHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "horizontal bullet graph height"; } }


        public override AutomationDescriptor GetTask()
        {
            // The stored Value is passed unchanged as the expected value, so a later verification
            // compares against the size seen when the task attached.
            return new HorizontalBulletGraphDimensionsVerification(ControlElement, Value, "Height", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            RadHorizontalBulletGraph control = element.CastAs<RadHorizontalBulletGraph>();

            // The double is boxed when the base class stores it as an object, and that same object
            // reaches the verification.
            double controlValue = control.Height;

            base.Initialize("radhorizontalbulletgraph", element, controlValue);

            return true;
        }
    }


    public class HorizontalBulletGraphWidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "horizontal bullet graph width"; } }


        public override AutomationDescriptor GetTask()
        {
            return new HorizontalBulletGraphDimensionsVerification(ControlElement, Value, "Width", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            RadHorizontalBulletGraph control = element.CastAs<RadHorizontalBulletGraph>();

            double controlValue = control.Width;

            // A width of 400 gives the display text "radhorizontalbulletgraph: horizontal bullet
            // graph width is '400'."
            base.Initialize("radhorizontalbulletgraph", element, controlValue);

            return true;
        }
    }
}
