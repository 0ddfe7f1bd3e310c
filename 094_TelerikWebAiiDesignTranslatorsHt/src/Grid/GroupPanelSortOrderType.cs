/*
 * Declares the two group panel sort orders, Ascending (0) and Descending (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public enum GroupPanelSortOrderType
    {
        Ascending,
        Descending
    }
}
