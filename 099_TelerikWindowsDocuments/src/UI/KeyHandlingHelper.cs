/*
 * Static checks that combine a pressed key with the modifier state at call time: plain or Shift
 * Tab, unmodified Escape, and whether the key is a left or right Shift, Alt or Ctrl.
 */
using System.Windows.Input;

namespace Telerik.Windows.Documents.UI
{
    internal static class KeyHandlingHelper
    {
        public static bool IsTabNavigationCombination(Key key)
        {
            // Modifiers are compared by equality, not as flags, so Ctrl+Tab or Shift+Ctrl+Tab
            // return false.
            return key == Key.Tab && (Keyboard.Modifiers == ModifierKeys.Shift || Keyboard.Modifiers == ModifierKeys.None);
        }

        public static bool IsSelectionClearCombination(Key key)
        {
            return key == Key.Escape && Keyboard.Modifiers == ModifierKeys.None;
        }

        public static bool IsControlOrAltOrShift(Key key)
        {
            return key == Key.LeftShift || key == Key.RightShift ||
                 key == Key.LeftAlt || key == Key.RightAlt ||
                 key == Key.LeftCtrl || key == Key.RightCtrl;
        }
    }
}
