/*
 * Declares the two range ends, Min (0) and Max (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    public enum RangeDateType
    {
        Min,
        Max
    }
}
