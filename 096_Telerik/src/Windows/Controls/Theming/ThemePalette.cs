using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Base of the theme palettes: registers their colour, size and font properties, and keeps
    /// each palette's resource dictionary in step when one of them changes.
    /// </summary>
    public abstract class ThemePalette : DependencyObject
    {
        internal abstract void OnResourcePropertyChanged(DependencyPropertyChangedEventArgs e);

        internal abstract void FreezeOverride();

        internal bool IsFrozen { get; private set; }

        internal static DependencyProperty RegisterColor<T>(string name, long color) where T : ThemePalette
        {
            return DependencyProperty.Register(name, typeof(Color), typeof(T), new PropertyMetadata(ColorFromLongValue(color), OnPalettePropertyChanged));
        }

        internal static DependencyProperty RegisterMasterDynamicColor<T>(string name, long color, PropertyChangedCallback callback) where T : ThemePalette
        {
            // The callback refreshes the resources itself after updating the dependent colours.
            return DependencyProperty.Register(name, typeof(Color), typeof(T), new PropertyMetadata(ColorFromLongValue(color), callback));
        }

        internal static DependencyProperty RegisterDouble<T>(string name, double value) where T : ThemePalette
        {
            return DependencyProperty.Register(name, typeof(double), typeof(T), new PropertyMetadata(value, OnPalettePropertyChanged));
        }

        internal static DependencyProperty RegisterCornerRadius<T>(string name, double topLeft, double topRight, double bottomRight, double bottomLeft) where T : ThemePalette
        {
            return DependencyProperty.Register(name, typeof(CornerRadius), typeof(T), new PropertyMetadata(new CornerRadius(topLeft, topRight, bottomRight, bottomLeft), OnPalettePropertyChanged));
        }

        internal static DependencyProperty RegisterDynamicCornerRadius<T>(string name, double topLeft, double topRight, double bottomRight, double bottomLeft) where T : ThemePalette
        {
            return RegisterCornerRadius<T>(name, topLeft, topRight, bottomRight, bottomLeft);
        }

        internal static DependencyProperty RegisterFontFamily<T>(string name, string familyName) where T : ThemePalette
        {
            return DependencyProperty.Register(name, typeof(FontFamily), typeof(T), new PropertyMetadata(new FontFamily(familyName), OnPalettePropertyChanged));
        }

        internal static DependencyProperty RegisterExternalFontFamily<T>(string name, string familyName, Uri baseUri) where T : ThemePalette
        {
            return DependencyProperty.Register(name, typeof(FontFamily), typeof(T), new PropertyMetadata(new FontFamily(baseUri, familyName), OnPalettePropertyChanged));
        }

        private static void OnPalettePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ThemePalette palette = d as ThemePalette;
            if (palette != null)
            {
                palette.OnResourcePropertyChanged(e);
            }
        }

        /// <summary>
        /// Handler of the palettes' IsFreezable attached properties: setting it on an element freezes
        /// the palette, which then serves all threads.
        /// </summary>
        internal static void OnIsFreezableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e, DependencyProperty isFrozenProperty, ThemePalette palette)
        {
            if ((bool)e.NewValue && palette != null && !(bool)palette.GetValue(isFrozenProperty))
            {
                palette.FreezeOverride();
            }
        }

        /// <summary>
        /// Handler of the palettes' private IsFrozen properties.
        /// </summary>
        internal static void OnIsFrozenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ThemePalette palette = d as ThemePalette;
            if (palette != null)
            {
                palette.IsFrozen = (bool)e.NewValue;
            }
        }

        internal static Color ColorFromLongValue(long value)
        {
            return Color.FromArgb((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
        }

        internal static Color TransformAlpha(Color color, byte alpha)
        {
            return Color.FromArgb(alpha, color.R, color.G, color.B);
        }

        /// <summary>
        /// The opaque colour that a translucent colour shows over the background.
        /// </summary>
        internal static Color RgbFromArgbAndBackgroundColor(Color color, Color background)
        {
            double alpha = color.A / 255.0;
            Func<byte, byte, byte> blend = (c, b) => (byte)Math.Round((c * alpha) + (b * (1 - alpha)));
            return Color.FromRgb(blend(color.R, background.R), blend(color.G, background.G), blend(color.B, background.B));
        }

        internal static void FreezeAndSetResource(ResourceDictionary dictionary, object key, object value)
        {
            Freezable freezable = value as Freezable;
            if (freezable != null && freezable.CanFreeze)
            {
                freezable.Freeze();
            }
            dictionary[key] = value;
        }
    }

    /// <summary>
    /// Markup extension that looks up a theme resource by its key, dynamically, so that the brushes
    /// a palette rewrites reach the elements that use them.
    /// </summary>
    [MarkupExtensionReturnType(typeof(object))]
    public abstract class ThemeResourceExtension<TResourceKey> : DynamicResourceExtension
    {
    }
}
