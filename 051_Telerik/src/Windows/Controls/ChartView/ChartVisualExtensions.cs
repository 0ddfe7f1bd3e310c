using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Moves the chart's visuals between the canvases of its templates.
    /// </summary>
    internal static class ChartVisualExtensions
    {
        /// <summary>
        /// Takes the element out of the panel that holds it, so another canvas can take it in.
        /// </summary>
        internal static T DisconnectIfChildOfAnotherCanvas<T>(this T element) where T : UIElement
        {
            FrameworkElement frameworkElement = element as FrameworkElement;
            Panel parent = frameworkElement == null ? null : frameworkElement.Parent as Panel;
            if (parent != null)
            {
                parent.Children.Remove(element);
            }

            return element;
        }

        /// <summary>
        /// Moves the elements of type T from the canvas of an earlier template onto this one.
        /// </summary>
        internal static void TransferPreviouslyAttachedPresenters<T>(this Canvas canvas, List<UIElement> elements) where T : UIElement
        {
            foreach (UIElement element in elements)
            {
                if (element is T)
                {
                    canvas.Children.Add(element.DisconnectIfChildOfAnotherCanvas());
                }
            }
        }
    }

    /// <summary>
    /// The colours of the highlighted ("Selected") variants of the predefined palettes.
    /// </summary>
    internal static class ChartPaletteEntriesColorConverter
    {
        private const double HighlightFactor = 0.8;

        /// <summary>
        /// The colour given in XAML text, a fifth darker; its opacity is kept.
        /// </summary>
        internal static System.Windows.Media.Color Convert(string color)
        {
            System.Windows.Media.Color value = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(color);
            return System.Windows.Media.Color.FromArgb(value.A, (byte)(value.R * HighlightFactor), (byte)(value.G * HighlightFactor), (byte)(value.B * HighlightFactor));
        }
    }
}
