/*
 * Keeps separate undo and redo lists for each registered object in one static dictionary keyed by
 * the object's hash code. A caller registers an object, records actions with CreateDoUndoItem, and
 * then Undo and Redo move the newest item between the two lists while running its UnExecute or
 * Execute delegate. Every other call on an unregistered object does nothing, returning null or
 * zero where a value is expected, and a null object throws when its hash code is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ArtOfTest.WebAii.Design.UI
{

    public class UndoRedoHelper
    {
        /// <summary>
        /// Two objects with equal hash codes map to one entry, so the second RegisterObject returns
        /// false and both share the same lists.
        /// </summary>
        static Dictionary<int, UndoRedoStack> undoRedoStacks = new Dictionary<int, UndoRedoStack>();

        public class UndoRedoStack
        {
            public List<DoUndoItem> RedoStack = new List<DoUndoItem>();
            public List<DoUndoItem> UndoStack = new List<DoUndoItem>();
        }

        public static bool RegisterObject(object obj)
        {
            if (undoRedoStacks.ContainsKey(obj.GetHashCode()))
            {
                return false;
            }

            undoRedoStacks.Add(obj.GetHashCode(), new UndoRedoStack());
            return true;
        }

        public static void UnregisterObject(object obj)
        {
            if (undoRedoStacks.ContainsKey(obj.GetHashCode()))
            {
                undoRedoStacks.Remove(obj.GetHashCode());
            }
        }

        public static DoUndoItem CreateDoUndoItem<T>(T data,
            Action<DoUndoItem> execute,
            Action<DoUndoItem> unexecute,
            bool addToUndoStack,
            bool callExecute,
            object registeredObject)
        {
            if (!undoRedoStacks.ContainsKey(registeredObject.GetHashCode()))
            {
                return null;
            }

            UndoRedoStack stacks = undoRedoStacks[registeredObject.GetHashCode()];
            DoUndoItem newDoUndoItem = new DoUndoItem(data, execute, unexecute);

            // A newly recorded action clears the redo list, since redo items no longer follow from
            // the current state.
            if (addToUndoStack)
            {
                stacks.RedoStack.Clear();
                // The oldest item is dropped only when the count already exceeds
                // MAX_UNDO_STACK_SIZE, so with 50 the list grows to 51 and then stays there: at 51
                // one is removed and one added.
                if (stacks.UndoStack.Count > DoUndoItem.MAX_UNDO_STACK_SIZE)
                    stacks.UndoStack.RemoveAt(0);
                
                stacks.UndoStack.Add(newDoUndoItem);
            }

            // Execute runs after the item is pushed, so if it throws the item stays on the undo
            // list; with callExecute false, Execute is not run here at all.
            if (callExecute)
                newDoUndoItem.Execute(newDoUndoItem);

            return newDoUndoItem;
        }

        public static int GetRedoCount(object registeredObject)
        {
            if (!undoRedoStacks.ContainsKey(registeredObject.GetHashCode()))
            {
                return 0;
            }

            return undoRedoStacks[registeredObject.GetHashCode()].RedoStack.Count;
        }

        public static int GetUndoCount(object registeredObject)
        {
            if (!undoRedoStacks.ContainsKey(registeredObject.GetHashCode()))
            {
                return 0;
            }

            return undoRedoStacks[registeredObject.GetHashCode()].UndoStack.Count;
        }

        public static void RemoveLastUndo(object registeredObject)
        {
            if (!undoRedoStacks.ContainsKey(registeredObject.GetHashCode()))
            {
                return;
            }

            UndoRedoStack stacks = undoRedoStacks[registeredObject.GetHashCode()];

            if (stacks.UndoStack.Count > 0)
            {
                // Discards the newest undo item without running UnExecute and without moving it to
                // redo.
                stacks.UndoStack.Remove(stacks.UndoStack.Last());
            }
        }

        public static void ClearUndoList(object registeredObject)
        {
            if (!undoRedoStacks.ContainsKey(registeredObject.GetHashCode()))
            {
                return;
            }

            undoRedoStacks[registeredObject.GetHashCode()].UndoStack.Clear();
        }

        public static void ClearRedoList(object registeredObject)
        {
            if (!undoRedoStacks.ContainsKey(registeredObject.GetHashCode()))
            {
                return;
            }

            undoRedoStacks[registeredObject.GetHashCode()].RedoStack.Clear();
        }

        public static void Undo(object registeredObject)
        {
            if (!undoRedoStacks.ContainsKey(registeredObject.GetHashCode()))
            {
                return;
            }

            UndoRedoStack stacks = undoRedoStacks[registeredObject.GetHashCode()];

            DoUndoItem lastUndo = stacks.UndoStack.LastOrDefault();
            if (lastUndo != null)
            {
                stacks.UndoStack.Remove(lastUndo);
                // The item leaves the undo list before UnExecute runs, so an exception here loses
                // it from both lists.
                lastUndo.UnExecute(lastUndo);
                stacks.RedoStack.Add(lastUndo);
            }
        }

        public static void Redo(object registeredObject)
        {
            if (!undoRedoStacks.ContainsKey(registeredObject.GetHashCode()))
            {
                return;
            }

            UndoRedoStack stacks = undoRedoStacks[registeredObject.GetHashCode()];
            
            DoUndoItem lastRedo = stacks.RedoStack.LastOrDefault();
            if (lastRedo != null)
            {
                stacks.RedoStack.Remove(lastRedo);
                lastRedo.Execute(lastRedo);
                stacks.UndoStack.Add(lastRedo);
            }
        }
    }
}
