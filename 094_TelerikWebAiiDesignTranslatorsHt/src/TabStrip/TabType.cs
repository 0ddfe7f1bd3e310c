/*
 * Declares two tab scopes, Root (0) and All (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.TabStrip
{
    public enum TabType
    {
        Root,
        All
    }
}
