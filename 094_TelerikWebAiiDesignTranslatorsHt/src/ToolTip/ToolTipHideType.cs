/*
 * Declares two tooltip hide kinds, Hide (0) and Close (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.ToolTip
{
    public enum ToolTipHideType
    {
        Hide,
        Close
    }
}
