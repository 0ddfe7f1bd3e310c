/*
 * Declares the two grid expand actions, Expand (0) and Collapse (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public enum ExpandCollapseActionType
    {
        Expand,
        Collapse
    }
}
