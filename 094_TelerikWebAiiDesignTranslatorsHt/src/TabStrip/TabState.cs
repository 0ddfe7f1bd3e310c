/*
 * Declares three tab states, Enabled, Selected and Visible, valued 0 to 2.
 */
namespace Telerik.WebAii.Design.Translators.Html.TabStrip
{
    public enum TabState
    {
        Enabled,
        Selected,
        Visible
    }
}
