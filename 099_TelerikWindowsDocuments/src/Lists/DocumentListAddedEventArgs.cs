/*
 * Carries the DocumentList that was just registered to handlers of the DocumentListAdded event.
 */
using System;

namespace Telerik.Windows.Documents.Lists
{
    class DocumentListAddedEventArgs : EventArgs
    {
        public DocumentList AddedDocumentList { get; set; }

        public DocumentListAddedEventArgs(DocumentList addedDocumentList)
        {
            this.AddedDocumentList = addedDocumentList;
        }
    }
}
