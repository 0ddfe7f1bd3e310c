namespace Telerik.Windows.Controls.Map
{
    using System;

    /// <summary>
    /// Data of the event raised when a map source could not be set up.
    /// </summary>
    public class InitializationFaultEventArgs : EventArgs
    {
        public InitializationFaultEventArgs(Exception error)
        {
            this.Error = error;
        }

        public Exception Error { get; private set; }
    }
}
