using System;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The document that a view or an editor is changing to.
    /// </summary>
    public class DocumentChangedEventArgs : EventArgs
    {
        public DocumentChangedEventArgs(RadDocument document)
        {
            this.Document = document;
        }

        public RadDocument Document { get; private set; }
    }
}
