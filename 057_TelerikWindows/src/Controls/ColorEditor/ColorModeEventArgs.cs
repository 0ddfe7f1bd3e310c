/*
 * Routed event arguments for a color mode change, holding the previous and the new ColorMode. Both
 * values are fixed by the constructor and cannot be changed afterwards.
 */
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ColorEditor;

namespace Telerik.Windows.Controls.ColorEditor
{
    public class ColorModeEventArgs : RadRoutedEventArgs
    {
        public ColorModeEventArgs(ColorMode oldValue, ColorMode newValue, object source, RoutedEvent routedEvent)
            : base(routedEvent, source)
        {
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }

        public ColorMode OldValue { get; private set; }
        public ColorMode NewValue { get; private set; }

    }
}
