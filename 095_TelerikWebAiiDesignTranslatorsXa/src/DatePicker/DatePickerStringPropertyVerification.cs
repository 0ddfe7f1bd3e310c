/*
 * Verifies string values of a RadDatePicker: its Text, its Culture, or its SelectedValue turned
 * into text. The base constructor binds the descriptor to the raddatepicker XAML tag and
 * IRadDatePicker. InitializeDescriptionPropertyReference maps the sentence descriptions "text",
 * "culture" and "selectedValue" to property names, and "text" is the default description.
 * GetValueByProperty turns a property name into the live value read from the control. Each
 * property name added to the description map needs a matching case in GetValueByProperty, or the
 * verification ends in an InvalidOperationException.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.DatePicker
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
    /// DatePickerStringPropertyVerification descriptor.
    /// </summary>
    [DataContract(Name = "RadDatePickerStringPropertyVerification")]
    [Sentence(
         "DatePicker Text",
         "{PropertyDescription}{Comparison}{Value}")]
    [Serializable]
    public class DatePickerStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Initializes a new instance of the DatePickerStringPropertyVerification class.
        /// </summary>
        public DatePickerStringPropertyVerification()
            : base(
            xamlTag.raddatepicker.ToString(),
            typeof(IRadDatePicker))
        {

        }

        /// <summary>
        /// Initializes a new instance of the DatePickerStringPropertyVerification class.
        /// </summary>
        /// <param name="element"> The element. </param>
        /// <param name="propertyName"> Name of the property. </param>
        /// <param name="value">Value of property.</param>
        public DatePickerStringPropertyVerification(
            FrameworkElement element,
            object value,
            string propertyName,
            string propertyDescription)
            : base(
            xamlTag.raddatepicker.ToString(),
            element,
            value,
              typeof(IRadDatePicker),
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
            // Returns three quick tasks whose names match the three properties registered below. A
            // new array is built on each call.
            return new IQuickTask[]
                {
                    new DatePickerTextQuickTask(),
                    new DatePickerCultureQuickTask(),
                    new DatePickerSelectedValueQuickTask()
                };
        }


        #region Convert

        /// <summary>
        /// Keys are the descriptions used in the verification sentence. Values are the exact
        /// property names that GetValueByProperty switches on. The "selectedValue" key is spelled
        /// in camel case, unlike "text" and "culture", so lookups must use that spelling.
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
            // Makes "text" the default PropertyDescription, so a new step starts on the Text
            // property.
            base.DefaultSentenceLoadParameters["PropertyDescription"]
               = "text";
        }
        protected override object GetValueByProperty(string name)
        {
            // Casts the recorded element to IRadDatePicker so that all three properties are read
            // from the same live control.
            IRadDatePicker controlElement = 
                this.ControlElement.CastAs<IRadDatePicker>();

            switch (name)
            {
                case "Text":
                    return controlElement.Text;

                case "Culture":
                    // Culture is returned as the control reports it, with no conversion.
                    return controlElement.Culture;

                case "SelectedValue":
                    // SelectedValue is passed through ToString so that this string verification
                    // gets text to work with. The exact text is whatever ToString yields for the
                    // value's type.
                    return controlElement.SelectedValue.ToString();
                
                default:
                    // Any name other than the three handled ones throws. The message includes the
                    // name in brackets, for example "Property: [Foo].".
                    throw new InvalidOperationException(
                        "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion
    }
}
