/*
 * Declares two pager state kinds on one line, PageCount (0) and PageSize (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Common
{
    public enum PagerStateType
    {
        PageCount, PageSize
    }
}
