/*
 * Declares a two-way choice between Month (0) and Year (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    public enum MonthOrYear
    {
        Month,
        Year
    }
}
