using System;

namespace ArtOfTest.Common.Win32
{
    /// <summary>
    /// Defines the Window Event Args
    /// </summary>
    public class WindowEventArgs : EventArgs
    {
        /// <summary>
        /// Window that this event is going to occure for
        /// </summary>
        public Window Window { get; set; }

        /// <summary>
        /// Window Event Arg
        /// </summary>
        /// <param name="window">The window to take action on</param>
        public WindowEventArgs(Window window)
        {
            // The setter stays public, so a handler can replace the window after the event is
            // raised.
            this.Window = window;
        }
    }
}
