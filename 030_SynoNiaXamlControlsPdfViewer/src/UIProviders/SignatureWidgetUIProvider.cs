/*
 * Turns a left-button release on a signature widget into a dialog command on the owning
 * RadPdfViewer. After the base handling, it builds a command context for the widget's
 * SignatureField and tries the signature-properties dialog first. It falls back to the
 * sign-signature dialog only when the properties command cannot execute. If the presenter's owner
 * is not a RadPdfViewer, or the field is not a SignatureField, nothing more happens.
 */
using SynoNia.Xaml.Controls.PdfViewer.Commands;
using SynoNia.Xaml.Controls.PdfViewer.Layers;
using SynoNia.Xaml.Controls.PdfViewer.Layout;
using Telerik.Windows.Documents.Fixed.Model.Annotations;
using Telerik.Windows.Documents.Fixed.Model.InteractiveForms;

namespace SynoNia.Xaml.Controls.PdfViewer.UIProviders
{
    class SignatureWidgetUIProvider : WidgetUIProvider<SignatureWidget>
    {
        public SignatureWidgetUIProvider(UILayerInitializeContext context, AnnotationLayoutInfo<SignatureWidget> annotationLayoutInfo)
            : base(context, annotationLayoutInfo)
        {
        }

        public override void DoOnMouseLeftButtonUp()
        {
            base.DoOnMouseLeftButtonUp();

            RadPdfViewer radPdfViewer = Context.Presenter.Owner as RadPdfViewer;
            if (radPdfViewer is null)
            {
                return;
            }

            if (this.Annotation.Field is SignatureField signatureField)
            {
                ShowSignaturePropertiesDialogCommandContext signaturePropertiesCommandContext = new ShowSignaturePropertiesDialogCommandContext
                {
                    SignatureField = signatureField,
                    SignatureValidationProperties = radPdfViewer.SignatureValidationProperties,
                };

                // CanExecute of the properties command decides which of the two dialogs this click
                // opens.
                if (radPdfViewer.CommandDescriptors.ShowSignaturePropertiesDialogCommandDescriptor.Command.CanExecute(signaturePropertiesCommandContext))
                {
                    radPdfViewer.CommandDescriptors.ShowSignaturePropertiesDialogCommandDescriptor.Command.Execute(signaturePropertiesCommandContext);
                    // Returning here keeps one click from opening both dialogs.
                    return;
                }

                ShowSignSignatureDialogCommandContext signSignatureCommandContext = new ShowSignSignatureDialogCommandContext
                {
                    SignatureField = signatureField,
                };

                if (radPdfViewer.CommandDescriptors.ShowSignSignatureDialogCommandDescriptor.Command.CanExecute(signSignatureCommandContext))
                {
                    radPdfViewer.CommandDescriptors.ShowSignSignatureDialogCommandDescriptor.Command.Execute(signSignatureCommandContext);
                }
            }
        }
    }
}
