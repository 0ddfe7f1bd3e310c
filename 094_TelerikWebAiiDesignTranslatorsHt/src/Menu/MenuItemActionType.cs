/*
 * Declares five menu item actions, Click at 0 through Navigate at 4.
 */
namespace Telerik.WebAii.Design.Translators.Html.Menu
{
    public enum MenuItemActionType
    {
        Click,
        Open,
        Close,
        Focus,
        Navigate
    }
}
