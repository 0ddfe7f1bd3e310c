using System;
using System.Runtime.InteropServices;
using ArtOfTest.Common.Win32;

namespace ArtOfTest.WebAii.Win32
{
    /// <summary>
    /// A push button among the child windows of a native dialog, found by its control ID or its
    /// caption, and clicked with the BM_CLICK message (Windows only).
    /// </summary>
    public class Button : Window
    {
        private const uint BM_CLICK = 0x00F5;

        /// <summary>
        /// The button with the control ID among the dialog's children.
        /// </summary>
        public Button(HWND parent, int controlId)
            : base(GetDlgItem(parent, controlId))
        {
        }

        public Button(Window parent, int controlId)
            : this((HWND)parent.Handle, controlId)
        {
        }

        /// <summary>
        /// The button whose caption is the text (the whole caption).
        /// </summary>
        public Button(HWND parent, string caption)
            : this(new Window(parent), caption, false)
        {
        }

        /// <summary>
        /// The button whose caption is the text, or contains it with partialCaption; the first of
        /// the dialog's child windows that matches.
        /// </summary>
        public Button(Window parent, string caption, bool partialCaption)
            : base(FindByCaption(parent, caption, partialCaption))
        {
        }

        /// <summary>
        /// Clicks the button; a button that wasn't found throws.
        /// </summary>
        public void Click()
        {
            if (Handle == IntPtr.Zero)
            {
                throw new InvalidOperationException("The button was not found in the dialog.");
            }
            SendMessage(Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
        }

        private static IntPtr FindByCaption(Window parent, string caption, bool partialCaption)
        {
            foreach (Window child in parent.AllChildren)
            {
                string text = child.Caption;
                if (text != null && (partialCaption ? text.Contains(caption) : text == caption))
                {
                    return child.Handle;
                }
            }
            return IntPtr.Zero;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr GetDlgItem(IntPtr hDlg, int nIDDlgItem);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
    }
}
