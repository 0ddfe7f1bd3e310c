/*
 * Opens the signature properties dialog for a field that already carries a signature. The command
 * parameter must be a ShowSignaturePropertiesDialogCommandContext. CanExecuteOverride validates
 * it, and Execute passes its field, the viewer and its validation properties to the dialog
 * obtained from ExtensibilityManager.
 */
using SynoNia.Xaml.Controls.PdfViewer.Dialogs;
using SynoNia.Xaml.Controls.PdfViewer.Extensibility;

namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    /// <summary>
    /// Command parameter that holds the signed field and the validation properties the dialog
    /// should show.
    /// </summary>
    public class ShowSignaturePropertiesDialogCommandContext
    {
        public Windows.Documents.Fixed.Model.InteractiveForms.SignatureField SignatureField
        {
            get;
            set;
        }

        public Windows.Documents.Fixed.Model.DigitalSignatures.SignatureValidationProperties SignatureValidationProperties
        {
            get;
            set;
        }
    }

    public class ShowSignaturePropertiesDialogCommand : FixedDocumentViewerCommandBase
    {
        public ShowSignaturePropertiesDialogCommand(FixedDocumentViewerBase fixedDocumentViewerBase)
            : base(fixedDocumentViewerBase)
        {
        }

        public override bool CanExecuteOverride(object parameter)
        {
            ShowSignaturePropertiesDialogCommandContext context = parameter as ShowSignaturePropertiesDialogCommandContext;
            // Returns false when the parameter is null or of another type, when the field is
            // missing or unsigned, or when the signature's Properties report
            // HasValidationRequiredProperties as false.
            if (context == null ||
                context.SignatureField == null ||
                context.SignatureField.Signature == null ||
                context.SignatureField.Signature.Properties.HasValidationRequiredProperties == false)
            {
                return false;
            }

            return ExtensibilityManager.GetSignaturePropertiesdDialog() != null;
        }

        public override void Execute(object parameter)
        {
            if (!this.CanExecute(parameter))
            {
                return;
            }

            ShowSignaturePropertiesDialogCommandContext context = (ShowSignaturePropertiesDialogCommandContext)parameter;
            // SignatureValidationProperties goes into the dialog context exactly as the caller set
            // it, including null, since the checks above cover only the field and its signature.
            ExtensibilityManager.GetSignaturePropertiesdDialog().ShowDialog(
            new SignaturePropertiesDialogContext(context.SignatureField, this.Viewer)
            {
                SignatureValidationProperties = context.SignatureValidationProperties
            });
        }
    }
}
