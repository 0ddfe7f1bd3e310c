namespace Telerik.Windows.Controls.DataVisualization.Map.BingRest
{
    using System;

    /// <summary>
    /// The error that ended a request to the service.
    /// </summary>
    public class BingRestSearchLocationErrorEventArgs : EventArgs
    {
        public BingRestSearchLocationErrorEventArgs(Exception error)
        {
            this.Error = error;
        }

        public Exception Error { get; private set; }
    }
}
