/*
 * Routed event arguments that carry the color involved in a color change, set once at construction
 * and read-only afterwards.
 */
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls;
namespace Telerik.Windows.Controls.ColorEditor
{
    public class ColorChangeEventArgs : RadRoutedEventArgs
    {
        public ColorChangeEventArgs(object source, RoutedEvent routedEvent, Color color)
            : base(routedEvent, source)
        {
            this.Color = color;
        }

        public Color Color { get; private set; }
    }
}
