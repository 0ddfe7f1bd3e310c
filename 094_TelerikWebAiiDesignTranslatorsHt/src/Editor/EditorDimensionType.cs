/*
 * Declares the two editor dimensions, Width (0) and Height (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    public enum EditorDimensionType
    {
        Width,
        Height
    }
}
