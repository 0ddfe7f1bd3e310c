/*
 * Records a date/time, date or time picker's SelectedValue as text and builds a string
 * verification for the matching picker type. Initialize reads the value through
 * IRadDateTimePicker, converts it with ToString, and stores the element, tag and text through the
 * base. GetTask picks the verification class by switching on the same tag name.
 * DatePickerSelectedValueQuickTask adds nothing to this class.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.DatePicker;
using Telerik.WebAii.Design.Translators.Xaml.TimePicker; 

namespace Telerik.WebAii.Design.Translators.Xaml.DateTimePicker
{
    public class DateTimePickerSelectedValueQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "selectedValue";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // "raddatetimepicker" and unlisted tags map to
            // DateTimePickerStringPropertyVerification, while "raddatepicker" and "radtimepicker"
            // map to their own classes; all of them receive the property name "SelectedValue".
            switch (this.ControlElement.ParsedElement.TagName)
            {
                case "raddatetimepicker":
                    return
                        new DateTimePickerStringPropertyVerification(this.ControlElement, this.Value, "SelectedValue",
                            this.PropertyDescription);
                case "raddatepicker":
                    return
                        new DatePickerStringPropertyVerification(this.ControlElement, this.Value, "SelectedValue",
                            this.PropertyDescription);
                case "radtimepicker":
                    return
                     new TimePickerStringPropertyVerification(this.ControlElement, this.Value, "SelectedValue",
                         this.PropertyDescription);
                default:
                    return
                     new DateTimePickerStringPropertyVerification(this.ControlElement, this.Value, "SelectedValue",
                         this.PropertyDescription);
            }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            string controlElementTagName = currentElement.ParsedElement.TagName;

            var element = (FrameworkElement)currentElement;
            string value;
            // The expected value is the ToString text of SelectedValue, so the check compares
            // text, and its format follows whatever ToString produces for that value.
            value =  element.CastAs<IRadDateTimePicker>().SelectedValue.ToString();

            // The stored tag matches the element's own tag, and GetTask switches on that tag again
            // to choose the verification.
            switch (controlElementTagName)
            {
                case "raddatetimepicker":
                    this.Initialize("raddatetimepicker", element, value);
                    break;
                case "raddatepicker":
                    this.Initialize("raddatepicker", element, value);
                    break;
                case "radtimepicker":
                    this.Initialize("radtimepicker", element, value);
                    break;
                default:
                    break;
            }
            return true;
        }
    }

    /// <summary>
    /// Adds no members and behaves exactly like DateTimePickerSelectedValueQuickTask.
    /// </summary>
    public class DatePickerSelectedValueQuickTask : DateTimePickerSelectedValueQuickTask
    {
    }
}
