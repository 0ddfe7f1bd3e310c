/*
 * Declares tree list Expand (0) and Collapse (1), separate from the Grid enum.
 */
namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    public enum ExpandCollapseActionType
    {
        Expand,
        Collapse
    }
}
