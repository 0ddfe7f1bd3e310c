/*
 * Declares four calendar selection kinds, Row through ViewSelector, distinct from the Grid
 * SelectionType.
 */
namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    public enum SelectionType
    {
        Row,
        Column,
        Multiple,
        ViewSelector
    }
}
