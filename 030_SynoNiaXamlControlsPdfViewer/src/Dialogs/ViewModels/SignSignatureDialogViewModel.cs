/*
 * Drives the dialog that signs one PDF signature field with a .pfx certificate, which the user
 * picks through a file picker or enters as a path. The view passes the password to SubmitCommand
 * as a SecureString. Submission reads the certificate bytes if only a path is known, checks the
 * bytes and the password, opens the certificate, builds one appearance per widget of the field,
 * and runs the viewer's sign command. Failures are reported through ErrorContent. Success clears
 * the cached bytes and raises RequestDialogClose.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Input;
using Telerik.Core;
using SynoNia.Xaml.Controls.PdfViewer.Commands;
using SynoNia.Xaml.Controls.Win32;
using Telerik.Windows.Documents.Fixed.Model.Annotations;
using Telerik.Windows.Documents.Fixed.Model.Editing;
using Telerik.Windows.Documents.Fixed.Model.Resources;
using Windows.Storage.Pickers;

using WinSystemIO = System.IO;

namespace SynoNia.Xaml.Controls.PdfViewer.Dialogs.ViewModels
{
    public class SignSignatureDialogViewModel : DialogViewModelBase<SignSignatureDialogContext>
    {
        const string PfxFileExtension = ".pfx";

        string certificatePathContent;
        string passwordWatermarkContent;
        /// <summary>
        /// Certificate file contents; null means they still have to be read from
        /// CertificatePathContent when the user submits.
        /// </summary>
        byte[] certificateRawData;
        string selectCertificateWatermarkContent;
        string errorContent;
        /// <summary>
        /// True only while the picker handler assigns the path, so the setter keeps the bytes the
        /// picker has just read.
        /// </summary>
        bool selectingCertificateFromDialog;

        public SignSignatureDialogViewModel(SignSignatureDialogContext context)
            : base(context)
        {
            this.SelectCertificateCommand = new DelegateCommand(this.OnSelectCertificateCommandExecute);
            // Submit can execute only with a SecureString parameter; the select command has no
            // CanExecute check.
            this.SubmitCommand = new DelegateCommand(this.OnSubmitCommandExecute, this.OnSubmitCommandCanExecute);

            this.InitData();
        }

        /// <summary>
        /// Raised by CloseDialog after a successful signing so the hosting view can close its
        /// window.
        /// </summary>
        public event EventHandler RequestDialogClose;

        public ICommand SelectCertificateCommand { get; set; }

        public ICommand SubmitCommand { get; set; }

        public string CertificatePathContent
        {
            get
            {
                return this.certificatePathContent;
            }
            set
            {
                if (this.certificatePathContent != value)
                {
                    // Spaces and double quotes are trimmed from both ends, so a pasted path such
                    // as "C:\certs\my.pfx" followed by a space is stored as C:\certs\my.pfx.
                    this.certificatePathContent = value.Trim(' ', '"');

                    // A typed path discards any cached bytes so submit reads the new file, while
                    // an assignment from the picker keeps them.
                    if (!this.selectingCertificateFromDialog)
                        this.certificateRawData = null;
                    
                    this.OnPropertyChanged(nameof(this.CertificatePathContent));
                }
            }
        }

        public string PasswordWatermarkContent
        {
            get
            {
                return this.passwordWatermarkContent;
            }
            set
            {
                if (this.passwordWatermarkContent != value)
                {
                    this.passwordWatermarkContent = value;
                    this.OnPropertyChanged(nameof(this.PasswordWatermarkContent));
                }
            }
        }

        public string SelectCertificateWatermarkContent
        {
            get
            {
                return this.selectCertificateWatermarkContent;
            }
            set
            {
                if (this.selectCertificateWatermarkContent != value)
                {
                    this.selectCertificateWatermarkContent = value;
                    this.OnPropertyChanged(nameof(this.SelectCertificateWatermarkContent));
                }
            }
        }

        public string ErrorContent
        {
            get
            {
                return this.errorContent;
            }
            set
            {
                if (this.errorContent != value)
                {
                    this.errorContent = value;
                    this.OnPropertyChanged(nameof(this.ErrorContent));
                }
            }
        }

        /// <summary>
        /// Lazily yields one appearance form per widget of the field, showing the signer's common
        /// name and the signing time, scaled to fit and centred in the widget rectangle. As an
        /// iterator, its body, including reading the clock, runs only when the result is
        /// enumerated, and each enumeration creates new FormSource objects.
        /// </summary>
        public virtual IEnumerable<FormSource> GetSignatureAppearancesFormSource(X509Certificate2 certificate)
        {
            string certCommonName = certificate.Subject;
            // Uses the first comma-separated part that starts with CN= and is longer than three
            // characters, so CN=Test Signer, OU=Unit gives Test Signer; if no part matches, the
            // whole subject string is shown.
            foreach (string part in certCommonName.Split(','))
            {
                string trimmedPart = part.Trim();
                if (trimmedPart.Length > 3 && trimmedPart.Substring(0, 3) == "CN=")
                {
                    certCommonName = trimmedPart.Substring(3);
                    break;
                }
            }

            // Invariant culture keeps the / and : separators fixed whatever the user's regional
            // settings.
            string timeOfSigning = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss zzz", DateTimeFormatInfo.InvariantInfo);

            foreach (var widget in this.Context.SignatureField.Widgets)
            {
                FormSource source = new FormSource();
                source.Size = widget.Rect.Size;
                Block contentBlock = new Block();
                contentBlock.InsertText(string.Format(LocalizationManager.Instance.GetString("PdfViewer_SignSignatureDialogViewModel_AppearanceDigitallySignedTextFormat"), certCommonName));
                contentBlock.InsertLineBreak();
                contentBlock.InsertText(string.Format(LocalizationManager.Instance.GetString("PdfViewer_SignSignatureDialogViewModel_AppearanceDateTextFormat"), timeOfSigning));

                var blockSize = contentBlock.Measure();

                // Uniform scale that fits the text block inside the widget: for a 200 by 50 widget
                // and a 100 by 20 block the scales are 2 and 2.5, so 2 is used.
                double blockFitWidthScale = widget.Rect.Size.Width / blockSize.Width;
                double blockFitHeightScale = widget.Rect.Size.Height / blockSize.Height;

                double blockFitScale = Math.Min(blockFitWidthScale, blockFitHeightScale);

                // Leftover space is split evenly on each side; in that example the scaled block is
                // 200 by 40, giving offsets of 0 and 5.
                double xOffsetToCenterBlock = (widget.Rect.Size.Width - blockFitScale * blockSize.Width) / 2;
                double yOffsetToCenterBlock = (widget.Rect.Size.Height - blockFitScale * blockSize.Height) / 2;

                FixedContentEditor editor = new FixedContentEditor(source);
                editor.Position.Translate(xOffsetToCenterBlock, yOffsetToCenterBlock);
                editor.Position.Scale(blockFitScale, blockFitScale);
                editor.DrawBlock(contentBlock);

                yield return source;
            }
        }

        /// <summary>
        /// Lets the user choose a .pfx file, with nothing changed if the picker is cancelled, and
        /// reads the file into a buffer sized to the file so that submit uses these bytes.
        /// </summary>
        async void OnSelectCertificateCommandExecute(object obj)
        {
            FileOpenPicker openPicker = new FileOpenPicker();
            openPicker.SuggestedStartLocation = PickerLocationId.Desktop;
            openPicker.FileTypeFilter.Add(PfxFileExtension);
            
			WinUIConversionUtil.InitFileOpenPicker(openPicker);
            var file = await openPicker.PickSingleFileAsync();

			if (file != null)
			{
				using (var fileStream = await file.OpenReadAsync())
				{
					byte[] rawData = new byte[fileStream.Size];
					fileStream.AsStreamForRead().Read(rawData, 0, rawData.Length);

					// The flag is set before the path is assigned and cleared after it, so the
					// setter keeps the bytes read here.
					this.selectingCertificateFromDialog = true;
					this.certificateRawData = rawData;
					this.CertificatePathContent = file.Path;
					this.selectingCertificateFromDialog = false;
				}
			}
        }

        private bool OnSubmitCommandCanExecute(object obj)
        {
            return obj is SecureString;
        }

        /// <summary>
        /// Checks run in this order: load bytes for a typed path, require non-empty bytes, require
        /// a non-empty password, then open the certificate. Each failure sets a localized
        /// ErrorContent and returns, leaving the dialog open.
        /// </summary>
        private void OnSubmitCommandExecute(object obj)
        {
            // Bytes already exist when the file came from the picker or an earlier submit read the
            // same path; otherwise a typed path is read from disk here.
            if (this.certificateRawData == null && !string.IsNullOrEmpty(this.CertificatePathContent))
            {
                if (WinSystemIO.File.Exists(this.CertificatePathContent))
                {
                    this.certificateRawData = WinSystemIO.File.ReadAllBytes(this.CertificatePathContent);
                }
                else
                {
                    this.ErrorContent = LocalizationManager.Instance.GetString("PdfViewer_SignSignatureDialogViewModel_SelectedCertificateDoesNotExists");
                    return;
                }
            }
            // Reached with null bytes when no path was given, and with zero length when the chosen
            // file is empty.
            if (this.certificateRawData == null || this.certificateRawData.Length == 0)
            {
                this.ErrorContent = LocalizationManager.Instance.GetString("PdfViewer_SignSignatureDialogViewModel_SelectCertificateError");
                return;
            }

            SecureString password = (SecureString)obj;

            if (password.Length == 0)
            {
                this.ErrorContent = LocalizationManager.Instance.GetString("PdfViewer_SignSignatureDialogViewModel_EnterPasswordError");
                return;
            }

            X509Certificate2 certificate = null;

            // A CryptographicException covers both a wrong password and a file that cannot be
            // opened as a certificate, so one combined message is shown.
            try
            {
                certificate = new X509Certificate2(this.certificateRawData, password);
                this.ErrorContent = string.Empty;
            }
            catch (CryptographicException)
            {
                this.ErrorContent = LocalizationManager.Instance.GetString("PdfViewer_SignSignatureDialogViewModel_CertificateOrPasswordError");
                return;
            }

            SignSignatureFieldCommandContext signContext = new SignSignatureFieldCommandContext(this.Context.SignatureField, certificate);
            // The appearance sequence is lazy, so its forms are built whenever the sign command
            // enumerates it.
            signContext.Appearances = this.GetSignatureAppearancesFormSource(certificate);

            this.Context.FixedDocumentViewer.CommandDescriptors.SignSignatureCommandDescriptor.Command.Execute(signContext);
            this.CloseDialog();
        }

        /// <summary>
        /// Drops the cached certificate bytes before asking the view to close.
        /// </summary>
        private void CloseDialog()
        {
            this.certificateRawData = null;

            if (this.RequestDialogClose != null)
            {
                this.RequestDialogClose(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Because the flag is false at construction, setting the empty path here also leaves
        /// certificateRawData null.
        /// </summary>
        private void InitData()
        {
            this.PasswordWatermarkContent = LocalizationManager.Instance.GetString("PdfViewer_SignSignatureDialogViewModel_EnterPassword");
            this.SelectCertificateWatermarkContent = LocalizationManager.Instance.GetString("PdfViewer_SignSignatureDialogViewModel_SelectCertificate");
            this.CertificatePathContent = string.Empty;
            this.ErrorContent = string.Empty;
        }
    }
}
