/*
 * Captures the tick color string of a horizontal label tick when attached, then builds a
 * HorizontalTickColorVerification expecting that string. GetTask depends on the element and value
 * that Initialize stored.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;


    public class HorizontalTickColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "horizontal tick color"; } }


        public override AutomationDescriptor GetTask()
        {
            // The name passed here is the same property Initialize reads, so the expected and
            // checked colors come from one property.
            return new HorizontalTickColorVerification(ControlElement, Value, "TickColorValue");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            HorizontalLabelTick control = element.CastAs<HorizontalLabelTick>();

            // A null color string would appear as "is ''" in the display text through the base's
            // string.Format.
            string controlValue = control.TickColorValue;

            base.Initialize("horizontallabeltick", element, controlValue);

            return true;
        }
    }
}
