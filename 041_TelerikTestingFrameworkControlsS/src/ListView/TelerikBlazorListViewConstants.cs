namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.ListView
{
    /// <summary>
    /// Common constants related to TelerikBlazorListView.
    /// </summary>
    public static class TelerikBlazorListViewConstants
    {
        /// <summary>
        /// TelerikBlazorListView Name.
        /// </summary>
        public const string Name = nameof(TelerikBlazorListView);

        /// <summary>
        /// TelerikBlazorListView content class.
        /// </summary>
        public const string ListViewContentClass = "k-listview-content";

        /// <summary>
        /// TelerikBlazorListView card class.
        /// </summary>
        public const string ListViewCardClass = "k-card";

        /// <summary>
        /// TelerikBlazorListView find expression
        /// </summary>
        public static string[] ListViewFindExpression = new[] { "class=~k-listview", "class=~telerik-blazor", "class=!pager" };

        /// <summary>
        /// TelerikBlazorListView find expression
        /// </summary>
        public static string[] R32021ListViewFindExpression = new[] { "class=~k-listview",  "class=~k-widget", "class=~telerik-blazor", "class=!pager" };
    }
}
