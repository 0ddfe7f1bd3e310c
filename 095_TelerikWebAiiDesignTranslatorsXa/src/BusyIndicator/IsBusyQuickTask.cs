/*
 * Offers a quick verification of whether a busy indicator is currently busy. Initialize reads the
 * live IsBusy flag and hands it to the base, and GetTask later turns the stored element and value
 * into an IsBusy verification.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BusyIndicator
{
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Controls.Xaml;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    public class IsBusyQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string DescriptionStart
        {
            // string.Format with no arguments returns the text unchanged.
            get { return string.Format("BusyIndicator"); }
        }

        protected override string PropertyDescription
        {
            get { return "busy"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RadBusyIndicatorIsOrIsNotVerification(this.ControlElement, this.Value, "IsBusy", this.DescriptionStart, this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // The explicit cast throws InvalidCastException if the target is not a
            // FrameworkElement.
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadBusyIndicator busyIndicator = element.CastAs<IRadBusyIndicator>();
            // Captures the live state, e.g. true here makes the base Description read
            // "BusyIndicator is busy."
            bool value = busyIndicator.IsBusy;

            this.Initialize("radbusyindicator", element, value);

            // Returns true unconditionally, so the task is offered for any busy indicator.
            return true;
        }
    }
}
