/*
 * Holds the CSS class names for the color picker and its palette parts, the title text of the
 * no-color element, and a two-value enum for showing or hiding the palette.
 */
namespace Telerik.Web.UI.Translators.RadColorPicker
{
    public static class ColorPickerConstants
    {
        #region Css Styles

        public const string CssColorPicker = "radcolorpicker";

        public const string CssColorPickerIcon = "icon";

        public const string CssColorPickerPalette = "palette";

        public const string CssSelectedColor = "selectedcolor";
        
        public const string CssColorBox = "colorbox";

        #endregion

        public const string NoColorElementTitle = "No Color";
    }

    public enum ShowHidePaletteActionType
    {
        Show,
        Hide
    }
}
