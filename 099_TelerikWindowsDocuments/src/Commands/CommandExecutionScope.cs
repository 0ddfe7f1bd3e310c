/*
 * Brackets a document command. Construction begins document modification, command execution and a
 * selection update, and suspends caret validation and change events; Dispose ends each of them, so
 * a using block keeps them balanced even when the command throws.
 */
using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands
{
    internal class CommandExecutionScope : IDisposable
    {
        private bool disposed;
        private readonly RadDocument document;

        public CommandExecutionScope(RadDocument doc)
        {
            this.document = doc;
            this.document.BeginModifyingDocument();
            this.document.CaretPosition.SuspendPositionValidation();
            this.document.CaretPosition.SuspendChangeEvents();
            this.document.BeginCommandExecute();
            this.document.Selection.BeginUpdate();
        }

        public void Dispose()
        {
            // A second Dispose does nothing, so nothing is ended twice.
            if (!this.disposed)
            {
                this.document.EndCommandExecute();
                this.document.CaretPosition.ResumeChangeEvents();
                this.document.CaretPosition.ResumePositionValidation();
                this.document.EndModifyingDocument();
                this.document.Selection.EndUpdate();

                this.disposed = true;
            }
        }
    }
}
