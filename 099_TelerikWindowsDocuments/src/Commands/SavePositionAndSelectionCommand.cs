namespace Telerik.Windows.Documents.Commands
{
    /// <summary>
    /// Changes nothing: run first in an undo group, it records the caret and the selection (the command base saves
    /// them before the first execution and puts them back after an undo), so that undoing the group brings them
    /// back as they were.
    /// </summary>
    internal class SavePositionAndSelectionCommand : UndoableDocumentCommandBase<SavePositionAndSelectionCommandContext>
    {
        protected override void PreserveStateBeforeExecute(SavePositionAndSelectionCommandContext context)
        {
        }

        protected override void ExecuteOverride(SavePositionAndSelectionCommandContext context)
        {
        }

        protected override void UndoOverride(SavePositionAndSelectionCommandContext context)
        {
        }
    }
}
