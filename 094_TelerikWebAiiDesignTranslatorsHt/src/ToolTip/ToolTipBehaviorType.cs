/*
 * Declares two tooltip behaviors, ShowCallout (0) and MouseTrailing (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.ToolTip
{
    public enum ToolTipBehaviorType
    {
        ShowCallout,
        MouseTrailing
    }
}
