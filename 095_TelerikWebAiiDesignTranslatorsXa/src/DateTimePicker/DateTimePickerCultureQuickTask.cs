/*
 * Offers a quick verification of a picker's Culture string. Initialize reads Culture through the
 * IRadDateTimePicker view and returns false when it is null or empty; otherwise it seeds the base
 * task with the element's tag and that culture. GetTask then turns the seeded value into a
 * string-property verification of the picker family that matches the tag.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.DateTimePicker
{
    public class DateTimePickerCultureQuickTask : RadControlPropertyQuickTask
    {
        #region Overrides

        protected override string PropertyDescription
        {
            get { return "culture"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Example: tag raddatepicker gives a DatePickerStringPropertyVerification on Culture;
            // a tag matching none of the cases falls through to the date-time picker verification
            // below.
            switch (ControlElement.ParsedElement.TagName)
            {
                case "raddatetimepicker":
                    return new DateTimePickerStringPropertyVerification(ControlElement, Value, "Culture", PropertyDescription);
                case "raddatepicker":
                    return new DatePicker.DatePickerStringPropertyVerification(ControlElement, Value, "Culture", PropertyDescription);
                case "radtimepicker":
                    return new TimePicker.TimePickerStringPropertyVerification(ControlElement, Value, "Culture", PropertyDescription);
            }
            return new DateTimePickerStringPropertyVerification(ControlElement, Value, "Culture", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            string xamlTag = currentElement.ParsedElement.TagName;
            // The cast assumes the target element is a FrameworkElement; any other ITargetElement
            // throws InvalidCastException here.
            FrameworkElement element = (FrameworkElement)currentElement;

            string culture = element.CastAs<IRadDateTimePicker>().Culture;
            // An empty culture leaves nothing to compare, so initialization reports failure
            // instead of seeding the task.
            if (String.IsNullOrEmpty(culture))
            {
                return false;
            }

            // A tag outside these three cases skips base.Initialize.
            switch (xamlTag)
            {
                case "raddatetimepicker":
                    base.Initialize("raddatetimepicker", element, culture);
                    break;
                case "raddatepicker":
                    base.Initialize("raddatepicker", element, culture);
                    break;
                case "radtimepicker":
                    base.Initialize("radtimepicker", element, culture);
                    break;
            }

            return true;
        }

        #endregion
    }
}
