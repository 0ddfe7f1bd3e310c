/*
 * Declares five panel bar item actions, Expand at 0 through Navigate at 4.
 */
namespace Telerik.WebAii.Design.Translators.Html.PanelBar
{
    public enum PanelBarItemActionType
    {
        Expand,
        Collapse,
        Select,
        Focus,
        Navigate
    }
}
