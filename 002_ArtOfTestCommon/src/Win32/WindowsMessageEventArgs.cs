using System;
using System.Windows.Forms;

namespace ArtOfTest.Common.Win32
{
    /// <summary>
    /// Event arguments that carry one windows message received by a window.
    /// </summary>
    public class WindowsMessageEventArgs : EventArgs
    {
        public WindowsMessageEventArgs(Message message)
        {
            Message = message;
        }

        public Message Message { get; private set; }
    }
}
