/*
 * Quick tasks that capture a quantitative scale container's Height or Width when attached, then
 * build a QuantitativeScaleContainerDimensionsVerification for that dimension. Initialize puts the
 * key, element and double value into the base class, and GetTask reads them back with the
 * dimension name and description. Initialize must therefore run first.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;


    public class QuantitativeScaleContainerHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "Quantitative scale container height"; } }


        public override AutomationDescriptor GetTask()
        {
            // Passing PropertyDescription keeps the verification's wording the same as this task's
            // display text.
            return new QuantitativeScaleContainerDimensionsVerification(ControlElement, Value, "Height", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            QuantitativeScaleContainer control = element.CastAs<QuantitativeScaleContainer>();

            // The double is boxed when stored as the base's object value and reaches the
            // verification unchanged.
            double controlValue = control.Height;

            base.Initialize("quantitativescalecontainer", element, controlValue);

            return true;
        }
    }


    public class QuantitativeScaleContainerWidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "Quantitative scale container width"; } }


        public override AutomationDescriptor GetTask()
        {
            // "Width" is the dimension name, and the value captured in Initialize below is the
            // expected value.
            return new QuantitativeScaleContainerDimensionsVerification(ControlElement, Value, "Width", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            QuantitativeScaleContainer control = element.CastAs<QuantitativeScaleContainer>();

            double controlValue = control.Width;

            // A width of 300 gives "quantitativescalecontainer: Quantitative scale container width
            // is '300'."
            base.Initialize("quantitativescalecontainer", element, controlValue);

            return true;
        }
    }
}
