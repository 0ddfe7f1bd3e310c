/*
 * Declares three count kinds, Column, Row and Month, valued 0 to 2.
 */
namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    public enum CountType
    {
        Column,
        Row,
        Month
    }
}
