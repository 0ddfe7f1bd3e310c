using Telerik.Windows.Documents.Fixed.Model.DigitalSignatures;
using Telerik.Windows.Documents.Fixed.Model.InteractiveForms;

namespace SynoNia.Xaml.Controls.PdfViewer.Dialogs
{
	/// <summary>
	/// A class that provides data for showing <see cref="SignaturePropertiesDialog"/>.
	/// </summary>
	public class SignaturePropertiesDialogContext : FixedDocumentViewerDialogContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SignaturePropertiesDialogContext"/> class.
        /// </summary>
        /// <param name="signatureField"><see cref="SignatureField"/>.</param>
        /// <param name="fixedDocumentViewer"><see cref="FixedDocumentViewerBase"/></param>
        public SignaturePropertiesDialogContext(SignatureField signatureField, FixedDocumentViewerBase fixedDocumentViewer)
            : base(fixedDocumentViewer)
        {
            // The field is not null-checked here; only the viewer is validated by the base
            // constructor.
            this.SignatureField = signatureField;
        }

        /// <summary>
        /// Gets the signaturefield.
        /// </summary>
        public SignatureField SignatureField { get; }

        /// <summary>
        /// Gets or sets the signature validation properties.
        /// </summary>
        public SignatureValidationProperties SignatureValidationProperties { get; set; }
    }
}
