namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.List
{
    /// <summary>
    /// Common constants related to TelerikBlazorList.
    /// </summary>
    public static class TelerikBlazorListConstants
    {
        /// <summary>
        /// TelerikBlazorList Name.
        /// </summary>
        public const string Name = nameof(TelerikBlazorList);

        /// <summary>
        /// CSS class for the scroller for the list items.
        /// </summary>
        public const string ListScrollerFindExpression = "class=~k-list-scroller";

        /// <summary>
        /// TelerikBlazorList item CSS Class.
        /// </summary>
        public const string ListItemFindExpression = "class=~k-list-item";
        /// <summary>
        /// CSS class for selected item on TelerikBlazorList.
        /// </summary>
        public const string CssListItemSelected = "k-selected";

        /// <summary>
        /// The default combobox Item CSS Class.
        /// </summary>
        public const string ListOptionFindExpression = "class=~k-list-optionlabel";


        /// <summary>
        /// R3 2021 TelerikBlazorList item CSS Class.
        /// </summary>
        public const string R32021ListItemFindExpression = "class=~k-item";
        /// <summary>
        /// R3 2021 CSS class for selected item on TelerikBlazorList.
        /// </summary>
        public const string R32021CssListItemSelected = "k-state-selected";

        /// <summary>
        /// TelerikBlazorList find expression
        /// </summary>
        public static string[] ListFindExpression = new[] { "class=~k-popup", "class=~k-list-container" };

        /// <summary>
        /// TelerikBlazorList find expression for the main TelerikBlazorValueList component.
        /// </summary>
        public static string[] ListHierarchyConstraint = new[] { "class=~telerik-blazor", "class=~k-animation-container" };

        /// <summary>
        /// R3 2021 TelerikBlazorList find expression.
        /// </summary>
        public static string[] R32021ListFindExpression = new[] { "class=~k-popup", "class=~k-reset" };
    }
}
