using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Win32
{
    /// <summary>
    /// The keyboard of Desktop: key presses and typed text (sent to the desktop through
    /// user32).
    /// </summary>
    public class KeyBoard
    {
        protected readonly Desktop _desktop;

        internal KeyBoard(Desktop desktop)
        {
            _desktop = desktop;
            KeyDownDelay = 10;
        }

        /// <summary>
        /// Milliseconds a key stays down.
        /// </summary>
        public int KeyDownDelay { get; set; }

        /// <summary>
        /// The keys that a key combination names as the Windows Forms keys converter writes it,
        /// e.g. "Ctrl+F" or "Shift+Tab".
        /// </summary>
        public static Keys KeysFromString(string keys)
        {
            return (Keys)new KeysConverter().ConvertFromInvariantString(keys);
        }

        public void KeyDown(Keys key)
        {
            PressOrReleaseKey(key, false);
        }

        public void KeyUp(Keys key)
        {
            PressOrReleaseKey(key, true);
        }

        public void KeyPress(Keys key)
        {
            KeyPress(key, KeyDownDelay);
        }

        /// <summary>
        /// Presses the key repeatCount times, each time held for holdTime.
        /// </summary>
        public void KeyPress(Keys key, int holdTime, int repeatCount)
        {
            for (int i = 0; i < repeatCount; i++)
            {
                KeyPress(key, holdTime);
            }
        }

        /// <summary>
        /// Presses the key (with its Shift/Control/Alt modifiers) and releases it after holdTime.
        /// </summary>
        public void KeyPress(Keys key, int holdTime)
        {
            Keys[] modifiers = { Keys.ShiftKey, Keys.ControlKey, Keys.Menu };
            Keys[] flags = { Keys.Shift, Keys.Control, Keys.Alt };
            for (int i = 0; i < flags.Length; i++)
            {
                if ((key & flags[i]) != 0)
                {
                    PressOrReleaseKey(modifiers[i], false);
                }
            }
            PressOrReleaseKey(key, false);
            Thread.Sleep(holdTime);
            PressOrReleaseKey(key, true);
            for (int i = flags.Length - 1; i >= 0; i--)
            {
                if ((key & flags[i]) != 0)
                {
                    PressOrReleaseKey(modifiers[i], true);
                }
            }
        }

        public void TypeText(string text)
        {
            TypeText(text, KeyDownDelay);
        }

        public void TypeText(string text, int delayBetweenKeypresses)
        {
            TypeTextUnicodeInt(text, delayBetweenKeypresses, KeyDownDelay);
        }

        /// <summary>
        /// Types the text, holding each key holdTime milliseconds. The keys are sent as Unicode
        /// characters, which also covers supportUnicode false.
        /// </summary>
        public void TypeText(string text, int delayBetweenKeypresses, int holdTime, bool supportUnicode = true)
        {
            TypeTextUnicodeInt(text, delayBetweenKeypresses, holdTime);
        }

        /// <summary>
        /// Sends one key down or up; modifier flags on the key are ignored here.
        /// </summary>
        protected virtual void PressOrReleaseKey(Keys key, bool release = false)
        {
            byte vk = (byte)(key & Keys.KeyCode);
            keybd_event(vk, 0, release ? KeyUpFlag : 0, UIntPtr.Zero);
        }

        /// <summary>
        /// Types each character as a unicode key press.
        /// </summary>
        protected virtual void TypeTextUnicodeInt(string text, int delayBetweenKeypresses, int keyHoldTime)
        {
            foreach (char c in text)
            {
                Thread.Sleep(delayBetweenKeypresses);
                SendUnicode(c, false);
                Thread.Sleep(keyHoldTime);
                SendUnicode(c, true);
            }
            _desktop.AutoRefreshDomIfNeeded();
        }

        /// <summary>
        /// Types text without unicode input (key codes); the same as unicode typing unless a
        /// keyboard overrides it.
        /// </summary>
        protected virtual void TypeTextNU(string text, int delayBetweenKeypresses, int keyHoldTime)
        {
            TypeTextUnicodeInt(text, delayBetweenKeypresses, keyHoldTime);
        }

        private static void SendUnicode(char c, bool release)
        {
            INPUT input = new INPUT();
            input.type = 1;
            input.ki.wScan = c;
            input.ki.dwFlags = UnicodeFlag | (release ? KeyUpFlag : 0);
            SendInput(1, new INPUT[] { input }, Marshal.SizeOf(typeof(INPUT)));
        }

        private const int KeyUpFlag = 0x0002;
        private const int UnicodeFlag = 0x0004;

        [StructLayout(LayoutKind.Sequential)]
        private struct KEYBDINPUT
        {
            public ushort wVk;
            public ushort wScan;
            public int dwFlags;
            public int time;
            public IntPtr dwExtraInfo;
        }

        /// <summary>
        /// The padding makes the size that of the mouse input, the largest of the union.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct INPUT
        {
            public int type;
            public KEYBDINPUT ki;
            public int padding1;
            public int padding2;
        }

        [DllImport("user32.dll")]
        private static extern void keybd_event(byte bVk, byte bScan, int dwFlags, UIntPtr dwExtraInfo);

        [DllImport("user32.dll")]
        private static extern uint SendInput(uint nInputs, INPUT[] pInputs, int cbSize);
    }
}
