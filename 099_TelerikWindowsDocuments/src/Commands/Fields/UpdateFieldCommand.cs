using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Fields
{
    /// <summary>
    /// Evaluates a field again and shows it in the context's display mode; undo gives the field its earlier result
    /// and mode back.
    /// </summary>
    internal class UpdateFieldCommand : ChangeFieldDisplayModeCommandBase<UpdateFieldCommandContext>
    {
        protected override void PrepareFieldBeforeChange(FieldRangeStart fieldStart, UpdateFieldCommandContext context)
        {
            if (context.IsFirstExecution)
            {
                context.OldFieldDisplayMode = fieldStart.Field.DisplayMode;
                context.OldResultFragment = fieldStart.Field.ResultFragment.CreateDeepCopy();
            }

            fieldStart.Field.Update();
            fieldStart.Field.DisplayMode = context.NewFieldDisplayMode;
        }

        protected override void UndoFieldChange(FieldRangeStart fieldStart, UpdateFieldCommandContext context)
        {
            fieldStart.Field.ResultFragment = context.OldResultFragment.CreateDeepCopy();
            fieldStart.Field.DisplayMode = context.OldFieldDisplayMode;
        }
    }
}
