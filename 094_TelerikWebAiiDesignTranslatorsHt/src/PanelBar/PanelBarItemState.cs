/*
 * Declares six panel bar item states, Expanded at 0 through Scrollable at 5.
 */
namespace Telerik.WebAii.Design.Translators.Html.PanelBar
{
    public enum PanelBarItemState
    {
        Expanded,
        Enabled,
        Focused,
        Selected,
        Visible,
        Scrollable
    }
}
