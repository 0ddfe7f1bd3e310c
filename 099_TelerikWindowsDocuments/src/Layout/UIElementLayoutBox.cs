using System.Windows;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// The layout box of an inline UI container: as large as the container says; the UI layers show its element there.
    /// </summary>
    public class UIElementLayoutBox : InlineLayoutBox
    {
        public UIElementLayoutBox(DocumentElement associatedDocumentElement, DocumentStructureCollection collection)
            : base(associatedDocumentElement, collection)
        {
        }

        public InlineUIContainer AssociatedInlineUIContainer
        {
            get
            {
                return (InlineUIContainer)this.AssociatedDocumentElement;
            }
        }

        public UIElement GetUIElement()
        {
            return this.AssociatedInlineUIContainer.UiElement;
        }

        public override LayoutElement CreateLayoutElement()
        {
            return new UIElementLayoutBox(this.AssociatedDocumentElement, this.DocumentCollection);
        }

        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            return new SizeF((float)this.AssociatedInlineUIContainer.Width, (float)this.AssociatedInlineUIContainer.Height);
        }
    }
}
