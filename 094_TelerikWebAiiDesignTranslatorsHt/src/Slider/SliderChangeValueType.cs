/*
 * Declares two slider change sizes, Small (0) and Large (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Slider
{
    public enum SliderChangeValueType
    {
        Small,
        Large
    }
}
