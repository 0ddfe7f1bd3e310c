/*
 * Names five node states; Enabled is zero and therefore the default.
 */
namespace Telerik.Web.UI.Translators.RadTreeView
{
    public enum TreeNodeState
    {
        Enabled,

        Visible,

        Selected,

        Expanded,

        Checked
    }
}
