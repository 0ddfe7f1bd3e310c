/*
 * Context for paragraph style property commands. The constructors differ in two ways: a new value
 * is either given and wrapped in a ValueBox or passed as a null box, and an explicit paragraph set
 * is either passed or not. GetSelectedDocumentElements supplies the document's selected paragraphs
 * through CommandHelper.
 */
namespace Telerik.Windows.Documents.Commands.Styles.Paragraphs
{
    using System.Collections.Generic;
    using Telerik.Windows.Documents;
    using Telerik.Windows.Documents.Model;

    internal class ChangeParagraphStylePropertyCommandContext<TProperty> : ChangeDocumentElementStylePropertyCommandContext<Paragraph, TProperty>
    {
        public ChangeParagraphStylePropertyCommandContext(RadDocument document)
            : base(document, (ValueBox<TProperty>)null)
        {
        }

        public ChangeParagraphStylePropertyCommandContext(RadDocument document, IEnumerable<Paragraph> paragraphs)
            : base(document, (ValueBox<TProperty>)null, paragraphs)
        {
        }

        public ChangeParagraphStylePropertyCommandContext(RadDocument document, TProperty newValue)
            : base(document, new ValueBox<TProperty>(newValue))
        {
        }

        public ChangeParagraphStylePropertyCommandContext(RadDocument document, TProperty newValue, IEnumerable<Paragraph> paragraphs)
            : base(document, new ValueBox<TProperty>(newValue), paragraphs)
        {
        }

        protected override IEnumerable<Paragraph> GetSelectedDocumentElements()
        {
            return CommandHelper.GetSelectedParagraphs(this.Document);
        }
    }
}
