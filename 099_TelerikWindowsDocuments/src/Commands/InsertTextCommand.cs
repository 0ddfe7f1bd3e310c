namespace Telerik.Windows.Documents.Commands
{
    /// <summary>
    /// Inserts the context's text in its style at the caret; undo deletes what was inserted.
    /// </summary>
    internal class InsertTextCommand : InsertCommandBase<InsertTextCommandContext>
    {
        protected override void ExecuteInsertCore(InsertTextCommandContext context)
        {
            context.Document.InsertPublicSubstitute(context.Text, context.Style);
        }
    }
}
