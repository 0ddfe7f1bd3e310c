/*
 * Holds the keys and CSS class names for the color picker, its icon and palette, its color boxes,
 * and the selected and empty color markers.
 */
namespace Telerik.WebAii.Controls.Html
{
    public static class ColorPickerConstants
    {

        public const string PaletteKey = "ColorPickerPalette";
        public const string IconKey = "ColorPickerIcon";
        public const string CssColorPicker = "RadColorPicker";
        public const string CssColorPickerIcon = "rcpIcon";
        public const string CssColorPickerPalette = "rcpPalette";
        public const string CssSelectedColor = "rcpSelectedColor";
        public const string CssColorBox = "rcpColorBox";
        public const string CssEmptyColor = "rcpEmptyColor";
    }
}
