using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Fields
{
    /// <summary>
    /// Shows a field in the context's display mode (its code, result or display name); undo gives it the earlier
    /// mode back.
    /// </summary>
    internal class ChangeFieldDisplayModeCommand : ChangeFieldDisplayModeCommandBase<ChangeFieldDisplayModeCommandContext>
    {
        protected override void PrepareFieldBeforeChange(FieldRangeStart fieldStart, ChangeFieldDisplayModeCommandContext context)
        {
            if (context.IsFirstExecution)
            {
                context.OldFieldDisplayMode = fieldStart.Field.DisplayMode;
            }

            fieldStart.Field.DisplayMode = context.NewFieldDisplayMode;
        }

        protected override void UndoFieldChange(FieldRangeStart fieldStart, ChangeFieldDisplayModeCommandContext context)
        {
            fieldStart.Field.DisplayMode = context.OldFieldDisplayMode;
        }
    }
}
