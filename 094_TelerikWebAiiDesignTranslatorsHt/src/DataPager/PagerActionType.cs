/*
 * Declares eight pager actions, NextPreviousGo at 0 through PreviousPages at 7.
 */
namespace Telerik.WebAii.Design.Translators.Html.DataPager
{
    public enum PagerActionType
    {
        NextPreviousGo,
        Next,
        Prev,
        First,
        Last,
        NumberPart,
        NextPages,
        PreviousPages
    }
}
