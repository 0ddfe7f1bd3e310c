/*
 * Shows the validation state of one signature field. UpdateUIContent runs the viewer's
 * validate-signatures command for this field alone, takes its single result and derives a general
 * status. It then fills the summary, modification, signer-validity and signing-date texts from
 * that result through virtual methods that subclasses can override. A modified document is
 * reported as Invalid even when the certificate is valid. The property setters raise
 * PropertyChanged on every assignment, even when the value is unchanged.
 */
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Telerik.Core;
using SynoNia.Xaml.Controls.PdfViewer.Commands;
using Telerik.Windows.Documents.Fixed.Model.DigitalSignatures;

namespace SynoNia.Xaml.Controls.PdfViewer.Dialogs.ViewModels
{
    public class SignaturePropertiesDialogViewModel : DialogViewModelBase<SignaturePropertiesDialogContext>, INotifyPropertyChanged
    {
        SignatureGeneralStatus signatureGeneralStatus;
        string signatureValidationContent;
        string documentIsModifiedContent;
        string signerValidityContent;
        string signatureDateContent;


        public SignaturePropertiesDialogViewModel(SignaturePropertiesDialogContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Set only by the three status helpers, which UpdateUIContent calls.
        /// </summary>
        public SignatureGeneralStatus SignatureGeneralStatus
        {
            get
            {
                return this.signatureGeneralStatus;
            }

            // There is no equality check here, so every assignment notifies the view.
            private set
            {
                this.signatureGeneralStatus = value;
                this.OnPropertyChanged(nameof(this.SignatureGeneralStatus));
            }
        } 

        public string SignatureSummaryContent
        {
            get
            {
                return this.signatureValidationContent;
            }

            private set
            {
                this.signatureValidationContent = value;
                this.OnPropertyChanged(nameof(this.SignatureSummaryContent));
            }
        }

        public string DocumentIsModifiedContent
        {
            get
            {
                return this.documentIsModifiedContent;
            }

            private set
            {
                this.documentIsModifiedContent = value;
                this.OnPropertyChanged(nameof(this.DocumentIsModifiedContent));
            }
        }

        public string SignerValidityContent
        {
            get
            {
                return signerValidityContent;
            }

            private set
            {
                this.signerValidityContent = value;
                this.OnPropertyChanged(nameof(this.SignerValidityContent));
            }
        }

        /// <summary>
        /// Unlike the other texts, this one has a public setter.
        /// </summary>
        public string SignatureDateContent
        {
            get
            {
                return this.signatureDateContent;
            }
            set
            {
                this.signatureDateContent = value;
                this.OnPropertyChanged(nameof(this.SignatureDateContent));
            }
        }

        /// <summary>
        /// The constructor fills nothing, so every text stays null until this method runs.
        /// </summary>
        public virtual void UpdateUIContent()
        {
            ValidateSignaturesCommandContext validateContext = new ValidateSignaturesCommandContext();
            // A one-element sequence limits validation to this dialog's field, by name.
            validateContext.FieldNameCollection = System.Linq.Enumerable.Repeat(Context.SignatureField.Name, 1);
            validateContext.ValidationProperties = this.Context.SignatureValidationProperties;

            // The descriptor's command is cast with as; reading Result below depends on it being a
            // ValidateSignaturesCommand.
            ValidateSignaturesCommand validationCommand = this.Context.FixedDocumentViewer.CommandDescriptors.ValidateSignaturesCommandDescriptor.Command as ValidateSignaturesCommand;

            validationCommand.Execute(validateContext);

            // Single requires exactly one result and throws if the command produced none or
            // several.
            SignatureValidationResult validationResult = validationCommand.Result.Single();

            // Precedence: a modified document is Invalid, otherwise a valid certificate is Valid,
            // and any other case is Unknown.
            if (validationResult.IsDocumentModified)
            {
                this.SetInvalidStatus();
            }
            else if (validationResult.IsCertificateValid)
            {
                this.SetValidStatus();
            }
            else
            {
                this.SetUnknownStatus();
            }

            this.UpdateSignatureSummaryContent(validationResult);
            this.UpdateDocumentIsModifiedContent(validationResult);
            this.UpdateSignerValidityContent(validationResult);

            this.UpdateSignatureDateContent(validationResult);
        }

        /// <summary>
        /// Follows the same precedence as the status; in the valid case the signer information is
        /// appended directly after the localized text, with no separator.
        /// </summary>
        protected virtual void UpdateSignatureSummaryContent(SignatureValidationResult validationResult)
        {
            var summaryContent = string.Empty;

            if (validationResult.IsDocumentModified)
            {
                summaryContent = LocalizationManager.Instance.GetString("PdfViewer_SignaturePropertiesDialogViewModel_SignatureIsInvalid");
            }
            else if (validationResult.IsCertificateValid)
            {
                summaryContent = LocalizationManager.Instance.GetString("PdfViewer_SignaturePropertiesDialogViewModel_SignatureIsValid");
                summaryContent += validationResult.SignerInformation;
            }
            else
            {
                summaryContent = LocalizationManager.Instance.GetString("PdfViewer_SignaturePropertiesDialogViewModel_SignatureIsUnknown");
            }


            this.SignatureSummaryContent = summaryContent;
        }

        /// <summary>
        /// Chooses Valid first, then UntrustedRoot when any chain element reports that status flag,
        /// and otherwise Unknown.
        /// </summary>
        protected virtual void UpdateSignerValidityContent(SignatureValidationResult validationResult)
        {
            if (validationResult.IsCertificateValid)
            {
                this.SignerValidityContent = LocalizationManager.Instance.GetString("PdfViewer_SignaturePropertiesDialogViewModel_SignerValidity_Valid");
                return;
            }
            else if (validationResult.CertificatesChainElements != null)
            {
                foreach (var element in validationResult.CertificatesChainElements)
                {
                    if (element.ChainElementStatus.Any(cs => cs.Status == X509ChainStatusFlags.UntrustedRoot))
                    {
                        this.SignerValidityContent = LocalizationManager.Instance.GetString("PdfViewer_SignaturePropertiesDialogViewModel_SignerValidity_UntrustedRoot");
                        return;
                    }
                }
            }

            // The Unknown text is written only while the property is still empty, so text left by
            // an earlier call on this view model is kept.
            if (string.IsNullOrEmpty(this.SignerValidityContent))
            {
                this.SignerValidityContent = LocalizationManager.Instance.GetString("PdfViewer_SignaturePropertiesDialogViewModel_SignerValidity_Unknown");
            }
        }

        /// <summary>
        /// Only IsDocumentModified decides this text; certificate validity has no effect on it.
        /// </summary>
        protected virtual void UpdateDocumentIsModifiedContent(SignatureValidationResult validationResult)
        {
            if (validationResult.IsDocumentModified)
            {
                this.DocumentIsModifiedContent = LocalizationManager.Instance.GetString("PdfViewer_SignaturePropertiesDialogViewModel_IsDocumentModified_True");
            }
            else
            {
                this.DocumentIsModifiedContent = LocalizationManager.Instance.GetString("PdfViewer_SignaturePropertiesDialogViewModel_IsDocumentModified_False");
            }
        }

        /// <summary>
        /// Builds the text as the localized label, a CRLF line break and then the formatted signing
        /// time, read from the field's signature properties; each of the three assignments raises
        /// PropertyChanged.
        /// </summary>
        protected virtual void UpdateSignatureDateContent(SignatureValidationResult validationResult)
        {
            var timeOfSigning = this.Context.SignatureField.Signature.Properties.TimeOfSigning;
            this.SignatureDateContent = LocalizationManager.Instance.GetString("PdfViewer_SignaturePropertiesDialogViewModel_Validation_SigningTime");
            this.SignatureDateContent += "\r\n";
            this.SignatureDateContent += this.GetTimeOfSigning(this.Context.SignatureField.Signature.Properties.TimeOfSigning);
        }

        /// <summary>
        /// Formats with the current culture, so / and : become that culture's date and time
        /// separators, unlike the invariant format used for the signing appearance.
        /// </summary>
        protected virtual string GetTimeOfSigning(System.DateTime timeOfSigning)
        {
            return timeOfSigning.ToString("yyyy/MM/dd HH:mm:ss zzz");
        }

        /// <summary>
        /// Each status helper sets one value, and the setter notifies the view.
        /// </summary>
        private void SetInvalidStatus()
        {
            this.SignatureGeneralStatus = SignatureGeneralStatus.Invalid;
        }

        private void SetValidStatus()
        {
            this.SignatureGeneralStatus = SignatureGeneralStatus.Valid;
        }

        private void SetUnknownStatus()
        {
            this.SignatureGeneralStatus = SignatureGeneralStatus.Unknown;
        }
    }
}
