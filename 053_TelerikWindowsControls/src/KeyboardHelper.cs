/*
 * Reads the Control, Shift and Alt modifier state from Keyboard.Modifiers at the moment each
 * property is read.
 */
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    internal static class KeyboardHelper
    {
        public static bool IsControl
        {
            get
            {
                // The mask test checks only this one flag, so the result is true even when other
                // modifiers are held as well.
                return (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
            }
        }

        public static bool IsShift
        {
            get
            {
                return (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;
            }
        }

        public static bool IsAlt
        {
            get
            {
                return (Keyboard.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt;
            }
        }

        public static void GetMetaKeyState(out bool ctrl, out bool shift)
        {
            ctrl = IsControl;
            shift = IsShift;
        }

        /// <summary>
        /// Each flag is a separate query of Keyboard.Modifiers, not one captured snapshot.
        /// </summary>
        public static void GetMetaKeyState(out bool ctrl, out bool shift, out bool alt)
        {
            GetMetaKeyState(out ctrl, out shift);
            alt = IsAlt;
        }
    }
}
