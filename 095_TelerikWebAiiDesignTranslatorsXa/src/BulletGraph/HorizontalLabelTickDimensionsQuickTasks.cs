/*
 * Quick tasks that capture the tick height or tick width of a horizontal label tick when attached,
 * then build a HorizontalLabelTickDimensionsVerification for that measurement. Initialize stores
 * the key, element and double through the base class, and GetTask forwards them with a plain
 * dimension name and the description. Initialize must run before GetTask.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;


    public class HorizontalLabelTickHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "horizontal label tick height"; } }


        public override AutomationDescriptor GetTask()
        {
            // The verification receives the name "Height", while Initialize captures TickHeight,
            // so both must describe the same measurement for the comparison to match.
            return new HorizontalLabelTickDimensionsVerification(ControlElement, Value, "Height", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            HorizontalLabelTick control = element.CastAs<HorizontalLabelTick>();

            // TickHeight, not the element's overall Height, is the value captured and shown.
            double controlValue = control.TickHeight;

            base.Initialize("horizontallabeltick", element, controlValue);

            return true;
        }
    }


    public class HorizontalLabelTickWidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "horizontal label tick width"; } }


        public override AutomationDescriptor GetTask()
        {
            // "Width" is paired with the TickWidth value captured below.
            return new HorizontalLabelTickDimensionsVerification(ControlElement, Value, "Width", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            HorizontalLabelTick control = element.CastAs<HorizontalLabelTick>();

            // A tick width of 2 gives "horizontallabeltick: horizontal label tick width is '2'."
            double controlValue = control.TickWidth;

            base.Initialize("horizontallabeltick", element, controlValue);

            return true;
        }
    }
}
