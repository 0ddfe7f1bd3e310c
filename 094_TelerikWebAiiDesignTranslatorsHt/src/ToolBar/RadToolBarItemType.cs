/*
 * Declares two toolbar item scopes, Root (0) and All (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.ToolBar
{
    public enum RadToolBarItemType
    {
        Root,
        All
    }
}
