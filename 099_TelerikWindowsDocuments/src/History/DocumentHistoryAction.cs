/*
 * Bundles the changes of one undo group into a unit that can be replayed in either direction. The
 * constructor copies the change list and records whether the document's layout, structure change
 * and pagination were suspended at that moment. Undo replays the changes newest first and Redo
 * replays them oldest first, both inside a CommandExecutionScope. Before the replay,
 * PrepareDocument puts the document back into any of those suspended states that it is not in now;
 * afterwards RestoreDocument leaves only the states that PrepareDocument entered.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.History
{
    internal class DocumentHistoryAction
    {
        private readonly List<DocumentChange> changes;

        private readonly DocumentState savedState;
        private readonly RadDocument document;

        public string DisplayText { get; protected set; }

        public IEnumerable<DocumentChange> Changes
        {
            get
            {
                return this.changes;
            }
        }

        public DocumentHistoryAction(RadDocument document, IEnumerable<DocumentChange> changes, string displayText)
        {
            // The changes are copied into a new list, so later changes to the source sequence do
            // not alter this action.
            this.changes = new List<DocumentChange>(changes);
            this.DisplayText = displayText;

            this.document = document;
            // The snapshot is taken when the action is built, that is, when its group ends, not
            // when its first change happened.
            this.savedState = new DocumentState(this.document);
        }

        /// <summary>
        /// An action with no changes replays nothing and leaves the document state untouched.
        /// </summary>
        internal bool Undo()
        {
            bool shouldLayoutContent = true;
            DocumentChange change = this.Changes.FirstOrDefault();
            if (change != null)
            {
                DocumentStateChanges documentStateChanges = this.PrepareDocument();
                using (CommandExecutionScope script = new CommandExecutionScope(this.document))
                {
                    // Reverse order reverts the newest change first, so each change is undone
                    // against the document state it produced.
                    foreach (DocumentChange documentChange in this.Changes.Reverse())
                    {
                        shouldLayoutContent |= documentChange.Undo();
                    }
                }

                this.RestoreDocument(documentStateChanges);
            }

            return shouldLayoutContent;
        }

        internal bool Redo()
        {
            bool shouldLayoutContent = true;
            DocumentChange change = this.Changes.FirstOrDefault();
            if (change != null)
            {
                DocumentStateChanges documentStateChanges = this.PrepareDocument();
                using (CommandExecutionScope script = new CommandExecutionScope(this.document))
                {
                    foreach (DocumentChange documentChange in this.Changes)
                    {
                        shouldLayoutContent |= documentChange.Redo();
                    }
                }

                this.RestoreDocument(documentStateChanges);
            }

            return shouldLayoutContent;
        }

        /// <summary>
        /// A state is entered only when it was active at recording time and is not active now, so
        /// states the document is already in are not begun a second time.
        /// </summary>
        private DocumentStateChanges PrepareDocument()
        {
            DocumentStateChanges documentStateChanges = new DocumentStateChanges();
            if (this.savedState.IsLayoutSuspended && !this.document.IsLayoutSuspended)
            {
                this.document.BeginUpdate();
                documentStateChanges.LayoutSuspended = true;
            }

            if (this.savedState.IsStructureChangeInProgress && !this.document.StructureChangeInProgress)
            {
                this.document.BeginStructureChange();
                documentStateChanges.StructureChangeBeginned = true;
            }

            if (this.savedState.IsPaginationSuspended && !this.document.IsPaginationSuspended)
            {
                this.document.IsPaginationSuspended = true;
                documentStateChanges.PaginationSuspended = true;
            }

            return documentStateChanges;
        }

        /// <summary>
        /// Leaves the states in the reverse order of PrepareDocument (pagination, then structure,
        /// then layout) and only those it entered, so suspensions the caller already holds stay in
        /// place.
        /// </summary>
        private void RestoreDocument(DocumentStateChanges changes)
        {
            if (changes.PaginationSuspended)
            {
                this.document.IsPaginationSuspended = false;
            }

            if (changes.StructureChangeBeginned)
            {
                this.document.EndStructureChange(false);
            }

            if (changes.LayoutSuspended)
            {
                this.document.EndUpdate();
            }
        }

        internal bool Merge(DocumentHistoryAction action)
        {
            return false;
        }

        class DocumentState
        {
            public bool IsLayoutSuspended { get; private set; }
            public bool IsStructureChangeInProgress { get; private set; }
            public bool IsPaginationSuspended { get; private set; }

            public DocumentState(RadDocument doc)
            {
                this.IsLayoutSuspended = doc.IsLayoutSuspended;
                this.IsStructureChangeInProgress = doc.StructureChangeInProgress;
                this.IsPaginationSuspended = doc.IsPaginationSuspended;
            }
        }

        /// <summary>
        /// Records which states PrepareDocument entered, so RestoreDocument can end exactly those.
        /// </summary>
        class DocumentStateChanges
        {
            public bool LayoutSuspended { get; set; }
            public bool StructureChangeBeginned { get; set; }
            public bool PaginationSuspended { get; set; }
        }
    }
}
