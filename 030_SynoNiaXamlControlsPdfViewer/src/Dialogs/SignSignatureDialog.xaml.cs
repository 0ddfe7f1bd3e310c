using System;
using System.CodeDom.Compiler;
using System.Linq;
using System.Security;
using SynoNia.Xaml.Controls.PdfViewer.Dialogs.ViewModels;
using Telerik.Windows.Documents.Utilities;

using WinControls = Microsoft.UI.Xaml.Controls;
using WinMediaControl = Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Input;
using WinSystem = global::Windows.System;
using Microsoft.UI.Xaml.Markup;

namespace SynoNia.Xaml.Controls.PdfViewer.Dialogs
{
    /// <summary>
    /// Represents dialog for signing a signature field.
    /// </summary>
    public sealed class SignSignatureDialog : UI.RadWindow, ISignSignatureDialog, IComponentConnector
    {
        [GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 1.0.0.0")] private RadButton signButton;
        [GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 1.0.0.0")] private RadButton closeButton;
        [GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 1.0.0.0")] private WinControls.TextBox watermarkTextBox;
        [GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 1.0.0.0")] private RadButton selectCertificateButton;
        [GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 1.0.0.0")] private WinControls.PasswordBox passwordBox;
        [GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 1.0.0.0")] private bool _contentLoaded;
        private SignSignatureDialogViewModel viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="SignSignatureDialog"/> class.
        /// </summary>
        public SignSignatureDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the view model creator.
        /// </summary>
        public Func<SignSignatureDialogContext, SignSignatureDialogViewModel> ViewModelCreator { get; set; }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <param name="context">The context.</param>
        public void ShowDialog(SignSignatureDialogContext context)
        {
            Guard.ThrowExceptionIfNull(context, nameof(context));

            this.PrepareWindow(context.FixedDocumentViewer);
            this.viewModel = this.GetViewModel(context);
            this.DataContext = this.viewModel;
            this.viewModel.RequestDialogClose += this.ViewModelRequestDialogClose;
            this.ResizeMode = ResizeMode.NoResize;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.ShowDialog();
        }

        protected override void OnClosed()
        {
            base.OnClosed();

            this.passwordBox.Password = null;
            this.viewModel.RequestDialogClose -= this.ViewModelRequestDialogClose;
        }

        private SignSignatureDialogViewModel GetViewModel(SignSignatureDialogContext context)
        {
            if (this.ViewModelCreator != null)
            {
                return this.ViewModelCreator(context);
            }
            else
            {
                return new SignSignatureDialogViewModel(context);
            }
        }

        private void CloseButtonClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void OnKeyDown(object sender, KeyRoutedEventArgs e)
        {
            if (e.Key == WinSystem.VirtualKey.Escape)
            {
                this.Close();
            }
        }

        private void PrepareWindow(WinControls.Control parentControl)
        {
            this.Owner = parentControl.GetParents().OfType<WinControls.ContentControl>().LastOrDefault();

            this.RequestedTheme = parentControl.ActualTheme;

            WindowBase parentWindow = this.GetParent<WindowBase>();

            if (parentWindow != null)
            {
                this.Owner = parentWindow;
            }
        }

        private void SignButtonClick(object sender, RoutedEventArgs e)
        {
            SecureString securedPassword = new SecureString();
            string rawPassword = this.passwordBox.Password;

            for (int i = 0; i < rawPassword.Length; i++)
            {
                var character = rawPassword[i];
                securedPassword.AppendChar(character);
            }

            this.viewModel.SubmitCommand.Execute(securedPassword);
        }

        private void ViewModelRequestDialogClose(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 1.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;
            System.Uri resourceLocator = new System.Uri("ms-appx:///Telerik.WinUI.Controls.PdfViewer/UI/Dialogs/SignSignatureDialog.xaml");
            Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Nested);
        }

        /// <summary>
        /// Connect
        /// </summary>
        [GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 1.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCode]
        public void Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((global::SynoNia.Xaml.Controls.PdfViewer.Dialogs.SignSignatureDialog)target).KeyDown += OnKeyDown;
                    break;
                case 3:
                    this.signButton = global::WinRT.CastExtensions.As<RadButton>(target);
                    ((global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)this.signButton).Click += SignButtonClick;
                    break;
                case 4:
                    this.closeButton = global::WinRT.CastExtensions.As<RadButton>(target);
                    ((global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)this.closeButton).Click += CloseButtonClick;
                    break;
                case 5:
                    this.watermarkTextBox = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBox>(target);
                    break;
                case 6:
                    this.selectCertificateButton = global::WinRT.CastExtensions.As<RadButton>(target);
                    break;
                case 7:
                    this.passwordBox = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.PasswordBox>(target);
                    break;
            }
            this._contentLoaded = true;
        }

        /// <summary>
        /// GetBindingConnector(int connectionId, object target)
        /// </summary>
        [GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 1.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCode]
        public Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
        {
            return null;
        }
    }
}
