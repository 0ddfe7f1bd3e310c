/*
 * Gives this resource-provider control a default style key equal to its own type, then swaps in a
 * theme-specific key when the StyleManager is enabled. The theme assigned to the instance then
 * picks which default style applies.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.MarkupExtensions
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class DocumentsResourceProvider : ResourceProvider
    {
        static DocumentsResourceProvider()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DocumentsResourceProvider), new FrameworkPropertyMetadata(typeof(DocumentsResourceProvider)));
        }

        /// <summary>
        /// Sets the default style key.
        /// </summary>
        protected override void SetDefaultStyleKey()
        {
            // When StyleManager is disabled, the type key registered in the static constructor
            // stays in effect.
            if (StyleManager.IsEnabled)
            {
                object themeKey = ThemeResourceKey.GetDefaultStyleKey(StyleManager.GetTheme(this), typeof(DocumentsResourceProvider));
                this.SetValue(FrameworkElement.DefaultStyleKeyProperty, themeKey);
            }
        }
    }
}
