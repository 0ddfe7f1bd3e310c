using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.UI;

namespace Telerik.Windows.Documents.Commands
{
    /// <summary>
    /// The text an input method composes, run again each time the composition changes (the caret's text input
    /// handler keeps one context for a composition): the text, its style, where the composition started, and the
    /// step of the input (a new context is at its start).
    /// </summary>
    internal class InsertIMETextCommandContext : InsertCommandBaseContext
    {
        public InsertIMETextCommandContext(RadDocument document, string text, StyleDefinition style)
            : base(document)
        {
            this.Text = text ?? string.Empty;
            this.Style = style;
            this.CurrentInputEvent = InputEvents.OnTextInputStart;
        }

        public string Text { get; private set; }

        public StyleDefinition Style { get; private set; }

        public InputEvents CurrentInputEvent { get; set; }

        /// <summary>
        /// Where the composed text starts (after the selection it replaced was deleted); null before the first run.
        /// </summary>
        public DocumentPosition IMEStartPosition { get; internal set; }

        /// <summary>
        /// Takes the composition's new text; false when it is the same.
        /// </summary>
        public bool UpdateText(string text)
        {
            text = text ?? string.Empty;
            if (text == this.Text)
            {
                return false;
            }

            this.Text = text;
            return true;
        }
    }

    /// <summary>
    /// Inserts the composed text at the caret. The first run deletes the selection, if any, and notes where the
    /// composition starts; a later run replaces the text inserted so far (from that start to the caret) with the
    /// current text. Undo removes the composed text from its start (the command base's range is widened to it).
    /// </summary>
    internal class InsertIMETextCommand : InsertCommandBase<InsertIMETextCommandContext>
    {
        protected override void ExecuteInsertCore(InsertIMETextCommandContext context)
        {
            RadDocument document = context.Document;
            if (context.IMEStartPosition == null)
            {
                if (!document.Selection.IsEmpty)
                {
                    document.DeletePublicSubstitute(false);
                }

                context.IMEStartPosition = new DocumentPosition(document.CaretPosition);
                context.IMEStartPosition.AnchorToCurrentBoxIndex();
            }
            else
            {
                context.IMEStartPosition.RestorePositionFromBoxIndex();
                DocumentPosition start = new DocumentPosition(context.IMEStartPosition);
                DocumentPosition end = new DocumentPosition(document.CaretPosition);
                if (start != end)
                {
                    document.DeleteRangePublicSubstitute(start, end);
                }

                document.CaretPosition.MoveToPosition(context.IMEStartPosition);
            }

            if (context.Text.Length > 0)
            {
                document.InsertPublicSubstitute(context.Text, context.Style);
            }
        }

        protected override void OnInsertCoreExecuted(InsertIMETextCommandContext context)
        {
            base.OnInsertCoreExecuted(context);

            if (context.IMEStartPosition != null)
            {
                context.IMEStartPosition.RestorePositionFromBoxIndex();
                context.StartPosition = new DocumentPosition(context.IMEStartPosition);
                context.StartPosition.AnchorToCurrentBoxIndex();
            }
        }
    }
}
