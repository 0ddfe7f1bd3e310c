using System;
using System.Windows.Forms;

namespace ArtOfTest.Common.Win32
{
    /// <summary>
    /// Turns the keyboard messages of a window into KeyDown, KeyPress and KeyUp events.
    /// </summary>
    internal class KeyboardMessageProcessor
    {
        public event KeyEventHandler KeyDown;
        public event KeyPressEventHandler KeyPress;
        public event KeyEventHandler KeyUp;

        public void ProcessMessage(Message m)
        {
            switch ((NativeMethods.WindowsMessages)m.Msg)
            {
                case NativeMethods.WindowsMessages.WM_KEYDOWN:
                case NativeMethods.WindowsMessages.WM_SYSKEYDOWN:
                    if (KeyDown != null) KeyDown(this, new KeyEventArgs(KeyData(m)));
                    break;
                case NativeMethods.WindowsMessages.WM_KEYUP:
                case NativeMethods.WindowsMessages.WM_SYSKEYUP:
                    if (KeyUp != null) KeyUp(this, new KeyEventArgs(KeyData(m)));
                    break;
                case NativeMethods.WindowsMessages.WM_CHAR:
                case NativeMethods.WindowsMessages.WM_SYSCHAR:
                    if (KeyPress != null) KeyPress(this, new KeyPressEventArgs((char)m.WParam.ToInt32()));
                    break;
            }
        }

        private static Keys KeyData(Message m)
        {
            return (Keys)(m.WParam.ToInt32() & (int)Keys.KeyCode) | Control.ModifierKeys;
        }
    }
}
