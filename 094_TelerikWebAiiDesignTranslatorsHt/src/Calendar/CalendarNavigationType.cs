/*
 * Declares five navigation constants, Next through OpenFastNavigation, numbered 0 to 4.
 */
namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    public enum CalendarNavigationType
    {
        Next,
        FastNext,
        Previous,
        FastPrevious,
        OpenFastNavigation
    }
}
