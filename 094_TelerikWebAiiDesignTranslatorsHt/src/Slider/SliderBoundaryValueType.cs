/*
 * Declares the two slider boundaries, Minimum (0) and Maximum (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Slider
{
    public enum SliderBoundaryValueType
    {
        Minimum,
        Maximum
    }
}
