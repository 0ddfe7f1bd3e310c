/*
 * Names the grid expand and collapse actions; Expand is zero and therefore the default.
 */
namespace Telerik.Web.UI.Translators.RadGrid
{
    public enum ExpandCollapseActionType
    {
        Expand,

        Collapse
    }
}
