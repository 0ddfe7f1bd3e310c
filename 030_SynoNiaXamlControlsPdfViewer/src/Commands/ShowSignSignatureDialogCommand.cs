/*
 * Opens the signing dialog for a signature field that is not yet signed. The caller passes a
 * ShowSignSignatureDialogCommandContext as the command parameter. CanExecuteOverride checks that
 * context, and Execute hands its field and the viewer to the dialog obtained from
 * ExtensibilityManager.
 */
using SynoNia.Xaml.Controls.PdfViewer.Dialogs;
using SynoNia.Xaml.Controls.PdfViewer.Extensibility;

namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    /// <summary>
    /// Command parameter that carries the signature field to be signed.
    /// </summary>
    public class ShowSignSignatureDialogCommandContext
    {
        public Windows.Documents.Fixed.Model.InteractiveForms.SignatureField SignatureField
        {
            get;
            set;
        }
    }

    public class ShowSignSignatureDialogCommand : FixedDocumentViewerCommandBase
    {
        public ShowSignSignatureDialogCommand(FixedDocumentViewerBase fixedDocumentViewerBase)
           : base(fixedDocumentViewerBase)
        {
        }

        public override bool CanExecuteOverride(object parameter)
        {
            ShowSignSignatureDialogCommandContext context = parameter as ShowSignSignatureDialogCommandContext;
            // Rejected when the parameter is null or of another type, when it has no field, or
            // when the field already holds a signature.
            if (context == null ||
                context.SignatureField == null ||
                context.SignatureField.Signature != null)
            {
                return false;
            }

            return ExtensibilityManager.GetSignSignatureDialog() != null;
        }

        public override void Execute(object parameter)
        {
            if (!this.CanExecute(parameter))
            {
                return;
            }

            ShowSignSignatureDialogCommandContext context = (ShowSignSignatureDialogCommandContext)parameter;
            // The dialog context receives the field itself, not the command context, together with
            // the viewer.
            ExtensibilityManager.GetSignSignatureDialog().ShowDialog(
                                    new SignSignatureDialogContext(
                                        context.SignatureField,
                                        this.Viewer));
        }
    }
}
