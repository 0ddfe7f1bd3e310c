/*
 * Chooses root, selected or all nodes; Root is zero and therefore the default.
 */
namespace Telerik.Web.UI.Translators.RadTreeView
{
    public enum TreeNodesType
    {
        Root,

        Selected,

        All
    }
}
