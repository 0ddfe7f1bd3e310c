using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands
{
    /// <summary>
    /// The element whose property a ChangeDocumentElementSimplePropertyCommand changes, and the new value. Like the
    /// other element contexts, it holds the element only until the first execution and then keeps its hierarchical
    /// index, so undo and redo find the element again after the layout boxes were rebuilt; the document itself needs
    /// no index. OldValue is kept by the command before it executes.
    /// </summary>
    internal abstract class ChangeDocumentElementPropertyCommandContext<TElement, TValue> : DocumentCommandContextBase
        where TElement : DocumentElement
    {
        private TElement element;
        private HierarchicalIndex indexOfElement;
        private bool isDocument;

        protected ChangeDocumentElementPropertyCommandContext(RadDocument document, TElement element, TValue value)
            : base(document)
        {
            Utils.Guard.ThrowExceptionIfNull(element, "element");

            this.element = element;
            this.NewValue = value;
        }

        public TValue NewValue { get; private set; }

        public TValue OldValue { get; set; }

        public TElement GetElement()
        {
            if (this.element != null)
            {
                return this.element;
            }

            return this.isDocument ? (TElement)(DocumentElement)this.Document : this.indexOfElement.GetElement<TElement>(this.Document);
        }

        protected override void InitializeContextBeforeFirstExecute()
        {
            this.isDocument = this.element is RadDocument;
            if (!this.isDocument)
            {
                this.indexOfElement = HierarchicalIndex.GetHierarchicalIndexByBox(this.element.FirstLayoutBox, 0);
            }

            this.element = null;
        }
    }

    internal class ChangeDocumentPropertyCommandContext<TValue> : ChangeDocumentElementPropertyCommandContext<RadDocument, TValue>
    {
        public ChangeDocumentPropertyCommandContext(RadDocument document, TValue value)
            : base(document, document, value)
        {
        }
    }

    internal class ChangeSectionPropertyCommandContext<TValue> : ChangeDocumentElementPropertyCommandContext<Section, TValue>
    {
        public ChangeSectionPropertyCommandContext(RadDocument document, Section section, TValue value)
            : base(document, section, value)
        {
        }
    }

    internal class ChangeImagePropertyCommandContext<TValue> : ChangeDocumentElementPropertyCommandContext<ImageInline, TValue>
    {
        public ChangeImagePropertyCommandContext(RadDocument document, ImageInline image, TValue value)
            : base(document, image, value)
        {
        }
    }

    internal class ChangeFloatingBlockPropertyCommandContext<TValue> : ChangeDocumentElementPropertyCommandContext<FloatingBlock, TValue>
    {
        public ChangeFloatingBlockPropertyCommandContext(RadDocument document, FloatingBlock floatingBlock, TValue value)
            : base(document, floatingBlock, value)
        {
        }
    }

    internal class ChangeDocumentElementTagCommandContext : ChangeDocumentElementPropertyCommandContext<DocumentElement, string>
    {
        public ChangeDocumentElementTagCommandContext(RadDocument document, DocumentElement element, string tag)
            : base(document, element, tag)
        {
        }
    }
}
