using SynoNia.Xaml.Controls.PdfViewer;
using Telerik.Windows.Documents.Fixed.Model.InteractiveForms;

namespace SynoNia.Xaml.Controls.PdfViewer.Dialogs
{
    /// <summary>
    /// Represents context class for <see cref="ISignSignatureDialog"/>.
    /// </summary>
    public class SignSignatureDialogContext : FixedDocumentViewerDialogContext
    {
        /// <summary>
        /// Stored as given; the constructor does not check for null, so callers that read
        /// SignatureField must be handed a context built with a real field.
        /// </summary>
        readonly SignatureField signatureField;

        /// <summary>
        /// Initializes a new instance of the <see cref="SignSignatureDialogContext"/> class.
        /// </summary>
        public SignSignatureDialogContext(SignatureField signatureField, FixedDocumentViewerBase fixedDocumentViewer) :
            base(fixedDocumentViewer)
        {
            this.signatureField = signatureField;
        }

        /// <summary>
        /// Gets the field signature.
        /// </summary>
        /// <value>The field signature.</value>
        public SignatureField SignatureField
        {
            get { return this.signatureField; }
        }
    }
}
