using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Defines the types of RadInput elements
    /// </summary>
    public enum RadInputControlType
    {
        /// <summary>
        /// Plain text input.
        /// </summary>
        TextBox,
        /// <summary>
        /// Input that accepts only numbers.
        /// </summary>
        NumericTextBox,
        /// <summary>
        /// Input that parses dates.
        /// </summary>
        DateInput,
        /// <summary>
        /// Input restricted by an input mask.
        /// </summary>
        MaskedTextBox,
        /// <summary>
        /// Text box created through an input manager rather than as a standalone control.
        /// </summary>
        InputManagerTextBox
    }

    /// <summary>
    /// Defines rad picker controls reference implementation type
    /// </summary>
    /// <remarks>
    /// The enumeration items represent the available RapPicker controls
    /// that use RadInputBehaviour as reference implementation
    /// </remarks>
    public enum RadPickerControlType
    {
        /// <summary>
        /// Picker that selects a date.
        /// </summary>
        DatePicker,
        /// <summary>
        /// Picker that selects a time.
        /// </summary>
        TimePicker,
        /// <summary>
        /// Picker that selects both a date and a time.
        /// </summary>
        DateTimePicker,
        /// <summary>
        /// Picker that selects only a month and a year.
        /// </summary>
        MonthYearPicker
    }
}
