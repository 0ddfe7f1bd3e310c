/*
 * Offers a quick task that verifies a split button's DropDownWidth as a double. Initialize reads
 * the live width and declines the task by returning false when it is NaN. Otherwise it passes the
 * element and value, with the tag "radsplitbutton", to the base Initialize. GetTask wraps
 * ControlElement and Value in a SplitButtonDoublePropertyVerification for DropDownWidth.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Buttons
{
    #region Usings

    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    using ITargetElement = ArtOfTest.Common.ITargetElement;

    #endregion

    public class SplitButtonDropDownWidthQuickTask : RadControlPropertyQuickTask
    {
        #region Methods

        public override AutomationDescriptor GetTask()
        {
            return new SplitButtonDoublePropertyVerification(
                this.ControlElement, this.Value, "DropDownWidth", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            var element = (FrameworkElement)currentElement;
            var value = element.CastAs<IRadSplitButton>().DropDownWidth;
            // NaN never compares equal to any double, itself included, so it cannot serve as an
            // expected value and no task is offered.
            if (double.IsNaN(value))
            {
                return false;
            }
            this.Initialize("radsplitbutton", element, value);
            return true;
        }
        #endregion
        #region Nested Types

        #region Propoerties

        protected override string PropertyDescription
        {
            get { return "drop down width"; }
        }

        #endregion
        #endregion
    }
}
