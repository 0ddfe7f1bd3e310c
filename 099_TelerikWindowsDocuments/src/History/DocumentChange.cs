using System;
using System.Collections.Generic;
using Telerik.Windows.Documents.Commands;

namespace Telerik.Windows.Documents.History
{
    /// <summary>
    /// One recorded change: the undoable command and the context it ran with.
    /// </summary>
    internal class DocumentChange
    {
        public DocumentChange(IUndoableDocumentCommand command, DocumentCommandContextBase context)
        {
            this.Command = command;
            this.Context = context;
        }

        public IUndoableDocumentCommand Command { get; private set; }

        public DocumentCommandContextBase Context { get; private set; }

        public bool Undo()
        {
            return this.Command.Undo(this.Context);
        }

        public bool Redo()
        {
            return this.Command.Redo(this.Context);
        }
    }

    /// <summary>
    /// The changes recorded while undo groups are open, each with the depth and the identifier of the
    /// group level it was recorded in.
    /// </summary>
    internal class DocumentChangesCollection
    {
        private readonly List<Entry> entries = new List<Entry>();

        public bool IsEmpty
        {
            get
            {
                return this.entries.Count == 0;
            }
        }

        public void Add(int level, Guid levelId, DocumentChange change)
        {
            this.entries.Add(new Entry { Level = level, LevelId = levelId, Change = change });
        }

        /// <summary>
        /// Takes out, in the order they were recorded, the changes recorded since the group level with the
        /// given depth and identifier was opened: the last ones, back to the first change of a shallower
        /// level or of another level of the same depth.
        /// </summary>
        public IEnumerable<DocumentChange> PopChangesFromUndoGroupLevel(int level, Guid levelId)
        {
            int first = this.entries.Count;
            while (first > 0)
            {
                Entry entry = this.entries[first - 1];
                if (entry.Level < level || (entry.Level == level && entry.LevelId != levelId))
                {
                    break;
                }

                first--;
            }

            List<DocumentChange> result = new List<DocumentChange>();
            for (int i = first; i < this.entries.Count; i++)
            {
                result.Add(this.entries[i].Change);
            }

            this.entries.RemoveRange(first, this.entries.Count - first);
            return result;
        }

        private class Entry
        {
            public int Level;

            public Guid LevelId;

            public DocumentChange Change;
        }
    }
}
