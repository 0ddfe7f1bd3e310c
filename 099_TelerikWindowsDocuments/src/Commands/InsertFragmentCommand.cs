namespace Telerik.Windows.Documents.Commands
{
    /// <summary>
    /// Inserts a copy of the context's fragment at the caret (the fragment itself stays for a redo); undo deletes
    /// what was inserted.
    /// </summary>
    internal class InsertFragmentCommand : InsertCommandBase<InsertFragmentCommandContext>
    {
        protected override void ExecuteInsertCore(InsertFragmentCommandContext context)
        {
            context.Document.InsertFragmentPublicSubstitute(context.Fragment.CreateDeepCopy());
        }
    }
}
