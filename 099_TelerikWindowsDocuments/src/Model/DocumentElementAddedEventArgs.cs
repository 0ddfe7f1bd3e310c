using System;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The element added to a collection of document elements.
    /// </summary>
    public class DocumentElementAddedEventArgs : EventArgs
    {
        public DocumentElementAddedEventArgs(DocumentElement documentElement)
        {
            this.DocumentElement = documentElement;
        }

        public DocumentElement DocumentElement { get; private set; }
    }
}
