using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// The layout box of an inline image: as large as the image's bounding box at its rotation; one caret position.
    /// </summary>
    public class ImageLayoutBox : InlineLayoutBox
    {
        public ImageLayoutBox(DocumentElement associatedDocumentElement, DocumentStructureCollection collection)
            : base(associatedDocumentElement, collection)
        {
        }

        public ImageInline AssociatedInlineImage
        {
            get
            {
                return (ImageInline)this.AssociatedDocumentElement;
            }
        }

        public override int PositionsCountInBox
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// The width the image may take in its column of the section.
        /// </summary>
        public double GetImageWidthRespectingSectionColumns(SectionLayoutBox parentSectionBox)
        {
            return ImageDocumentElementHelper.GetImageWidthRespectingSectionColumns(this, parentSectionBox);
        }

        public override LayoutElement CreateLayoutElement()
        {
            return new ImageLayoutBox(this.AssociatedDocumentElement, this.DocumentCollection);
        }

        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            return ImageDocumentElementHelper.GetImageBoxLayoutSize(this.AssociatedInlineImage);
        }
    }
}
