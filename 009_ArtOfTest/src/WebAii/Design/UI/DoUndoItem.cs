/*
 * Holds one reversible action for UndoRedoHelper: a data payload plus the delegates that apply and
 * revert it, each receiving the item itself so it can read Data.
 */
using System;

namespace ArtOfTest.WebAii.Design.UI
{
    public class DoUndoItem
    {
        public DoUndoItem(object data, Action<DoUndoItem> execute, Action<DoUndoItem> unexecute)
        {
            this.Data = data;
            this.Execute = execute;
            this.UnExecute = unexecute;
        }

        public const int MAX_UNDO_STACK_SIZE = 50;

        public Action<DoUndoItem> UnExecute;
        public Action<DoUndoItem> Execute;

        public object Data;
        public object RetVal;
    }
}
