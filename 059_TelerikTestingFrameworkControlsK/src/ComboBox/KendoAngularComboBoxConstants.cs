namespace Telerik.TestingFramework.Controls.KendoUI.Angular.ComboBox
{
    /// <summary>
    /// Two class sets for one widget: the plain ones are used below R32021 and the R32021
    /// ones from that version on, as chosen in the combobox AssignElement; keep each pair in step
    /// with that check.
    /// </summary>
    public static class KendoAngularComboBoxConstants
    {
        /// <summary>
        /// The name of the control
        /// </summary>
        public const string Name = "KendoAngularComboBox";

        /// <summary>
        /// Element find pattern
        /// </summary>
        public const string ElementFindExpression = "tagname=kendo-combobox";

        /// <summary>
        /// The attribute used to check if combo box is expanded
        /// </summary>
        public const string CssExpandedAttribute = "aria-expanded";

        /// <summary>
        /// The attribute used to get the placeholder value
        /// </summary>
        public const string CssPlaceholderAttribute = "placeholder";

        /// <summary>
        /// Css class of the toggle list button
        /// </summary>
        public const string CssToggleButtonClass = "k-input-button";

        /// <summary>
        /// Css class of the icon in the toggle list button
        /// </summary>
        public const string CssToggleButtonIconClass = "k-i-arrow-s";

        /// <summary>
        /// Css class of the combo box input element
        /// </summary>
        public const string CssInputClass = "k-input-inner";

        /// <summary>
        /// Css class of the clear value button element
        /// </summary>
        public const string CssClearValueButtonClass = "k-clear-value";

        /// <summary>
        /// Css class of the toggle list button in R32021(and above)
        /// </summary>
        public const string R32021CssToggleButtonClass = "k-select";

        /// <summary>
        /// Css class of the combo box input element in R32021(and above)
        /// </summary>
        public const string R32021CssInputClass = "k-input";
    }
}
