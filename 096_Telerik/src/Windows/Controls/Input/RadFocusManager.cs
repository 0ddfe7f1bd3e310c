using System.Windows;
using System.Windows.Input;

namespace Telerik.Windows.Controls.Input
{
    /// <summary>
    /// Focus events of the controls inside a focus scope, and whether a control takes part in it.
    /// </summary>
    public static class RadFocusManager
    {
        public static readonly RoutedEvent GotFocusEvent = EventManager.RegisterRoutedEvent("GotFocus", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RadFocusManager));
        public static readonly RoutedEvent LostFocusEvent = EventManager.RegisterRoutedEvent("LostFocus", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RadFocusManager));
        public static readonly DependencyProperty FocusableProperty = DependencyProperty.RegisterAttached("Focusable", typeof(bool), typeof(RadFocusManager), new PropertyMetadata(true));

        public static bool GetFocusable(DependencyObject element)
        {
            return (bool)element.GetValue(FocusableProperty);
        }

        public static void SetFocusable(DependencyObject element, bool value)
        {
            element.SetValue(FocusableProperty, value);
        }
    }
}

namespace Telerik.Windows.Controls
{
    using System.Windows;
    using System.Windows.Input;

    internal static class FocusManagerHelper
    {
        internal static bool IsKeyboardFocused(UIElement element)
        {
            return element != null && element.IsKeyboardFocused;
        }

        internal static bool IsKeyboardFocusWithin(UIElement element)
        {
            return element != null && element.IsKeyboardFocusWithin;
        }
    }

    internal static class KeyboardModifiers
    {
        internal static bool IsShiftDown
        {
            get { return (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift; }
        }

        internal static bool IsControlDown
        {
            get { return (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control; }
        }
    }
}
