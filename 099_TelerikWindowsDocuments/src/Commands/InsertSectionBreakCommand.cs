namespace Telerik.Windows.Documents.Commands
{
    /// <summary>
    /// Splits the section at the caret with a break of the context's kind; undo deletes the break.
    /// </summary>
    internal class InsertSectionBreakCommand : InsertCommandBase<InsertSectionBreakCommandContext>
    {
        protected override void ExecuteInsertCore(InsertSectionBreakCommandContext context)
        {
            context.Document.InsertSectionPublicSubstitute(context.Document.CaretPosition, context.Style, context.SectionBreakType);
        }
    }
}
