/*
 * Names the slider orientations; Horizontal is zero and therefore the default.
 */
namespace Telerik.Web.UI.Translators.RadSlider
{
    public enum SliderOrientation
    {
        Horizontal,

        Vertical
    }
}
