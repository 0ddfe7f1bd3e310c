/*
 * Declares two panel item scopes, Root (0) and All (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.PanelBar
{
    public enum PanelItemType
    {
        Root,
        All
    }
}
