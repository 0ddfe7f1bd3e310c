using System;
using Telerik.Windows.Documents.Fixed.Model;

namespace SynoNia.Xaml.Controls.PdfViewer
{
    /// <summary>
    /// Provides data for the DocumentChanged event.
    /// </summary>
    public class DocumentChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Either document may be null, for example when the first document is opened or the
        /// current one is cleared.
        /// </summary>
        public DocumentChangedEventArgs(RadFixedDocument oldDocument, RadFixedDocument newDocument)
        {
            this.OldDocument = oldDocument;
            this.NewDocument = newDocument;
        }

        /// <summary>
        /// Gets or sets the old document.
        /// </summary>
        /// <value>The old document.</value>
        public RadFixedDocument OldDocument { get; set; }

        /// <summary>
        /// Gets or sets the new document.
        /// </summary>
        public RadFixedDocument NewDocument { get; set; }
    }
}
