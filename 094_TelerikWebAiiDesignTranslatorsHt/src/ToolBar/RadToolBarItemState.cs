/*
 * Declares three toolbar item states, Enabled, Focused and Visible, valued 0 to 2.
 */
namespace Telerik.WebAii.Design.Translators.Html.ToolBar
{
    public enum RadToolBarItemState
    {
        Enabled,
        Focused,
        Visible
    }
}
