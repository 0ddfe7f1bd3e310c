/*
 * Records whether a date/time, date or time picker has its tooltip enabled, then builds an
 * is/is-not verification for the matching picker type. Initialize and GetTask both branch on the
 * parsed element's tag name, so the tag seen at Initialize decides both the tag stored and the
 * verification class built. The subclass in the DatePicker namespace adds nothing and reuses this
 * behaviour unchanged.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.DatePicker;
using Telerik.WebAii.Design.Translators.Xaml.TimePicker;

namespace Telerik.WebAii.Design.Translators.Xaml.DateTimePicker
{
    public class DateTimePickerIsTooltipEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "with enabled tooltip";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // "raddatetimepicker" and any unlisted tag get DateTimePickerIsOrIsNotVerification,
            // "raddatepicker" gets DatePickerIsOrIsNotVerification, and "radtimepicker" gets
            // TimePickerIsOrIsNotVerification; every branch checks "IsTooltipEnabled".
            switch (this.ControlElement.ParsedElement.TagName)
            {
                case "raddatetimepicker":
                    return
                        new DateTimePickerIsOrIsNotVerification(this.ControlElement, this.Value, "IsTooltipEnabled",
                            this.PropertyDescription);
                case "raddatepicker":
                    return
                        new DatePickerIsOrIsNotVerification(this.ControlElement, this.Value, "IsTooltipEnabled",
                            this.PropertyDescription);
                case "radtimepicker":
                    return
                        new TimePickerIsOrIsNotVerification(this.ControlElement, this.Value, "IsTooltipEnabled",
                            this.PropertyDescription);
                default:
                    return
                        new DateTimePickerIsOrIsNotVerification(this.ControlElement, this.Value, "IsTooltipEnabled",
                            this.PropertyDescription);
            }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            string controlElementTagName = currentElement.ParsedElement.TagName;

            var element = (FrameworkElement)currentElement;

            // All three picker kinds are read through the same IRadDateTimePicker view to get
            // IsTooltipEnabled.
            bool value = element.CastAs<IRadDateTimePicker>().IsTooltipEnabled;

            // Passes the element's own tag to the base; for example, a date picker is stored as
            // "raddatepicker", and GetTask then picks DatePickerIsOrIsNotVerification.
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
}

namespace Telerik.WebAii.Design.Translators.Xaml.DatePicker
{
    /// <summary>
    /// Adds no members and behaves exactly like DateTimePickerIsTooltipEnabledQuickTask, under a
    /// name in the DatePicker namespace.
    /// </summary>
    public class DatePickerIsTooltipEnabledQuickTask : Telerik.WebAii.Design.Translators.Xaml.DateTimePicker.DateTimePickerIsTooltipEnabledQuickTask
    {
    }
}
