/*
 * Holds the input control keys and the id fragments for the text box button and label. It also
 * holds the ri class names for input parts such as buttons, spin arrows and the error state.
 */
namespace Telerik.WebAii.Controls.Html
{
    #region RadInput constants

    public static class InputConstants
    {
        public const string InputKey = "RadInput";
        public const string TextBoxKey = "RadTextBox";
        public const string NumericTextBoxKey = "RadNumericTextBox";
        public const string DateInputKey = "RadDateInput";

        /// <summary>
        /// Both ids start with an underscore, like the other id fragments in this namespace.
        /// </summary>
        public const string IdTextBoxButton = "_GoButton";
        public const string IdTextBoxLabel = "_Label";

        // ri css classes        
        public const string CssRadInput = "RadInput";
        public const string CssRadInputManager = "RadInputMgr";
        public const string CssButtonCell = "riBtn";
        public const string CssSpinButtonCell = "riSpin";
        public const string CssSpinUp = "riUp";
        public const string CssSpinDown = "riDown";
        public const string CssError = "riError";        
        public const string CssSingleInputRendering = "riSingle";
    }

    #endregion
}
