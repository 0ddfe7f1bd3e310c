/*
 * Declares three tooltip delays, ShowDelay, HideDelay and AutoCloseDelay, valued 0 to 2.
 */
namespace Telerik.WebAii.Design.Translators.Html.ToolTip
{
    public enum ToolTipDelayType
    {
        ShowDelay,
        HideDelay,
        AutoCloseDelay
    }
}
