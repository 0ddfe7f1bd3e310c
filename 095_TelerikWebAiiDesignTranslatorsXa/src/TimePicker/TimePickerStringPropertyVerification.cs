/*
 * Verifies string values of a RadTimePicker: its Text, its Culture, or its SelectedValue turned
 * into text. The base constructor binds the descriptor to the radtimepicker XAML tag and
 * IRadTimePicker. InitializeDescriptionPropertyReference maps "text", "culture" and
 * "selectedValue" to property names, and "text" is the default description. GetValueByProperty
 * returns the live value for a property name. The class mirrors
 * DatePickerStringPropertyVerification with the time picker's tag, interface and quick tasks.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.TimePicker
{
    using System;
    using System.Runtime.Serialization;
    using System.Drawing.Design;

    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Design.Translators.Xaml.Properties;
    using Telerik.WebAii.Design.Translators.Xaml.DateTimePicker;
    using Telerik.WebAii.Controls.Xaml;

    /// <summary>
    /// TimePickerStringPropertyVerification descriptor.
    /// </summary>
    [DataContract(Name = "RadTimePickerStringPropertyVerification")]
    [Sentence(
         "TimePicker Text",
         "{PropertyDescription}{Comparison}{Value}")]
    [Serializable]
    public class TimePickerStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Initializes a new instance of the TimePickerStringPropertyVerification class.
        /// </summary>
        public TimePickerStringPropertyVerification()
            : base(
            xamlTag.radtimepicker.ToString(),
            typeof(IRadTimePicker))
        {

        }

        /// <summary>
        /// Initializes a new instance of the TimePickerStringPropertyVerification class.
        /// </summary>
        /// <param name="element"> The element. </param>
        /// <param name="propertyName"> Name of the property. </param>
        /// <param name="value">Value of property.</param>
        public TimePickerStringPropertyVerification(
            FrameworkElement element,
            object value,
            string propertyName,
            string propertyDescription)
            : base(
            xamlTag.radtimepicker.ToString(),
            element,
            value,
              typeof(IRadTimePicker),
              propertyName,
              propertyDescription)
        {

        }

        /// <summary>
        /// Add quickTasks to the descriptor.
        /// </summary>
        /// <returns>The task to be added.</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // Returns three quick tasks whose names match the three properties registered below.
            // The array is rebuilt on every call.
            return new IQuickTask[]
                {
                    new TimePickerTextQuickTask(),
                    new TimePickerCultureQuickTask(),
                    new TimePickerSelectedValueQuickTask()
                };
        }


        #region Convert

        /// <summary>
        /// Keys are the descriptions shown in the sentence; values are the property names that
        /// GetValueByProperty switches on. The "selectedValue" key uses camel case, unlike the
        /// other two keys.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            base.DescriptionPropertyReference["text"]
                = "Text";

            base.DescriptionPropertyReference["culture"]
                = "Culture";

            base.DescriptionPropertyReference["selectedValue"]
                = "SelectedValue";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Makes "text" the default PropertyDescription, so a new step starts on Text.
            base.DefaultSentenceLoadParameters["PropertyDescription"]
               = "text";
        }

        protected override object GetValueByProperty(string name)
        {
            // Casts the recorded element to IRadTimePicker so that all three properties come from
            // the same live control.
            IRadTimePicker element = this.ControlElement.CastAs<IRadTimePicker>();

            // The switch uses the property name passed in, for example "Culture", not the
            // description "culture".
            switch (name)
            {
                case "Text":
                    return element.Text;

                case "Culture":
                    // Culture is returned as the control reports it.
                    return element.Culture;

                case "SelectedValue":
                    // SelectedValue goes through ToString so this string verification gets text.
                    // The exact form is whatever ToString yields for the value's type.
                    return element.SelectedValue.ToString();

                default:
                    // Any other property name ends the verification with an
                    // InvalidOperationException quoting that name.
                    throw new InvalidOperationException(
                        "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion
    }
}
