/*
 * Declares the two splitter dimensions, Width (0) and Height (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Splitter
{
    public enum SplitterDimensionType
    {
        Width,
        Height
    }
}
