/*
 * Declares eight grid paging actions, FirstPage through LastPage, then PageNumber (6) and None
 * (7).
 */
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public enum GridPagingActionType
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
