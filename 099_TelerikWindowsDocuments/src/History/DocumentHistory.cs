/*
 * Keeps the undo and redo history of a RadDocument. Changes reported to RecordDocumentChange are
 * held in a pending collection, each tagged with the current undo-group nesting level and its id.
 * When a group closes, its changes are packed into a DocumentHistoryAction, added to the end of
 * the undo list, and the redo stack is cleared. Undo reverts the newest action and moves it to the
 * redo stack, and Redo does the reverse; while either runs, or while a canceled group is reverted,
 * the state field stops the replayed changes from being recorded again. Depth bounds both lists,
 * and Undo, Redo, Clear and changing IsEnabled are refused while a group is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Commands;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.History
{
    /// <summary>
    /// Represents a history of the document editing operations.
    /// </summary>
    public class DocumentHistory
    {
        #region State

        /// <summary>
        /// Changes are recorded only in Listening; the other values mark replays during which
        /// RecordDocumentChange ignores incoming changes.
        /// </summary>
        private enum HistoryState
        {
            Listening,
            InUndo,
            InRedo,
            InCancelUndoGroup
        }

        #endregion

        #region Fields

        /// <summary>
        /// The default maximum history depth.
        /// </summary>
        public const int DefaultDepth = 1000;

        private readonly RadDocument document;
        /// <summary>
        /// Upper bound for both the undo list and the redo stack; the Depth setter keeps it at 1 or
        /// more, and it starts at DefaultDepth.
        /// </summary>
        private int depth;
        private bool isEnabled;
        private HistoryState state;
        /// <summary>
        /// Tracks undo-group nesting: BeginUpdateCounter is the current level, LevelId identifies
        /// that level, and both are stored with each recorded change.
        /// </summary>
        private readonly BeginEndCounterWithLevelIdentifiers undoGroupCounter;
        /// <summary>
        /// Holds the changes of groups that are still open until EndUndoGroup takes them out for
        /// the level being closed.
        /// </summary>
        private readonly DocumentChangesCollection changes;
        /// <summary>
        /// Ordered from oldest to newest; a linked list lets EnsureUndoStackDepth drop the oldest
        /// entries from the front while Undo takes the newest from the end.
        /// </summary>
        private readonly LinkedList<DocumentHistoryAction> undoStack;
        /// <summary>
        /// The top is the most recently undone action; the stack is cleared when a new action is
        /// recorded, when Depth changes and when history is disabled.
        /// </summary>
        private readonly Stack<DocumentHistoryAction> redoStack;

        #endregion

        #region ActionRecording Event

        internal event EventHandler ActionRecording;

        /// <summary>
        /// Raised from BeginUndoGroup only when the outermost group opens, before any change is
        /// stored in it.
        /// </summary>
        internal virtual void OnActionRecording()
        {
            if (this.ActionRecording != null)
            {
                this.ActionRecording(this, EventArgs.Empty);
            }
        }

        #endregion

        #region ActionRecorded Event

        internal event EventHandler<DocumentHistoryRecordExecutedEventArgs> ActionRecorded;

        /// <summary>
        /// isMerged tells handlers whether historyAction was folded into the previous undo entry
        /// instead of being added as a new one.
        /// </summary>
        internal virtual void OnActionRecorded(DocumentHistoryAction historyAction, bool isMerged)
        {
            if (this.ActionRecorded != null)
            {
                DocumentHistoryRecordExecutedEventArgs e = new DocumentHistoryRecordExecutedEventArgs(historyAction, isMerged);
                this.ActionRecorded(this, e);
            }
        }

        #endregion

        #region UndoExecuting Event

        internal event EventHandler<DocumentHistoryEventArgs> UndoExecuting;

        internal virtual void OnUndoExecuting(DocumentHistoryAction historyAction)
        {
            if (this.UndoExecuting != null)
            {
                DocumentHistoryEventArgs e = new DocumentHistoryEventArgs(historyAction);
                this.UndoExecuting(this, e);
            }
        }

        #endregion

        #region UndoExecuted Event

        internal event EventHandler<DocumentHistoryEventArgs> UndoExecuted;

        internal virtual void OnUndoExecuted(DocumentHistoryAction historyAction)
        {
            if (this.UndoExecuted != null)
            {
                DocumentHistoryEventArgs e = new DocumentHistoryEventArgs(historyAction);
                this.UndoExecuted(this, e);
            }
        }

        #endregion

        #region RedoExecuting Event

        internal event EventHandler<DocumentHistoryEventArgs> RedoExecuting;

        internal virtual void OnRedoExecuting(DocumentHistoryAction historyAction)
        {
            if (this.RedoExecuting != null)
            {
                DocumentHistoryEventArgs e = new DocumentHistoryEventArgs(historyAction);
                this.RedoExecuting(this, e);
            }
        }

        #endregion

        #region RedoExecuted Event

        internal event EventHandler<DocumentHistoryEventArgs> RedoExecuted;

        internal virtual void OnRedoExecuted(DocumentHistoryAction historyAction)
        {
            if (this.RedoExecuted != null)
            {
                DocumentHistoryEventArgs e = new DocumentHistoryEventArgs(historyAction);
                this.RedoExecuted(this, e);
            }
        }

        #endregion

        #region Clearing Event

        internal event EventHandler Clearing;

        internal virtual void OnClearing()
        {
            if (this.Clearing != null)
            {
                this.Clearing(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Cleared Event

        internal event EventHandler Cleared;

        internal virtual void OnCleared()
        {
            if (this.Cleared != null)
            {
                this.Cleared(this, EventArgs.Empty);
            }
        }

        #endregion

        #region ActionChanged Event

        internal event EventHandler ActionChanged;

        internal void OnActionChanged()
        {
            EventHandler handler = this.ActionChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// An internal gate on undo: CanUndo is false while this is false, even if actions are
        /// stored; CanRedo has no such gate.
        /// </summary>
        private bool canUndo = true;

        /// <summary>
        /// Gets a value indicating whether there are available actions to undo.
        /// </summary>
        public bool CanUndo
        {
            get
            {
                return this.undoStack.Count > 0 && this.canUndo;
            }

            internal set
            {
                this.canUndo = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether there are available actions to redo.
        /// </summary>
        public bool CanRedo
        {
            get
            {
                return this.redoStack.Count > 0;
            }
        }

        /// <summary>
        /// Gets or sets the maximum history depth.
        /// </summary>
        public int Depth
        {
            get
            {
                return this.depth;
            }
            set
            {
                // Values below 1 are rejected, so the history can always keep at least one action.
                Guard.ThrowExceptionIfLessThan(1, value, "History depth should be a positive number");

                // Setting the current value does nothing, so redo entries survive; a new value
                // trims the oldest undo entries and clears the redo stack.
                if (this.depth != value)
                {
                    this.depth = value;
                    this.OnDepthChanged();
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether an undo group is currently open.
        /// </summary>
        public bool IsInUndoGroup
        {
            get
            {
                return this.undoGroupCounter.IsUpdateInProgress;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the history is enabled and will record the editing operations.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return this.isEnabled;
            }
            set
            {
                // Toggling is refused inside a group because BeginUndoGroup and EndUndoGroup both
                // return early while disabled, and a switch between them would leave the nesting
                // counter unbalanced.
                Guard.ThrowExceptionIfTrue(this.IsInUndoGroup, "IsInUndoGroup");

                if (this.isEnabled != value)
                {
                    this.isEnabled = value;
                    this.OnIsEnabledChanged();
                }
            }
        }

        /// <summary>
        /// When true, EndUndoGroup skips the merge attempt and adds every group as a separate undo
        /// entry.
        /// </summary>
        internal bool IsActionMergeSuspended { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentHistory"/> class.
        /// </summary>
        /// <param name="document">Document the DocumentHistory will observe.</param>
        public DocumentHistory(RadDocument document)
        {
            Guard.ThrowExceptionIfNull(document, "document");

            this.document = document;
            this.isEnabled = true;
            this.depth = DocumentHistory.DefaultDepth;
            this.undoStack = new LinkedList<DocumentHistoryAction>();
            this.redoStack = new Stack<DocumentHistoryAction>();
            this.changes = new DocumentChangesCollection();
            this.undoGroupCounter = new BeginEndCounterWithLevelIdentifiers();
        }

        #endregion

        #region Properties Changed Event Handlers

        /// <summary>
        /// Trimming happens at once: lowering Depth from 1000 to 10 with 25 stored actions drops
        /// the 15 oldest.
        /// </summary>
        private void OnDepthChanged()
        {
            this.EnsureUndoStackDepth();
            this.ClearRedoStack();
        }

        /// <summary>
        /// Disabling discards the redo entries but keeps the undo list, so undo is still possible
        /// after history is re-enabled.
        /// </summary>
        private void OnIsEnabledChanged()
        {
            if (!this.isEnabled)
            {
                this.ClearRedoStack();
            }
        }

        #endregion

        #region UndoGroup Methods

        /// <summary>
        /// Begins an undo group. All document changes are recorded as a whole and can be undone at once. It is the client's responsibility to make sure the undo group is always ended. The undo groups can be nested.
        /// </summary>
        public void BeginUndoGroup()
        {
            // While history is disabled no level is opened; EndUndoGroup also returns early then,
            // so the two calls stay paired.
            if (!this.IsEnabled)
            {
                return;
            }

            // Only the outermost Begin raises ActionRecording; nested calls just raise the level.
            if (!this.IsInUndoGroup)
            {
                this.OnActionRecording();
            }

            this.undoGroupCounter.BeginUpdate();
        }

        /// <summary>
        /// Ends an undo group and records the changes made between the calls to the <see cref="BeginUndoGroup"/> and the <see cref="EndUndoGroup"/> method as a tandem command.
        /// </summary>
        public void EndUndoGroup(string actionDisplayText)
        {
            this.EndUndoGroup(false, actionDisplayText);
        }

        /// <summary>
        /// Ends an undo group and reverts back the document state at the point of the last call to the <see cref="BeginUndoGroup"/> method.
        /// </summary>
        public void CancelUndoGroup()
        {
            this.EndUndoGroup(true, string.Empty);
        }

        /// <summary>
        /// Shared by EndUndoGroup and CancelUndoGroup; each call closes exactly one nesting level.
        /// </summary>
        private void EndUndoGroup(bool isCanceled, string actionDisplayText)
        {
            if (!this.IsEnabled)
            {
                return;
            }

            // The level and id are read before EndUpdate leaves the level, so they still identify
            // the group being closed.
            int undoGroupLevel = this.undoGroupCounter.BeginUpdateCounter;
            Guid undoGroupLevelId = this.undoGroupCounter.LevelId;
            this.undoGroupCounter.EndUpdate();

            // An empty group records nothing and raises no ActionRecorded, even though
            // ActionRecording was raised when it opened.
            if (this.changes.IsEmpty)
            {
                return;
            }

            // A cancel takes the changes stored under the closed level and id and reverts them at
            // once, even inside an outer group; nothing is added to the undo list or the redo
            // stack.
            if (isCanceled)
            {
                IEnumerable<DocumentChange> changesToUndo = this.changes.PopChangesFromUndoGroupLevel(undoGroupLevel, undoGroupLevelId);
                DocumentHistoryAction cancelAction = new DocumentHistoryAction(this.document, changesToUndo, actionDisplayText);
                // InCancelUndoGroup makes RecordDocumentChange ignore the changes that the revert
                // itself produces.
                this.state = HistoryState.InCancelUndoGroup;
                cancelAction.Undo();
                this.state = HistoryState.Listening;

                return;
            }

            // Closing an inner level records nothing yet; its changes stay pending in the
            // collection.
            if (this.IsInUndoGroup)
            {
                return;
            }

            IEnumerable<DocumentChange> changesToRecord = this.changes.PopChangesFromUndoGroupLevel(undoGroupLevel, undoGroupLevelId);
            DocumentHistoryAction newAction = new DocumentHistoryAction(this.document, changesToRecord, actionDisplayText);

            // A merge is tried against the newest undo entry; if the action is not merged, it is
            // appended and the oldest entries are trimmed to Depth.
            DocumentHistoryAction lastHistoryAction = null;
            if (this.undoStack.Count > 0)
            {
                lastHistoryAction = this.undoStack.Last();
            }

            bool wasActionMerged = !this.IsActionMergeSuspended && lastHistoryAction != null && lastHistoryAction.Merge(newAction);
            if (!wasActionMerged)
            {
                this.undoStack.AddLast(newAction);
                this.EnsureUndoStackDepth();
            }

            // Any newly recorded action invalidates the redo stack, whether or not it was merged.
            this.redoStack.Clear();

            this.OnActionRecorded(newAction, wasActionMerged);
        }

        #endregion

        #region Recording Document Changes Methods

        /// <summary>
        /// Records a document change in the history.
        /// </summary>
        internal bool RecordDocumentChange(DocumentChange change)
        {
            // Returns false when the change is not recorded: history is disabled, a replay is
            // running, or the undo list is already over Depth.
            if (!this.IsEnabled)
            {
                return false;
            }

            if (this.state != HistoryState.Listening)
            {
                return false;
            }

            if (this.undoStack.Count > this.depth)
            {
                return false;
            }

            // A change made outside any group gets its own one-level group, so it becomes a
            // separate undo entry as soon as the finally block ends that group.
            bool wasInUndoGroup = this.IsInUndoGroup;
            if (!wasInUndoGroup)
            {
                this.BeginUndoGroup();
            }

            try
            {
                // The change is tagged with the current level and id so the matching End or Cancel
                // can pick it out.
                this.changes.Add(this.undoGroupCounter.BeginUpdateCounter, this.undoGroupCounter.LevelId, change);
            }
            finally
            {
                // The finally block closes the temporary group even if Add throws, which keeps
                // Begin and End balanced.
                if (!wasInUndoGroup)
                {
                    this.EndUndoGroup(string.Empty);
                }
            }

            return true;
        }

        #endregion

        #region Undo & Redo Methods

        /// <summary>
        /// Performs an undo of a command.
        /// </summary>
        public bool Undo()
        {
            // Undo is refused while a group is open, because the group's pending changes are not
            // yet on the undo list.
            if (this.IsInUndoGroup)
            {
                throw new InvalidOperationException("Cannot Undo while in begin undo group.");
            }

            if (!this.CanUndo)
            {
                return false;
            }

            // InUndo is set before the events and the replay so that changes made while reverting
            // are not recorded as new history.
            this.state = HistoryState.InUndo;

            DocumentHistoryAction action = this.undoStack.Last();
            this.OnUndoExecuting(action);

            // UndoExecuted is raised only when UndoCore reports success; the state returns to
            // Listening in both cases.
            bool actionResult = this.UndoCore();
            if (actionResult)
            {
                this.OnUndoExecuted(action);
            }

            this.state = HistoryState.Listening;

            return actionResult;
        }

        /// <summary>
        /// Performs a redo of an command.
        /// </summary>
        public bool Redo()
        {
            // Same rule as Undo: pending group changes would not be part of the history being
            // replayed.
            if (this.IsInUndoGroup)
            {
                throw new InvalidOperationException("Cannot Redo while in begin undo group.");
            }

            if (!this.CanRedo)
            {
                return false;
            }

            this.state = HistoryState.InRedo;

            DocumentHistoryAction action = this.redoStack.Peek();
            this.OnRedoExecuting(action);

            bool actionResult = this.RedoCore();
            if (actionResult)
            {
                this.OnRedoExecuted(action);
            }

            this.state = HistoryState.Listening;

            return actionResult;
        }

        /// <summary>
        /// The action is removed and reverted first; if the redo stack already holds Depth actions,
        /// it is dropped and false is returned. For example, with Depth 1 and one redo entry, a
        /// second undo cannot be redone.
        /// </summary>
        private bool UndoCore()
        {
            DocumentHistoryAction action = this.undoStack.Last();
            this.undoStack.RemoveLast();
            action.Undo();

            if (this.redoStack.Count >= this.depth)
            {
                return false;
            }

            this.redoStack.Push(action);
            return true;
        }

        /// <summary>
        /// Mirrors UndoCore: the action is popped and reapplied, then returned to the undo list
        /// only while that list holds fewer than Depth actions.
        /// </summary>
        private bool RedoCore()
        {
            DocumentHistoryAction action = this.redoStack.Pop();
            action.Redo();

            if (this.undoStack.Count >= this.depth)
            {
                return false;
            }

            this.undoStack.AddLast(action);
            return true;
        }

        internal void ClearRedoStack()
        {
            this.redoStack.Clear();
        }

        /// <summary>
        /// Clears the history.
        /// </summary>
        public void Clear()
        {
            // Like Undo, clearing is refused while a group is open; the pending changes are not
            // touched.
            if (this.IsInUndoGroup)
            {
                throw new InvalidOperationException("Clear Undo while in begin undo group");
            }

            this.OnClearing();

            this.undoStack.Clear();
            this.redoStack.Clear();

            this.OnCleared();
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Removes entries from the front, the oldest end, until the count is at most Depth.
        /// </summary>
        private void EnsureUndoStackDepth()
        {
            while (this.undoStack.Count > this.depth)
            {
                this.undoStack.RemoveFirst();
            }
        }

        /// <summary>
        /// Gets last n undo commands from the undo stack. 
        /// </summary>
        /// <param name="numberOfCommands">Number of undo commands we want to get.</param>
        /// <returns>Collection of last n actions from the undo stack.</returns>
        public List<MultipleUndoPoint> GetLastUndoCommands(int numberOfCommands)
        {
            // Walks the undo list from newest to oldest, so index 0 is the most recent action.
            // With five actions and numberOfCommands 2, the result is the newest action (0) and
            // the one before it (1); an empty undo list gives an empty result.
            List<MultipleUndoPoint> queue = new List<MultipleUndoPoint>();
            int i = 0;
            foreach (DocumentHistoryAction action in this.undoStack.Reverse())
            {
                MultipleUndoPoint multipleUndoPoint = new MultipleUndoPoint(action.DisplayText, i);
                queue.Add(multipleUndoPoint);
                if (queue.Count >= numberOfCommands)
                {
                    break;
                }

                i++;
            }

            return queue;
        }

        #endregion
    }
}
