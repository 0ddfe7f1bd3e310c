/*
 * Counts the vertical label ticks in a quantitative scale container when attached, then builds a
 * VerticalLabelTicksCountVerification with that count. GetTask relies on the element and value
 * that Initialize stored in the base class.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;


    public class VerticalLabelTicksCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "vertical label ticks count"; } }


        public override AutomationDescriptor GetTask()
        {
            // The dotted name is the property path handed to the verification to check.
            return new VerticalLabelTicksCountVerification(ControlElement, Value, "VerticalLabelTicks.Count");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            QuantitativeScaleContainer control = element.CastAs<QuantitativeScaleContainer>();

            // The list's count is stored as a double. Six ticks show as "is '6'," and an empty
            // list shows "is '0'."
            double controlValue = control.VerticalLabelTickList.Count;

            base.Initialize("quantitativescalecontainer", element, controlValue);

            return true;
        }
    }
}
