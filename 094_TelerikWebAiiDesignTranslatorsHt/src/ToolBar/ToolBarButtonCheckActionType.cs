/*
 * Declares two toolbar button check actions, Check (0) and UNCheck (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.ToolBar
{
    public enum ToolBarButtonCheckActionType
    {
        Check,
        UNCheck
    }
}
