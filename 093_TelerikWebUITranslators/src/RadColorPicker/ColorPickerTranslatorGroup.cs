/*
 * Groups the color picker translators under one icon. IdentifyIcon returns the ColorPicker
 * resource image, and LoadLocators adds the translators for the picker itself, its palette and its
 * icon.
 */
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using System.Drawing;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadColorPicker
{
    public class ColorPickerTranslatorGroup : RadTranslatorGroup
    {
        public override System.Drawing.Image IdentifyIcon
        {
            get
            {
                return Resources.ColorPicker;
            }
        }

        public override void LoadLocators()
        {
            this.Translators.Add(new ColorPickerTranslator());
            this.Translators.Add(new PaletteTranslator());
            this.Translators.Add(new ColorPickerIconTranslator());
        }
    }
}
