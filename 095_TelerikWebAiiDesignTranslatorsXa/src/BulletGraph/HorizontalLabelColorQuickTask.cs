/*
 * Captures the label color string of a horizontal label tick when attached, then builds a
 * HorizontalLabelColorVerification that expects that string. GetTask uses the element and value
 * Initialize placed in the base class, so Initialize comes first.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;


    public class HorizontalLabelColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "horizontal label color"; } }


        public override AutomationDescriptor GetTask()
        {
            // The property name given to the verification is the same one Initialize reads, which
            // keeps the expected and checked values consistent.
            return new HorizontalLabelColorVerification(ControlElement, Value, "LabelColorValue");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            HorizontalLabelTick control = element.CastAs<HorizontalLabelTick>();

            string controlValue = control.LabelColorValue;

            // This key is shared by the other horizontal label tick tasks, so they all show the
            // same prefix.
            base.Initialize("horizontallabeltick", element, controlValue);

            return true;
        }
    }
}
