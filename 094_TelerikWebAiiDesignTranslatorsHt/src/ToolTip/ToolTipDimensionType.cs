/*
 * Declares the two tooltip dimensions, Width (0) and Height (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.ToolTip
{
    public enum ToolTipDimensionType
    {
        Width,
        Height
    }
}
