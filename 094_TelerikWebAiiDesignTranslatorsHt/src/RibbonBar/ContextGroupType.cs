/*
 * Declares two context group scopes, All (0) and Active (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.RibbonBar
{
    public enum ContextGroupType
    {
        All,
        Active
    }
}
