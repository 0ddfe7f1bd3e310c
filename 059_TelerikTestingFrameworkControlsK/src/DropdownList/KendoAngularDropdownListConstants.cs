namespace Telerik.TestingFramework.Controls.KendoUI.Angular.DropdownList
{
    /// <summary>
    /// Names for the dropdown list; ContentSpanFindExpression is already a whole find expression,
    /// not a bare class name, so prefix it with nothing.
    /// </summary>
    public static class KendoAngularDropdownListConstants
    {
        /// <summary>
        /// The name of the control
        /// </summary>
        public const string Name = "KendoAngularDropdownList";

        /// <summary>
        /// Element find pattern
        /// </summary>
        public const string ListFindExpression = "tagname=kendo-dropdownlist";

        /// <summary>
        /// The div's css class that wraps the selected element's content, that appears after closing the item list
        /// </summary>
        public const string ContentSpanFindExpression = "class=~k-dropdown-wrap";

        /// <summary>
        /// The attribute used to check if the drop down list is expanded
        /// </summary>
        public const string CssExpandedAttribute = "aria-expanded";

        /// <summary>
        /// The attribute that holds Id of the highlighted item in in drop down list
        /// </summary>
        public const string CssActiveDescendantAttribute = "aria-activedescendant";
    }
}
