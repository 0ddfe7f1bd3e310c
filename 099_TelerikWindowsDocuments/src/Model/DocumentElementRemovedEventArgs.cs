using System;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The element removed from a collection of document elements.
    /// </summary>
    public class DocumentElementRemovedEventArgs : EventArgs
    {
        public DocumentElementRemovedEventArgs(DocumentElement documentElement)
        {
            this.DocumentElement = documentElement;
        }

        public DocumentElement DocumentElement { get; private set; }
    }
}
