/*
 * Counts the horizontal label ticks in a quantitative scale container when attached, then builds a
 * HorizontalLabelTicksCountVerification with that count. Initialize stores the count in the base
 * class, and GetTask reads it, so Initialize must come first.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;


    public class HorizontalLabelTicksCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "horizontal label ticks count"; } }


        public override AutomationDescriptor GetTask()
        {
            // The dotted name is the property path the verification is asked to check.
            return new HorizontalLabelTicksCountVerification(ControlElement, Value, "HorizontalLabelTicks.Count");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            QuantitativeScaleContainer control = element.CastAs<QuantitativeScaleContainer>();

            // The list's count is stored as a double. Five ticks are shown as "is '5'."
            double controlValue = control.HorizontalLabelTickList.Count;

            base.Initialize("quantitativescalecontainer", element, controlValue);

            return true;
        }
    }
}
