/*
 * A list of color mode wrappers that construction fills with RGB, HSL, HSV and System, in that
 * order. Each entry stores the mode's integer value.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Controls.ColorEditor.Mode
{
    public class ColorModeCollection : List<ColorModeWrapper>
    {
        public ColorModeCollection()
        {
            this.Add(new ColorModeWrapper() { EnumValue = (int)ColorMode.RGB });
            this.Add(new ColorModeWrapper() { EnumValue = (int)ColorMode.HSL });
            this.Add(new ColorModeWrapper() { EnumValue = (int)ColorMode.HSV });
            this.Add(new ColorModeWrapper() { EnumValue = (int)ColorMode.System });
        }
    }
}
