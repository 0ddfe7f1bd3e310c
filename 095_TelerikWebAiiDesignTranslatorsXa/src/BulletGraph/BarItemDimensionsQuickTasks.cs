/*
 * Two quick tasks that record a bar item's Height or Width as a double when attached, then build a
 * BarItemDimensionsVerification for that dimension. Both run in the same order. Initialize stores
 * the key, element and value through the base class. GetTask then passes them on, together with
 * the dimension name and the description text. Until Initialize has run, those base fields are
 * still null.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;


    public class BarItemHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "bar item height"; } }


        public override AutomationDescriptor GetTask()
        {
            // The description is passed as well, so the verification and the display text use the
            // same wording.
            return new BarItemDimensionsVerification(ControlElement, Value, "Height", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // The explicit cast throws InvalidCastException if the target element is not a
            // FrameworkElement.
            FrameworkElement element = (FrameworkElement)currentElement;
            BarItem control = element.CastAs<BarItem>();

            double controlValue = control.Height;

            // With a height of 30, GetDisplayText builds "baritem: bar item height is '30'." from
            // this key and value.
            base.Initialize("baritem", element, controlValue);

            return true;
        }
    }


    public class BarItemWidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "bar item width"; } }


        public override AutomationDescriptor GetTask()
        {
            return new BarItemDimensionsVerification(ControlElement, Value, "Width", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            BarItem control = element.CastAs<BarItem>();

            double controlValue = control.Width;

            base.Initialize("baritem", element, controlValue);

            return true;
        }
    }
}
