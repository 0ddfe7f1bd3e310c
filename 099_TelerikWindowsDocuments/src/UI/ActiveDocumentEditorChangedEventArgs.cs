using System;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// Changed event args for the ActiveDocumentEditorChanged event.
    /// </summary>
    public class ActiveDocumentEditorChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Null when the args are built through the public constructor; only the internal
        /// constructor sets the editors.
        /// </summary>
        internal RadRichTextBox NewActiveEditor { get; private set; }

        internal RadRichTextBox OldActiveEditor { get; private set; }

        /// <summary>
        /// Gets the type of the document editor.
        /// </summary>
        public DocumentEditorType DocumentEditorType
        {
            get;
            internal set;
        }

        /// <summary>
        /// Chains to the public constructor first so DocumentEditorType is set before the two
        /// editors are assigned.
        /// </summary>
        internal ActiveDocumentEditorChangedEventArgs(RadRichTextBox oldActiveEditor, RadRichTextBox newActiveEditor, DocumentEditorType documentEditorType)
            : this(documentEditorType)
        {
            this.NewActiveEditor = newActiveEditor;
            this.OldActiveEditor = oldActiveEditor;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveDocumentEditorChangedEventArgs"/> class.
        /// </summary>
        /// <param name="documentEditorType">Type of the document editor.</param>
        public ActiveDocumentEditorChangedEventArgs(DocumentEditorType documentEditorType)
        {
            this.DocumentEditorType = documentEditorType;
        }
    }
}
