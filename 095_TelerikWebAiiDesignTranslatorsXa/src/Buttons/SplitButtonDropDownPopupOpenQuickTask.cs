/*
 * Offers a quick task that checks whether a split button's drop-down popup is open or not.
 * Initialize reads the live IsOpen value from the element and passes it, with the tag
 * "radsplitbutton", to the base Initialize. GetTask then builds a SplitButtonIsOrIsNotVerification
 * from ControlElement and Value, aimed at the nested property path DropDownPopupElement.IsOpen.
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

    public class SplitButtonDropDownPopupOpenQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Methods

        public override AutomationDescriptor GetTask()
        {
            return new SplitButtonIsOrIsNotVerification(
                this.ControlElement, this.Value, "DropDownPopupElement.IsOpen", this.DescriptionStart, this.PropertyDescription);
        }

        /// <summary>
        /// Returns true whenever it completes, so this task is offered for every split button whose
        /// cast and property read succeed.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            var element = (FrameworkElement)currentElement;
            var value = element.CastAs<IRadSplitButton>().DropDownPopupElement.IsOpen;
            this.Initialize("radsplitbutton", element, value);
            return true;
        }
        #endregion
        #region Nested Types

        #region Propoerties

        /// <summary>
        /// This text and PropertyDescription are both handed to the verification built in GetTask.
        /// </summary>
        protected override string DescriptionStart
        {
            get { return "drop down popup"; }
        }
        protected override string PropertyDescription
        {
            get { return "open"; }
        }

        #endregion
        #endregion
    }
}
