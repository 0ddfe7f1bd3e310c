/*
 * Offers a quick verification of whether a picker's popup is open. Initialize reads IsDropDownOpen
 * through IRadDateTimePicker, casts it to bool, and seeds the base task with the element's tag and
 * that flag. Description turns the stored Value into the text shown for the task. GetTask builds
 * the popup-open verification on IsDropDownOpen for the picker family that matches the tag.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.DateTimePicker
{
    public class PopupOpenQuickTask : RadControlPropertyQuickTask
    {
        #region Constants

        /// <summary>
        /// {0} receives "is " or "is not ", so the result reads "popup is open." or "popup is not
        /// open.".
        /// </summary>
        private const string POPUP_IS = "popup {0}open.";

        #endregion Constants

        #region Overrides

        protected override string PropertyDescription
        {
            get { return "popup open"; }
        }

        protected override string Description
        {
            get
            {
                // Value is parsed from its string form, so it must print as True or False, as the
                // bool stored by Initialize does. Example: Value false gives "popup is not open.".
                string popupIsOpen = (bool.Parse(Value.ToString())) ? "is " : "is not ";
                return string.Format(POPUP_IS, popupIsOpen);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // Each family has its own PopupOpenVerification type. raddatepicker uses the
            // DatePicker one and radtimepicker the TimePicker one, and other tags get this
            // namespace's type.
            switch (ControlElement.ParsedElement.TagName)
            {
                case "raddatetimepicker":
                    return new PopupOpenVerification(ControlElement, Value, "IsDropDownOpen");
                case "raddatepicker":
                    return new DatePicker.PopupOpenVerification(ControlElement, Value, "IsDropDownOpen");
                case "radtimepicker":
                    return new TimePicker.PopupOpenVerification(ControlElement, Value, "IsDropDownOpen");
            }
            return new PopupOpenVerification(ControlElement, Value, "IsDropDownOpen");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            string xamlTag = currentElement.ParsedElement.TagName;
            FrameworkElement element = (FrameworkElement)currentElement;

            // The flag is stored as a bool so that Description can parse it back later.
            bool popupOpen = (bool)element.CastAs<IRadDateTimePicker>().IsDropDownOpen;
            switch (xamlTag)
            {
                case "raddatetimepicker":
                    base.Initialize("raddatetimepicker", element, popupOpen);
                    break;
                case "raddatepicker":
                    base.Initialize("raddatepicker", element, popupOpen);
                    break;
                case "radtimepicker":
                    base.Initialize("radtimepicker", element, popupOpen);
                    break;
            }

            return true;
        }

        #endregion
    }
}
