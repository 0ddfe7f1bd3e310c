/*
 * Offers a quick verification of the text in a picker's input box. Initialize reads the current
 * Text through IRadDateTimePicker and seeds the base task with the element's tag and that text.
 * GetTask then builds a string-property verification on Text for the picker family that matches
 * the tag, and defaults to the date-time picker type.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.DateTimePicker
{
    public class DateTimePickerTextQuickTask : RadControlPropertyQuickTask
    {
        #region Overrides

        protected override string PropertyDescription
        {
            get { return "input text"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Example: radtimepicker gives a TimePickerStringPropertyVerification on Text with the
            // description input text; unknown tags fall through to the date-time picker version.
            switch (ControlElement.ParsedElement.TagName)
            {
                case "raddatetimepicker":
                    return new DateTimePickerStringPropertyVerification(ControlElement, Value, "Text", PropertyDescription);
                case "raddatepicker":
                    return new DatePicker.DatePickerStringPropertyVerification(ControlElement, Value, "Text", PropertyDescription);
                case "radtimepicker":
                    return new TimePicker.TimePickerStringPropertyVerification(ControlElement, Value, "Text", PropertyDescription);
            }
            return new DateTimePickerStringPropertyVerification(ControlElement, Value, "Text", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            string xamlTag = currentElement.ParsedElement.TagName;
            FrameworkElement element = (FrameworkElement)currentElement;

            // Unlike the culture task, a null or empty text is not rejected, so an empty input box
            // can still be verified.
            string text = element.CastAs<IRadDateTimePicker>().Text;
            switch (xamlTag)
            {
                case "raddatetimepicker":
                    base.Initialize("raddatetimepicker", element, text);
                    break;
                case "raddatepicker":
                    base.Initialize("raddatepicker", element, text);
                    break;
                case "radtimepicker":
                    base.Initialize("radtimepicker", element, text);
                    break;
            }

            // Reports success for all elements, including tags that skipped base.Initialize above.
            return true;
        }

        #endregion
    }
}
