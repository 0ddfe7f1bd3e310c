/*
 * Checks a date-time picker's string properties against an expected value. The checked properties
 * are Text, Culture and SelectedValue, and the sentence is built from description, comparison and
 * value. The description reference maps the words text, culture and selectedValue to the property
 * names that GetValueByProperty understands. The default sentence parameter starts the description
 * at text. The text, culture and selected-value quick tasks construct this verification with one
 * of those property names.
 */
using System;
using System.Runtime.Serialization;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.DateTimePicker
{
    [Serializable]
    [DataContract(Name = "DateTimePickerStringPropertyVerification")]
    [Sentence("DateTimePicker Text", "{PropertyDescription}{Comparison}{Value}")]
    public class DateTimePickerStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        public DateTimePickerStringPropertyVerification()
            : base("raddatetimepicker", typeof(IRadDateTimePicker))
        {
        }

        public DateTimePickerStringPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("raddatetimepicker", element, value, typeof(IRadDateTimePicker), propertyName, propertyDescription)
        {
        }

        #endregion Constructors

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { 
                new DateTimePickerTextQuickTask(),
                new DateTimePickerCultureQuickTask(),
                new DateTimePickerSelectedValueQuickTask() 
            };
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Keys are the description words used in the sentence. Each value must match a case in
        /// GetValueByProperty, or reading the property throws.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            DescriptionPropertyReference["text"] = "Text";
            DescriptionPropertyReference["culture"] = "Culture";
            DescriptionPropertyReference["selectedValue"] = "SelectedValue";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // A new verification starts with the text entry as its description, which maps to the
            // Text property.
            DefaultSentenceLoadParameters["PropertyDescription"] = "text";
        }

        /// <summary>
        /// Reads the live value for the mapped name. For example, name Culture returns the
        /// control's Culture string as it is when the check runs.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            IRadDateTimePicker radDateTimePicker = ControlElement.CastAs<IRadDateTimePicker>();

            switch (name)
            {
                case "Text":
                    return radDateTimePicker.Text;

                case "Culture":
                    return radDateTimePicker.Culture;

                case "SelectedValue":
                    // ToString turns the selected value into text so that it can go through the
                    // string comparison.
                    return radDateTimePicker.SelectedValue.ToString();
            }

            // A name with no case here means a mapping or quick task was added without extending
            // this switch.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion Overrides
    }
}
