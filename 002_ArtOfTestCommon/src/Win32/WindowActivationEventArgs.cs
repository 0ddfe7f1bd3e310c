using System;

namespace ArtOfTest.Common.Win32
{
    /// <summary>
    /// Event arguments for a window's activation change: the handle of the window on the other side of the change
    /// (the one deactivated on activation, the one activated on deactivation).
    /// </summary>
    public class WindowActivationEventArgs : EventArgs
    {
        public WindowActivationEventArgs(IntPtr otherWindow)
        {
            OtherWindow = otherWindow;
        }

        public IntPtr OtherWindow { get; private set; }
    }
}
