/*
 * Holds the list view key and its class prefix, which ends in an underscore.
 */
namespace Telerik.WebAii.Controls.Html
{
    #region RadListView constants

    public static class ListViewConstants
    {
        public const string CssRadListView = "RadListView_";
        public const string ListViewKey = "RadListView";
    }

    #endregion
}
