using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Fields
{
    /// <summary>
    /// The field to insert at the caret and the span whose formatting its marks and content take.
    /// </summary>
    internal class InsertFieldCommandContext : InsertCommandBaseContext
    {
        public InsertFieldCommandContext(RadDocument document, Field field, Span span)
            : base(document)
        {
            this.Field = field;
            this.Span = span;
        }

        public Field Field { get; private set; }

        public Span Span { get; private set; }
    }

    /// <summary>
    /// Inserts a field at the caret: its range start, its content as its display mode shows it, its range end; the
    /// caret ends after the field. Undo deletes what was inserted.
    /// </summary>
    internal class InsertFieldCommand : InsertCommandBase<InsertFieldCommandContext>
    {
        protected override bool CanExecuteOverride(InsertFieldCommandContext context)
        {
            return context.Field != null;
        }

        protected override void ExecuteInsertCore(InsertFieldCommandContext context)
        {
            RadDocument document = context.Document;
            Field field = context.IsFirstExecution ? context.Field : context.Field.CreateInstance();
            if (!context.IsFirstExecution)
            {
                field.CopyPropertiesFrom(context.Field);
            }

            FieldRangeStart start = new FieldRangeStart();
            start.Field = field;
            start.UpdateDefaultSpanStyle(context.Span);
            FieldRangeEnd end = new FieldRangeEnd();
            end.PairWithStart(start);

            document.BeginStructureChange();
            document.InsertInlinePublicSubstitute(start);
            DocumentFragment content = field.GetFragmentByDisplayMode(field.DisplayMode);
            if (content != null)
            {
                document.InsertFragmentPublicSubstitute(content.CreateDeepCopy());
            }

            document.InsertInlinePublicSubstitute(end);
            document.EndStructureChange(true);
        }
    }
}
