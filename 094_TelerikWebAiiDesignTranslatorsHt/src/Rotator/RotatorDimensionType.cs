/*
 * Declares the two rotator dimensions, Width (0) and Height (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Rotator
{
    public enum RotatorDimensionType
    {
        Width,
        Height
    }
}
