using System.Linq;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// Represents a Header presenter that hosts the Header body (as the footer presenter does at the page's foot:
    /// the header sits in the page's top margin, from the header's top margin down).
    /// </summary>
    public class HeaderPresenter : HeaderFooterPresenterBase
    {
        /// <summary>
        /// Gets the type of the document editor.
        /// </summary>
        public override DocumentEditorType DocumentEditorType
        {
            get
            {
                return DocumentEditorType.Header;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HeaderPresenter" /> class.
        /// </summary>
        public HeaderPresenter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HeaderPresenter" /> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public HeaderPresenter(IUILayerContainer owner)
            : base(owner)
        {
        }

        protected override RadDocument GetBody()
        {
            Header header = this.AssociatedSectionBox.GetHeader();

            if (header.Body == null)
            {
                return null;
            }

            return header.Body.CreateDeepCopy(false);
        }

        protected override void UpdateSource()
        {
            RadDocument documentCopy = this.BodyRichTextBox.Document.CreateDeepCopy(false);
            // The stored header body always starts numbering at 1.
            documentCopy.Sections.First.FirstPageNumber = 1;

            // The header's paddings are the header's own, not the document's.
            documentCopy.FlowModePadding = new Padding(0);

            this.OwnerDocumentEditor.HeaderFooterUIContext.UpdateHeader(this.AssociatedSectionBox.AssociatedSection, this.AssociatedSectionBox.GetHeaderFooterType(), new Header() { Body = documentCopy });
        }

        protected override void UpdateBodyMargin()
        {
            this.BodyRichTextBox.Padding = this.AssociatedSectionBox.GetHeaderContentMargins().ToThickness();
        }

        protected override void UpdateOwnerUIContext()
        {
            this.OwnerDocumentEditor.HeaderFooterUIContext.IsHeaderFocused = true;
        }

        protected override void UpdateOwnerEditingContext(HeaderFooterEditingContext context)
        {
            this.OwnerDocumentEditor.CurrentEditingContext.SetHeaderContext(context);
        }

        public override double GetUIHeight()
        {
            return this.AssociatedSectionBox.CalculateFinalTopPageMargin();
        }
    }
}
