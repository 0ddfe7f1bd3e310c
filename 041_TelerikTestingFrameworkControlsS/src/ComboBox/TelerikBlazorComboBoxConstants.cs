namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.ComboBox
{
    /// <summary>
    /// Common constants related to TelerikBlazorComboBox.
    /// </summary>
    public static class TelerikBlazorComboBoxConstants
    {
        /// <summary>
        /// TelerikBlazorComboBox Name.
        /// </summary>
        public const string Name = nameof(TelerikBlazorComboBox);

        /// <summary>
        /// CSS invalid class for the combobox.
        /// </summary>
        public const string CssKStateInvalid = "k-invalid";

        /// <summary>
        /// CSS invalid class for the combobox.
        /// </summary>
        public const string R32021CssKStateInvalid = "k-state-invalid";

        /// <summary>
        /// TelerikBlazorComboBox find expression
        /// </summary>
        public static string[] FindExpression = new[] { "class=~k-combobox", "class=~telerik-blazor" };

        /// <summary>
        /// Find expression for the text input control.
        /// </summary>
        public static string[] InputFindExpression = new[] { "class=~k-input-inner", "tagName=input" };

        /// <summary>
        /// Find expression for the expand button.
        /// </summary>
        public static string[] ExpandButtonFindExpression = new[] { "class=~k-button", "tagName=button" };

        /// <summary>
        /// Find expression for the text input control in R3 2021 version.
        /// </summary>
        public static string[] R32021InputFindExpression = new[] { "class=~k-input", "tagName=input" };

        /// <summary>
        /// Find expression for the expand button R3 2021 version.
        /// </summary>
        public static string[] R32021ExpandButtonFindExpression = new[] { "class=~k-select", "tagName=span" };
    }
}
