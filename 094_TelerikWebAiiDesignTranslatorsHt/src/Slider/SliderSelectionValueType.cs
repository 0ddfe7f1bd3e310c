/*
 * Declares the two slider selection ends, Start (0) and End (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Slider
{
    public enum SliderSelectionValueType
    {
        Start,
        End
    }
}
