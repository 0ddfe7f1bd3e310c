/*
 * Quick tasks that record a bar stack panel's Height or Width as a double when attached, then hand
 * that value to a BarStackPanelDimensionsVerification. Initialize fills the base class's key,
 * element and value, and GetTask reads them back, so Initialize has to run first. Both tasks
 * always report success from Initialize.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;


    public class BarStackPanelHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "bar stack panel height"; } }


        public override AutomationDescriptor GetTask()
        {
            // "Height" names the dimension the verification checks, and the value captured in
            // Initialize becomes its expected value.
            return new BarStackPanelDimensionsVerification(ControlElement, Value, "Height", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            BarStackPanel control = element.CastAs<BarStackPanel>();

            double controlValue = control.Height;

            // For a panel 120 wide and 12 high, this task's display text reads "barstackpanel: bar
            // stack panel height is '12'."
            base.Initialize("barstackpanel", element, controlValue);

            return true;
        }
    }


    public class BarStackPanelWidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "bar stack panel width"; } }


        public override AutomationDescriptor GetTask()
        {
            return new BarStackPanelDimensionsVerification(ControlElement, Value, "Width", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            BarStackPanel control = element.CastAs<BarStackPanel>();

            double controlValue = control.Width;

            // This task uses the same key as the height task, so both dimensions of one panel
            // appear under the same control key in the display text.
            base.Initialize("barstackpanel", element, controlValue);

            return true;
        }
    }
}
