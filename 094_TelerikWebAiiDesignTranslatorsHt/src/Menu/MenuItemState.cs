/*
 * Declares five menu item states, Visible at 0 through Selected at 4.
 */
namespace Telerik.WebAii.Design.Translators.Html.Menu
{
    public enum MenuItemState
    {
        Visible,
        Opened,
        Enabled,
        Focused,
        Selected
    }
}
