/*
 * Declares two menu item scopes, Root (0) and All (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Menu
{
    public enum MenuItemType
    {
        Root,
        All
    }
}
