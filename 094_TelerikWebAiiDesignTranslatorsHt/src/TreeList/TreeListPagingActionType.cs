/*
 * Declares eight tree list paging actions, FirstPage through LastPage, then PageNumber (6) and
 * None (7).
 */
namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    public enum TreeListPagingActionType
    {
        FirstPage,
        PreviousPages,
        PreviousPage,
        NextPage,
        NextPages,
        LastPage,
        PageNumber,
        None
    }
}
