/*
 * Event data carrying a Windows hook callback's code, wParam and lParam.
 */
using System;
using System.Windows.Forms;

namespace ArtOfTest.Common.Design.Win32
{
    class HookEventArgs : EventArgs
    {
        public int HookCode;
        public IntPtr wParam;
        public IntPtr lParam;
    }
}
