/*
 * Declares six pane dimensions, Width and Height, then the Min and Max bounds.
 */
namespace Telerik.WebAii.Design.Translators.Html.Splitter
{
    public enum RadPaneDimensionType
    {
        Width,
        Height,
        MinHeight,
        MinWidth,
        MaxHeight,
        MaxWidth
    }
}
