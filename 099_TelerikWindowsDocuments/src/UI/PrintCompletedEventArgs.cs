using System;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// Provides data for the <see cref="PrintHelper.PrintCompleted"/> event.
    /// </summary>
    public class PrintCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the error that occurs during printing.
        /// </summary>
        public Exception Error { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintCompletedEventArgs" /> class.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public PrintCompletedEventArgs(Exception exception)
        {
            // A null value means printing finished without an exception.
            this.Error = exception;
        }
    }
}
