/*
 * Restricts a wrapped DocumentElementCollection to Inline elements and refuses inlines whose first
 * layout box has no position.
 */
namespace Telerik.Windows.Documents.Model
{
    using System;

    using Layout;

    /// <summary>
    /// Represents a collection of inline elements.
    /// </summary>
    public class InlineCollection : SpecializedDocumentElementCollection<Inline>
    {
        public InlineCollection(DocumentElementCollection toWrap)
            : base(toWrap)
        {
        }

        protected override void VerifyChildrenOverride(Inline item)
        {
            // An inline with no layout box passes; one whose box has PositionsCountInBox 0 throws.
            if (item.FirstLayoutBox != null
                && ((InlineLayoutBox)item.FirstLayoutBox).PositionsCountInBox < 1)
            {
                throw new InvalidOperationException("Cannot add inline, which does not have at least one position.");
            }
        }
    }
}
