/*
 * Quick tasks that capture a qualitative range container's Height or Width as a double when
 * attached, then build a QualitativeRangeContainerDimensionsVerification for it. Initialize stores
 * the key, element and value through the base class, and GetTask hands the element and value on
 * with the dimension name and description. GetTask therefore relies on a prior Initialize call.
 * Both Initialize overrides return true unconditionally.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;


    public class QualitativeRangeContainerHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "Qualitative range container height"; } }


        public override AutomationDescriptor GetTask()
        {
            // The expected value is the size seen when the task attached, so a later change in the
            // container's height makes the verification differ from it.
            return new QualitativeRangeContainerDimensionsVerification(ControlElement, Value, "Height", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            QualitativeRangeContainer control = element.CastAs<QualitativeRangeContainer>();

            // For a height of 24, the display text becomes "qualitativerangecontainer: Qualitative
            // range container height is '24'."
            double controlValue = control.Height;

            base.Initialize("qualitativerangecontainer", element, controlValue);

            return true;
        }
    }


    public class QualitativeRangeContainerWidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "Qqalitative range container width"; } }


        public override AutomationDescriptor GetTask()
        {
            return new QualitativeRangeContainerDimensionsVerification(ControlElement, Value, "Width", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // The explicit cast throws InvalidCastException if the attached element is not a
            // FrameworkElement.
            FrameworkElement element = (FrameworkElement)currentElement;
            QualitativeRangeContainer control = element.CastAs<QualitativeRangeContainer>();

            double controlValue = control.Width;

            // This key matches the height task, so both dimensions appear under the same prefix.
            base.Initialize("qualitativerangecontainer", element, controlValue);

            return true;
        }
    }
}
