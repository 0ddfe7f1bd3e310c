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

        /// <summary>
        /// The focused element of the element's focus scope, else the keyboard's.
        /// </summary>
        internal static IInputElement GetFocusedElement(DependencyObject element)
        {
            DependencyObject scope = FocusManager.GetFocusScope(element);
            return scope != null ? FocusManager.GetFocusedElement(scope) : Keyboard.FocusedElement;
        }
    }

    internal static class KeyboardModifiers
    {
        /// <summary>
        /// Reads the pressed modifier keys (the keyboard's unless a control sets its own reader).
        /// </summary>
        internal static System.Func<ModifierKeys> ModifierKeysFunc { get; set; }

        private static ModifierKeys Modifiers
        {
            get { return ModifierKeysFunc != null ? ModifierKeysFunc() : Keyboard.Modifiers; }
        }

        internal static bool IsShiftDown
        {
            get { return (Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift; }
        }

        internal static bool IsControlDown
        {
            get { return (Modifiers & ModifierKeys.Control) == ModifierKeys.Control; }
        }

        /// <summary>
        /// Whether the key that adds to a selection (Control) is down.
        /// </summary>
        internal static bool IsShortcutKeyDown
        {
            get { return IsControlDown; }
        }
    }
}
