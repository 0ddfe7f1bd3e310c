using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders
{
    /// <summary>
    /// Provides data for the <see cref="DataProviderBase.ImportException">DataProviderBase.ImportException</see> event.
    /// Set the <see cref="DataProviderImportExceptionEventArgs.DocumentToLoad"/> to specify a <see cref="RadDocument"/> that will be loaded in the editor.
    /// </summary>
    public class DataProviderImportExceptionEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the exception caught during import.
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// Gets or sets the document that will be loaded in the rich text box. By default, an empty document is default. Can not be null.
        /// </summary>
        public RadDocument DocumentToLoad { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataProviderImportExceptionEventArgs"/> class.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="documentToLoad"><see cref="DataProviderImportExceptionEventArgs.DocumentToLoad">DocumentToLoad</see></param>
        public DataProviderImportExceptionEventArgs(Exception exception, RadDocument documentToLoad)
        {
            this.Exception = exception;
            this.DocumentToLoad = documentToLoad;
        }
    }
}
