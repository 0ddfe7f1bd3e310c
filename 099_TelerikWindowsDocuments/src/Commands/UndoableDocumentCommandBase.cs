using System;
using System.Linq;
using System.Windows;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.History;
using Telerik.Windows.Documents.Model.Revisions;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Commands
{
    /// <summary>
    /// Represents a base class that implements the undoable document commands with no caret.
    /// </summary>
    /// <typeparam name="T">The type of the context that the command uses.</typeparam>
    abstract class UndoableDocumentCommandBase<T> : DocumentCommandBase<T>, IUndoableDocumentCommand
        where T : DocumentCommandContextBase
    {
        /// <summary>
        /// Preserves state only on the first run with history enabled. Redo re-executes and reuses
        /// what was captured the first time.
        /// </summary>
        protected override void OnExecuting(DocumentCommandContextBase context)
        {
            base.OnExecuting(context);
            //// the history check short-circuits the preserving of the state when it is not needed
            if (context.IsFirstExecution && context.Document.History.IsEnabled)
            {
                this.PreserveCaretPositionAndSelectionBeforeExecute(context);
                T typedContext = (T)context;
                this.PreserveStateBeforeExecute(typedContext);
            }
        }

        /// <summary>
        /// Preserves the state before executing the command. This method is called the first time the command is executed.
        /// </summary>
        /// <param name="context">The context.</param>
        protected abstract void PreserveStateBeforeExecute(T context);

        /// <summary>
        /// Checks whether the execute operation can be undone.
        /// </summary>
        public bool CanUndo(DocumentCommandContextBase context)
        {
            return context.Document.History.IsEnabled && this.CanUndoOverride((T)context);
        }

        protected virtual bool CanUndoOverride(T context)
        {
            return true;
        }

        /// <summary>
        /// Undo logic that should be implemented.
        /// </summary>
        /// <param name="context">Instance of a class derived from <see cref="DocumentCommandContextBase" />.</param>
        protected abstract void UndoOverride(T context);

        /// <summary>
        /// Undo changes made to the document with this command.
        /// </summary>
        /// <param name="context">Instance of a class derived from <see cref="DocumentCommandContextBase" />.</param>
        public bool Undo(DocumentCommandContextBase context)
        {
            Guard.ThrowExceptionIfNull(context, "context");

            if (!this.CanUndo(context))
            {
                return false;
            }

            T typedContext = (T)context;

            DocumentCommandExecutingEventArgs executingEventArgs = new DocumentCommandExecutingEventArgs(this, context, true);
            context.Document.OnCommandExecuting(executingEventArgs);
            if (executingEventArgs.Cancel)
            {
                return false;
            }

            try
            {
                // PrepareUndoExecute runs inside the same scope as UndoOverride, so both belong to
                // one structural change.
                using (new CommandExecutionScope(context.Document))
                {
                    this.PrepareUndoExecute(typedContext);

                    this.UndoOverride(typedContext);
                }
            }
            catch (Exception exc)
            {
                DocumentCommandErrorEventArgs errorEventArgs = new DocumentCommandErrorEventArgs(this, context, exc, true);
                context.Document.OnCommandError(errorEventArgs);
                return false;
            }

            this.RestoreOriginalCaretPositionAndSelection(context);
            context.Document.OnCommandExecuted(new DocumentCommandExecutedEventArgs(this, context, true));
            return true;
        }

        protected virtual void PrepareUndoExecute(T context)
        {
        }

        /// <summary>
        /// Re-applies the changes made previously by this command.
        /// </summary>
        /// <param name="context">Instance of a class derived from <see cref="DocumentCommandContextBase" />.</param>
        public bool Redo(DocumentCommandContextBase context)
        {
            try
            {
                using (CommandExecutionScope scope = new CommandExecutionScope(context.Document))
                {
                    this.RestoreOriginalCaretPositionAndSelection(context);
                    T typedContext = (T)context;
                    this.PrepareRedoExecute(typedContext);

                    return this.Execute(context);
                }
            }
            catch (Exception exc)
            {
                DocumentCommandErrorEventArgs errorEventArgs = new DocumentCommandErrorEventArgs(this, context, exc, false);
                context.Document.OnCommandError(errorEventArgs);
                return false;
            }
        }

        /// <summary>
        /// Called before the command is executed again on redo.
        /// </summary>
        /// <param name="context">Instance of a class derived from <see cref="DocumentCommandContextBase" />.</param>
        protected virtual void PrepareRedoExecute(T context)
        {
        }

        /// <summary>
        /// Initializes the context on the first execution of the command.
        /// </summary>
        /// <param name="context">Instance of a class derived from <see cref="DocumentCommandContextBase" />.</param>
        protected virtual void InitializeContextOnFirstExecute(T context)
        {
        }

        /// <summary>
        /// Preserves the caret position and selection before executing the command. This method is called the first time the command is executed.
        /// </summary>
        /// <param name="context">The context.</param>
        protected void PreserveCaretPositionAndSelectionBeforeExecute(DocumentCommandContextBase context)
        {
            // Positions are anchored to box indexes so they can be found again after later edits
            // replace the layout boxes.
            if (context.ShouldSaveCaretPositionAndSelection)
            {
                // A copy is taken because the live caret keeps moving during execution.
                context.CaretPositionBefore = new DocumentPosition(context.Document.CaretPosition);
                context.CaretPositionBefore.AnchorToCurrentBoxIndex();

                context.SelectionBefore = CommandHelper.SaveSelection(context.Document);
                if (context.SelectionBefore != null)
                {
                    context.SelectionBefore.AnchorSelectionPositions();
                }

                if (context.ShouldTrackChanges)
                {
                    context.RevisionInfo = context.Document.CreateRevisionInfo();
                }
            }
        }

        /// <summary>
        /// Each saved position is resolved from its box index, applied, then anchored again so it
        /// can be restored once more on later undos.
        /// </summary>
        protected void RestoreOriginalCaretPositionAndSelection(DocumentCommandContextBase context)
        {
            if (context.ShouldSaveCaretPositionAndSelection)
            {
                // Assumes CaretPositionBefore was captured, which only happens on a first run with
                // history enabled.
                context.CaretPositionBefore.RestorePositionFromBoxIndex();
                context.Document.CaretPosition.MoveToPosition(context.CaretPositionBefore);
                context.CaretPositionBefore.AnchorToCurrentBoxIndex();

                if (context.SelectionBefore != null)
                {
                    // The anchor is dropped while the selection is restored and is set again
                    // afterwards.
                    context.SelectionBefore.RemoveSelectionPositionsAnchor();
                    CommandHelper.RestoreSelection(context.Document, context.SelectionBefore);
                    context.SelectionBefore.AnchorSelectionPositions();
                }
                else
                {
                    // No saved selection means there was none before, so any current selection is
                    // cleared.
                    context.Document.Selection.Clear();
                }
            }
        }

        /// <summary>
        /// Preserves the caret position and selection after executing the command.
        /// </summary>
        /// <param name="context">The context.</param>
        protected void PreserveCaretPositionAndSelectionAfterExecute(DocumentCommandContextBase context)
        {
            context.CaretPositionAfter = new DocumentPosition(context.Document.CaretPosition);
            context.CaretPositionAfter.AnchorToCurrentBoxIndex();

            context.SelectionAfter = CommandHelper.SaveSelection(context.Document);
            if(context.SelectionAfter != null)
            {
                context.SelectionAfter.AnchorSelectionPositions();
            }
        }

        protected void RestoreCaretPositionAndSelectionBeforeUndo(DocumentCommandContextBase context)
        {
            // Assumes PreserveCaretPositionAndSelectionAfterExecute already ran; otherwise
            // CaretPositionAfter is null.
            context.CaretPositionAfter.RestorePositionFromBoxIndex();
            context.Document.CaretPosition.MoveToPosition(context.CaretPositionAfter);
            context.CaretPositionAfter.AnchorToCurrentBoxIndex();

            if (context.SelectionAfter != null)
            {
                context.SelectionAfter.RemoveSelectionPositionsAnchor();
                CommandHelper.RestoreSelection(context.Document, context.SelectionAfter);
                context.SelectionAfter.AnchorSelectionPositions();
            }
            else
            {
                context.Document.Selection.Clear();
            }
        }
    }
}
