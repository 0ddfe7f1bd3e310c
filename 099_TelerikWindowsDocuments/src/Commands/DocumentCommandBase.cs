using System;
using System.Linq;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Utils;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Commands
{
    /// <summary>
    /// Represents a base class that implements the document commands with no caret.
    /// Inherit from <see cref="DocumentCommandBase{T}" /> in order to have a document command
    /// executed on a context that is not backed up by a caret.
    /// </summary>
    /// <typeparam name="T">The type of the context that the command uses.</typeparam>
    abstract class DocumentCommandBase<T> : IDocumentCommand
        where T : DocumentCommandContextBase
    {
        /// <summary>
        /// Core logic to be implemented by each derived class.
        /// </summary>
        /// <param name="context">Instance of a class derived from <see cref="DocumentCommandContextBase" />.</param>
        protected abstract void ExecuteOverride(T context);
        /// <summary>
        /// Checks whether the document can be manipulated explicitly using a command.
        /// </summary>
        public bool CanExecute(DocumentCommandContextBase context)
        {
            Guard.ThrowExceptionIfNull(context, "context");

            // Layout must be current because the contexts locate elements through their layout
            // boxes.
            context.Document.EnsureDocumentMeasuredAndArranged();

            return this.CanExecuteOverride((T)context);
        }

        /// <summary>
        /// Checks whether the document can be manipulated explicitly using a command.
        /// </summary>
        protected virtual bool CanExecuteOverride(T context)
        {
            return true;
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">The context.</param>
        public bool Execute(DocumentCommandContextBase context)
        {
            Guard.ThrowExceptionIfNull(context, "context");

            // Lays out an unmeasured document inside a Begin/EndCommandExecute pair before
            // CanExecute runs, which measures again without that pair.
            EnsureDocumentMeasuredAndArranged(context.Document);

            if (!this.CanExecute(context))
            {
                return false;
            }

            // The final false marks this as a forward run; Undo raises the same events with true.
            DocumentCommandExecutingEventArgs executingEventArgs = new DocumentCommandExecutingEventArgs(this, context, false);
            context.Document.OnCommandExecuting(executingEventArgs);
            // A handler that cancels stops the command before the context records its
            // first-execution state.
            if (executingEventArgs.Cancel)
            {
                return false;
            }

            // Context setup runs before OnExecuting, so state preserved for undo can read values
            // captured by InitializeContextBeforeFirstExecute.
            context.OnExecuting();
            this.OnExecuting(context);
            try
            {
                // The scope wraps only the override, so the Executing and Executed events are
                // raised outside it.
                using (new CommandExecutionScope(context.Document))
                {
                    this.ExecuteOverride((T)context);
                }
            }
            catch (Exception exc)
            {
                DocumentCommandErrorEventArgs errorEventArgs = new DocumentCommandErrorEventArgs(this, context, exc, false);
                context.Document.OnCommandError(errorEventArgs);
                return false;
            }

            // IsFirstExecution becomes false only here, after a successful run, which lets redo
            // skip capturing state again.
            context.OnExecuted();
            context.Document.OnCommandExecuted(new DocumentCommandExecutedEventArgs(this, context, false));
            return true;
        }

        private void EnsureDocumentMeasuredAndArranged(RadDocument doc)
        {
            if (!doc.HasBeenMeasured)
            {
                doc.BeginCommandExecute();
                doc.EnsureDocumentMeasuredAndArranged();
                doc.EndCommandExecute();
            }
        }

        protected virtual void OnExecuting(DocumentCommandContextBase context)
        {
        }
    }
}
