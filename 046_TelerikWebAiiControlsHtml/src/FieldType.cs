/*
 * Enumerates six field kinds, numbered 0 to 5 in declaration order.
 */
namespace Telerik.WebAii.Controls.Html
{
    public enum FieldType
    {
        AllVisible,
        Aggregate,
        Column,
        Row,
        Hidden,
        Filter
    }
}
