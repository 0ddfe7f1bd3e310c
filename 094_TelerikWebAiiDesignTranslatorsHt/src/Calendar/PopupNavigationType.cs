/*
 * Declares seven popup navigation constants, from ClickOk at 0 to SelectYear at 6.
 */
namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    public enum PopupNavigationType
    {
        ClickOk,
        ClickCancel,
        ClickToday,
        NextYears,
        PreviousYears,
        SelectMonth,
        SelectYear
    }
}
