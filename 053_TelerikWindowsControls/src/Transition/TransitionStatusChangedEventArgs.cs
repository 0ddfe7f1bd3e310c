using System;

namespace Telerik.Windows.Controls.TransitionControl
{
    /// <summary>
    /// Data of the event raised when a transition starts or is over.
    /// </summary>
    public class TransitionStatusChangedEventArgs : EventArgs
    {
        public TransitionStatusChangedEventArgs(TransitionStatus status)
        {
            this.Status = status;
        }

        public TransitionStatus Status { get; private set; }
    }
}
