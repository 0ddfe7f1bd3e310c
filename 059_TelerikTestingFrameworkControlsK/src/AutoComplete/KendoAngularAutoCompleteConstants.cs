namespace Telerik.TestingFramework.Controls.KendoUI.Angular.AutoComplete
{
    /// <summary>
    /// Names shared by the autocomplete wrapper; CssInputClass is matched with the class=~
    /// operator, so any input whose class list contains k-input qualifies.
    /// </summary>
    public static class KendoAngularAutoCompleteConstants
    {
        /// <summary>
        /// The name of the control
        /// </summary>
        public const string Name = "KendoAngularAutoComplete";

        /// <summary>
        /// Element find pattern
        /// </summary>
        public const string ElementFindExpression = "tagname=kendo-autocomplete";

        /// <summary>
        /// The attribute used to check if the autocomplete is expanded
        /// </summary>
        public const string CssExpandedAttribute = "aria-expanded";

        /// <summary>
        /// The attribute used to get the placeholder value
        /// </summary>
        public const string CssPlaceholderAttribute = "placeholder";

        /// <summary>
        /// Css class of the autocomplete input element
        /// </summary>
        public const string CssInputClass = "k-input";

        /// <summary>
        /// Css class of the clear value button element
        /// </summary>
        public const string CssClearValueButtonClass = "k-clear-value";
    }
}
