/*
 * Defines a themed control that takes no tab focus and marks a drop position. The static
 * constructor overrides the DefaultStyleKey metadata for the type, and OnInitialized registers the
 * type as the StyleManager default style key. SetDefaultStyleKey looks up a theme-specific key
 * from the element's current theme.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Documents.UI
{
    public class DropPositionMarker : Control
    {
        internal virtual void SetDefaultStyleKey()
        {
            Theme theme = StyleManager.GetTheme(this);
            this.DefaultStyleKey = ThemeResourceKey.GetDefaultStyleKey(theme, typeof(DropPositionMarker));
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(DropPositionMarker));
        }

        static DropPositionMarker()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DropPositionMarker), new FrameworkPropertyMetadata(typeof(DropPositionMarker)));
        }

        public DropPositionMarker()
        {
            this.IsTabStop = false;
        }
    }
}
