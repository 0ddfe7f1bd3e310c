using System;
using System.Linq;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// Represents a Footer presenter that hosts the Footer body.
    /// </summary>
    public class FooterPresenter : HeaderFooterPresenterBase
    {
        /// <summary>
        /// Gets the type of the document editor.
        /// </summary>
        public override DocumentEditorType DocumentEditorType
        {
            get
            {
                return DocumentEditorType.Footer;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FooterPresenter" /> class.
        /// </summary>
        public FooterPresenter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FooterPresenter" /> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public FooterPresenter(DocumentPagePresenter owner)
            : base(owner)
        {
        }

        protected override RadDocument GetBody()
        {
            Footer footer = this.AssociatedSectionBox.GetFooter();

            if (footer.Body == null)
            {
                return null;
            }

            return footer.Body.CreateDeepCopy(false);
        }

        protected override void UpdateSource()
        {
            RadDocument documentCopy = this.BodyRichTextBox.Document.CreateDeepCopy(false);
            // The stored footer body always starts numbering at 1.
            documentCopy.Sections.First.FirstPageNumber = 1;

            // Remove the default Padding of the RadDocument, because the Footer paddings are managed by the Footer.
            documentCopy.FlowModePadding = new Padding(0);

            this.OwnerDocumentEditor.HeaderFooterUIContext.UpdateFooter(this.AssociatedSectionBox.AssociatedSection, this.AssociatedSectionBox.GetHeaderFooterType(), new Footer() { Body = documentCopy });
        }

        protected override void UpdateBodyMargin()
        {
            Padding bodyMargin = this.AssociatedSectionBox.GetFooterContentMargins();

            // With no stored footer, the top margin pushes the empty editing area down so it lines
            // up with the page's bottom margin.
            if (this.AssociatedSectionBox.GetFooter().Body == null)
            {
                Section section = this.AssociatedSectionBox.AssociatedSection;
                RadDocument docuemnt = this.BodyRichTextBox.Document;
                // Example: with a desired height of 40, vertical padding of 10 and
                // FooterBottomMargin 20, the footer needs 50; with a bottom page margin of 72 the
                // top margin is 22, and it is clamped at 0 when the footer is taller.
                float desiredFooterHeight = docuemnt.DesiredSize.Height - docuemnt.FlowModePadding.Vertical + section.FooterBottomMargin;
                int bodyMarginTop = (int)Math.Round(Math.Max(0f, section.ActualPageMargin.Bottom - desiredFooterHeight));

                bodyMargin.Top = bodyMarginTop;
            }

            this.BodyRichTextBox.Padding = bodyMargin.ToThickness();
        }

        protected override void UpdateOwnerUIContext()
        {
            this.OwnerDocumentEditor.HeaderFooterUIContext.IsHeaderFocused = false;
        }

        protected override void UpdateOwnerEditingContext(HeaderFooterEditingContext context)
        {
            this.OwnerDocumentEditor.CurrentEditingContext.SetFooterContext(context);
        }

        public override double GetUIHeight()
        {
            return this.AssociatedSectionBox.CalculateFinalBottomPageMargin();
        }
    }
}
