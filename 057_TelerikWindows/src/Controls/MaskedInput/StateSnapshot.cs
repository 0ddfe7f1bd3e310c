namespace Telerik.Windows.Controls.MaskedInput
{
    using System.Collections.Generic;

    /// <summary>
    /// The editing state of a masked input (its text, caret and selection) at one moment: taken
    /// before an edit so the edit can be measured against it, restored when an edit fails, and
    /// kept in the undo history.
    /// </summary>
    public class StateSnapshot
    {
        private readonly RadMaskedInputBase owner;
        private readonly Stack<StateSnapshot> undoHistory;

        public StateSnapshot(RadMaskedInputBase owner)
            : this(owner, new Stack<StateSnapshot>())
        {
            this.TakeSnapshot();
        }

        private StateSnapshot(RadMaskedInputBase owner, Stack<StateSnapshot> undoHistory)
        {
            this.owner = owner;
            this.undoHistory = undoHistory;
        }

        public string Text { get; set; }

        public int CaretIndex { get; set; }

        public int SelectionLength { get; set; }

        internal object ValueInternal { get; set; }

        /// <summary>
        /// Records the owner's current state and returns a copy of it that later snapshots don't
        /// change.
        /// </summary>
        public StateSnapshot TakeSnapshot()
        {
            this.Text = this.owner.TextInternal ?? string.Empty;
            this.CaretIndex = this.owner.SelectionStart;
            this.SelectionLength = this.owner.SelectionLength;
            this.ValueInternal = this.owner.ValueInternal;
            return this.Copy();
        }

        /// <summary>
        /// Puts the recorded state back into the owner.
        /// </summary>
        public void RestoreSnapshot()
        {
            this.owner.Restore(this);
        }

        /// <summary>
        /// Keeps the owner's current state (or, with useSnapshot, the recorded one) for undo.
        /// </summary>
        public void SaveInUndoHistory(bool useSnapshot)
        {
            this.undoHistory.Push(useSnapshot ? this.Copy() : new StateSnapshot(this.owner, this.undoHistory).Record());
        }

        /// <summary>
        /// Restores the last state kept for undo; false if there is none.
        /// </summary>
        internal bool Undo()
        {
            if (this.undoHistory.Count == 0)
            {
                return false;
            }

            this.owner.Restore(this.undoHistory.Pop());
            return true;
        }

        private StateSnapshot Record()
        {
            this.TakeSnapshot();
            return this;
        }

        private StateSnapshot Copy()
        {
            return new StateSnapshot(this.owner, this.undoHistory) { Text = this.Text, CaretIndex = this.CaretIndex, SelectionLength = this.SelectionLength, ValueInternal = this.ValueInternal };
        }
    }
}
