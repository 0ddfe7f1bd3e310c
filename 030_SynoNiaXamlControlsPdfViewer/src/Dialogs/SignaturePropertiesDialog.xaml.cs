/*
 * Shows a signature field's certificate details in a fixed-size window centred on its owner.
 * ShowDialog checks the context, takes owner and theme from the viewer, and builds a view model.
 * It uses ViewModelCreator when one is set and the default SignaturePropertiesDialogViewModel
 * otherwise. The model is bound as DataContext and told to fill its content before the window
 * opens. The Close button and the Escape key both close the window.
 */
using System;
using SynoNia.Xaml.Controls.PdfViewer.Dialogs.ViewModels;
using Telerik.Windows.Documents.Utilities;
using Windows.System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using System.Linq;

namespace SynoNia.Xaml.Controls.PdfViewer.Dialogs
{
	/// <summary>
	/// A RadWindow dialog that displays all certificate information from specific signature.
	/// </summary>
    public sealed partial class SignaturePropertiesDialog : RadWindow, ISignaturePropertiesDialog
    {
        /// <summary>
        /// Replaced on every ShowDialog call and kept as the bound DataContext while the window is
        /// open.
        /// </summary>
        private SignaturePropertiesDialogViewModel signaturePropertiesDialogViewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="SignaturePropertiesDialog"/> class.
        /// </summary>
        public SignaturePropertiesDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the function to create the view model for this dialog.
        /// </summary>
        /// <value>The view model creator function.</value>
        public Func<SignaturePropertiesDialogContext, SignaturePropertiesDialogViewModel> ViewModelCreator { get; set; }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <param name="context">The context.</param>
        public void ShowDialog(SignaturePropertiesDialogContext context)
        {
            // A null context throws here, before any window state is changed.
            Guard.ThrowExceptionIfNull(context, "context");

            this.PrepareWindow(context.FixedDocumentViewer);
            this.signaturePropertiesDialogViewModel = this.GetViewModel(context);
            this.DataContext = this.signaturePropertiesDialogViewModel;
            // This runs after DataContext is assigned, so the bindings already point at the model
            // whose content is filled.
            this.signaturePropertiesDialogViewModel.UpdateUIContent();

            this.ResizeMode = ResizeMode.NoResize;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            this.ShowDialog();
        }

        private SignaturePropertiesDialogViewModel GetViewModel(SignaturePropertiesDialogContext context)
        {
            // Setting ViewModelCreator lets a caller supply a subclassed or preconfigured view
            // model for the same context.
            if (this.ViewModelCreator != null)
            {
                return this.ViewModelCreator(context);
            }

            return new SignaturePropertiesDialogViewModel(context);
        }

        private void CloseButtonClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void OnKeyDown(object sender, KeyRoutedEventArgs e)
        {
            // Escape behaves the same as the Close button.
            if (e.Key == VirtualKey.Escape)
            {
                this.Close();
            }
        }

        private void PrepareWindow(Control parentControl)
        {
            // The provisional owner is the last ContentControl that GetParents yields; it is
            // replaced below when a WindowBase parent exists.
            this.Owner = parentControl.GetParents().OfType<ContentControl>().LastOrDefault();
            this.RequestedTheme = parentControl.ActualTheme;
            var window = this.GetParent<WindowBase>();
            if(window != null)
            {
                this.Owner = window;
            }
        }
    }
}
