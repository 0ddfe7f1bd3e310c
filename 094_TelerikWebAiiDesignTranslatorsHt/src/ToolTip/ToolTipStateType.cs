/*
 * Declares two tooltip states, Visible (0) and Modal (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.ToolTip
{
    public enum ToolTipStateType
    {
        Visible,
        Modal
    }
}
