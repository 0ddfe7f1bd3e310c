using System;

namespace Telerik.Windows.Documents.Commands
{
    /// <summary>
    /// A change of a document, run with a context that holds what it changes.
    /// </summary>
    internal interface IDocumentCommand
    {
        bool CanExecute(DocumentCommandContextBase context);

        bool Execute(DocumentCommandContextBase context);
    }

    /// <summary>
    /// A document command that the history can undo and redo with the context it ran with.
    /// </summary>
    internal interface IUndoableDocumentCommand : IDocumentCommand
    {
        bool CanUndo(DocumentCommandContextBase context);

        bool Undo(DocumentCommandContextBase context);

        bool Redo(DocumentCommandContextBase context);
    }

    /// <summary>
    /// Raised before a document command runs (or is undone); a handler may cancel it.
    /// </summary>
    internal class DocumentCommandExecutingEventArgs : EventArgs
    {
        public DocumentCommandExecutingEventArgs(IDocumentCommand command, DocumentCommandContextBase commandContext, bool isInUndo)
        {
            this.Command = command;
            this.CommandContext = commandContext;
            this.IsInUndo = isInUndo;
        }

        public IDocumentCommand Command { get; private set; }

        public DocumentCommandContextBase CommandContext { get; private set; }

        public bool IsInUndo { get; private set; }

        public bool Cancel { get; set; }
    }

    /// <summary>
    /// Raised after a document command ran (or was undone).
    /// </summary>
    internal class DocumentCommandExecutedEventArgs : EventArgs
    {
        public DocumentCommandExecutedEventArgs(IDocumentCommand command, DocumentCommandContextBase commandContext, bool isInUndo)
        {
            this.Command = command;
            this.CommandContext = commandContext;
            this.IsInUndo = isInUndo;
        }

        public IDocumentCommand Command { get; private set; }

        public DocumentCommandContextBase CommandContext { get; private set; }

        public bool IsInUndo { get; private set; }
    }
}

namespace Telerik.Windows.Documents
{
    using Telerik.Windows.Documents.Commands;

    /// <summary>
    /// Raised when a document command (or its undo) threw. It stands in Telerik.Windows.Documents, where both the
    /// document and the rich-text box that handles the document's CommandError find it.
    /// </summary>
    internal class DocumentCommandErrorEventArgs : EventArgs
    {
        public DocumentCommandErrorEventArgs(IDocumentCommand command, DocumentCommandContextBase commandContext, Exception exception, bool isInUndo)
        {
            this.Command = command;
            this.CommandContext = commandContext;
            this.Exception = exception;
            this.IsInUndo = isInUndo;
        }

        public IDocumentCommand Command { get; private set; }

        public DocumentCommandContextBase CommandContext { get; private set; }

        public Exception Exception { get; private set; }

        public bool IsInUndo { get; private set; }
    }
}
