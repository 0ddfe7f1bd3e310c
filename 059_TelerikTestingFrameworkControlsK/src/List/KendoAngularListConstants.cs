namespace Telerik.TestingFramework.Controls.KendoUI.Angular.List
{
    /// <summary>
    /// Item lookup differs by version: ListItemFindExpression and R32021ListItemFindExpression are
    /// alternatives, and CssContentList is an attribute expression rather than a class.
    /// </summary>
    public static class KendoAngularListConstants
    {
        /// <summary>
        /// The name of the control
        /// </summary>
        public const string Name = "KendoAngularList";

        /// <summary>
        /// The name of the list item
        /// </summary>
        public const string ItemName = "KendoAngularListItem";

        /// <summary>
        /// The find expression that will be used to locate each Kendo Angular List on the page.
        /// </summary>
        public const string ListFindExpression = "tagname=kendo-list";

        /// <summary>
        /// The find expression that will be used to locate each item of a Kendo Angular List on the page.
        /// </summary>
        public const string ListItemFindExpression = "class=~k-list-item";

        /// <summary>
        /// The css content list.
        /// </summary>
        public const string CssContentList = "role=listbox";

        /// <summary>
        /// The css class that shows a list item is selected.
        /// </summary>
        public const string CssListItemSelected = "k-state-selected";

        /// <summary>
        /// The css class that shows a list item is focused.
        /// </summary>
        public const string CssListItemFocused = "k-state-focused";

        /// <summary>
        /// The find expression that will be used to locate each list item in R32021(and above).
        /// </summary>
        public const string R32021ListItemFindExpression = "class=~k-item";
    }
}
