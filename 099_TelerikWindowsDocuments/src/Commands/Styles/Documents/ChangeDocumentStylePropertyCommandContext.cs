/*
 * Carries the value that the document style property command writes, fixed at construction, and
 * the boxed old value that the command records for undo.
 */
namespace Telerik.Windows.Documents.Commands.Styles.Documents
{
    using Telerik.Windows.Documents.Model;

    internal class ChangeDocumentStylePropertyCommandContext<TProperty> : DocumentCommandContextBase
    {
        public TProperty NewValue { get; private set; }

        public ValueBox<TProperty> OldValue { get; set; }

        public ChangeDocumentStylePropertyCommandContext(RadDocument document, TProperty value)
            : base(document)
        {
            this.NewValue = value;
        }
    }
}
