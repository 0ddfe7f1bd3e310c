/*
 * String constants naming the parts of a color picker: its popup, color button, toggle button,
 * palette header button, three palettes, and the text blocks heading the main and standard
 * palettes.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public static class ColorPickerElementNames
    {
        public const string PopupName = "PART_Popup";
        public const string ColorButtonName = "ButtonPart";
        public const string ToggleButtonName  = "ToggleButtonElement";
        /// <summary>
        /// A second name for the toggle button, with a different value from ToggleButtonName.
        /// </summary>
        public const string ToggleButtonNameNew  = "DropDownPart";
        public const string SelectorPaletteHeaderButtonName = "PaletteHeader";
        public const string HeaderPaletteName = "HeaderPalette";
        public const string MainPaletteName = "MainPalette";
        public const string StandardPaletteName = "StandartPalette";
        public const string MainPaletteHeaderTextBlockName = "mainPaletteHeader";
        public const string StandardPaletteHeaderTextBlockName = "standardPaletteHeader";
    }
}
