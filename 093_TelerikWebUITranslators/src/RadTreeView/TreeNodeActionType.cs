/*
 * Lists seven tree node actions, from expand and collapse to showing a context menu.
 */
namespace Telerik.Web.UI.Translators.RadTreeView
{
    public enum TreeNodeActionType
    {
        Expand,

        Collapse,

        Select,

        Click,

        Check,

        Uncheck,
        
        ShowContextMenu
    }
}
