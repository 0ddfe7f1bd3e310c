/*
 * Offers a quick verification of whether a picker is read only. Initialize captures the current
 * IsReadOnly flag through the IRadDateTimePicker view and seeds the base task with the element's
 * tag and that flag. GetTask then builds the is-or-is-not verification on IsReadOnly for the
 * picker family that matches the tag.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.DateTimePicker
{
    public class DateTimePickerIsReadOnlyQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Overrides

        protected override string PropertyDescription
        {
            get { return "read only"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Example: raddatetimepicker gives DateTimePickerIsOrIsNotVerification, and
            // raddatepicker and radtimepicker get their own family's type. Any other tag falls
            // back to the date-time picker verification.
            switch (ControlElement.ParsedElement.TagName)
            {
                case "raddatetimepicker":
                    return new DateTimePickerIsOrIsNotVerification(ControlElement, Value, "IsReadOnly", PropertyDescription);
                case "raddatepicker":
                    return new DatePicker.DatePickerIsOrIsNotVerification(ControlElement, Value, "IsReadOnly", PropertyDescription);
                case "radtimepicker":
                    return new TimePicker.TimePickerIsOrIsNotVerification(ControlElement, Value, "IsReadOnly", PropertyDescription);
            }
            return new DateTimePickerIsOrIsNotVerification(ControlElement, Value, "IsReadOnly", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            string xamlTag = currentElement.ParsedElement.TagName;
            FrameworkElement element = (FrameworkElement)currentElement;

            // Every picker tag is read through the IRadDateTimePicker interface, so date and time
            // pickers must expose IsReadOnly through it too.
            bool readOnly = element.CastAs<IRadDateTimePicker>().IsReadOnly;

            switch (xamlTag)
            {
                case "raddatetimepicker":
                    base.Initialize("raddatetimepicker", element, readOnly);
                    break;
                case "raddatepicker":
                    base.Initialize("raddatepicker", element, readOnly);
                    break;
                case "radtimepicker":
                    base.Initialize("radtimepicker", element, readOnly);
                    break;
            }

            // Returns true for every element, because a bool flag always has a value to compare,
            // unlike the culture task's empty case.
            return true;
        }

        #endregion
    }
}
