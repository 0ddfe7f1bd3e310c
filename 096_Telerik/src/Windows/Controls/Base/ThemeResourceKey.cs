using System;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Keys of the theme resources of the suite's controls.
    /// </summary>
    public static class ThemeResourceKey
    {
        /// <summary>
        /// The default style key of a control in a theme: the control type, under which the theme's resources (merged
        /// into the element by StyleManager.SetTheme, or the application's) hold its style.
        /// </summary>
        public static object GetDefaultStyleKey(Theme theme, Type elementType)
        {
            return elementType;
        }
    }
}
