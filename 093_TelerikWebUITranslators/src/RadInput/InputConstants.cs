/*
 * Collects the keys, id suffixes and CSS class names for the text box, numeric text box and date
 * input, along with enums for input states, value kinds, input control kinds and spin directions.
 */
namespace Telerik.Web.UI.Translators.RadInput
{
    public static class InputConstants
    {
        #region Class Keys

        public const string TextBoxKey = "RadTextBox";

        public const string NumericTextBoxKey = "RadNumericTextBox";

        public const string DateInputKey = "RadDateInput";

        #endregion

        #region Ids

        public const string IdTextBoxButton = "_GoButton";

        public const string IdTextBoxLabel = "_Label";

        #endregion

        #region Css Styles

        public const string CssRadInput = "RadInput_";

        public const string CssSpinUp = "riUp";

        public const string CssSpinDown = "riDown";

        #endregion
    }

    public enum InputState
    {
        Enabled,

        IsEmpty,

        IsReadOnly
    }

    public enum InputValueType
    {
        Value,

        EditValue,

        DisplayValue,

        TextBoxValue
    }

    /// <summary>
    /// Has four members, one more than the class keys above, which include no key for
    /// MaskedTextBox.
    /// </summary>
    public enum RadInputControlType
    {
        TextBox,

        NumericTextBox,

        DateInput,

        MaskedTextBox
    }

    public enum SpinButtonType
    {
        Up,

        Down
    }
}
