using SynoNia.Xaml.Controls.PdfViewer.Dialogs.ViewModels;
using Windows.System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using System.Linq;

namespace SynoNia.Xaml.Controls.PdfViewer.Dialogs
{
    /// <summary>
    /// A RadWindow dialog that Find the text in document.
    /// </summary>
    public sealed partial class FindDialog : RadWindow, IFindDialog
    {
        private FindDialogViewModel findDialogViewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="FindDialog"/> class.
        /// </summary>
        public FindDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <param name="context">The context.</param>
        public void ShowDialog(FindDialogContext context)
        {
            // Owner and theme are set before the dialog opens so it matches the viewer.
            this.PrepareWindow(context.FixedDocumentViewer);
            this.findDialogViewModel = new FindDialogViewModel(context);
            this.DataContext = this.findDialogViewModel;

            this.ResizeMode = ResizeMode.NoResize;
            // Centred on screen, unlike the password and signature dialogs, which centre on their
            // owner.
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            this.ShowDialog();
        }

        private void OnTextBoxLoaded(object sender, RoutedEventArgs e)
        {
            // Cleared on every load so a reopened dialog does not show the previous search text.
            this.TextBoxFind.Text = string.Empty;
            this.TextBoxFind.Focus(FocusState.Programmatic);
        }

        private void OnKeyDown(object sender, KeyRoutedEventArgs e)
        {
            if (e.Key == VirtualKey.Escape)
            {
                this.Close();
            }
        }

        private void PrepareWindow(Control parentControl)
        {
            // Takes the outermost ContentControl ancestor, or null if there is none; an enclosing
            // WindowBase, when found, replaces it.
            this.Owner = parentControl.GetParents().OfType<ContentControl>().LastOrDefault();
            this.RequestedTheme = parentControl.ActualTheme;
            var window = this.GetParent<WindowBase>();
            if (window != null)
            {
                this.Owner = window;
            }
        }
    }

    /// <summary>
    /// A class that provieds data for showing <see cref="FindDialog"/>.
    /// </summary>
    public sealed class FindDialogContext : FixedDocumentViewerDialogContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FindDialogContext"/> class.
        /// </summary>
        /// <param name="fixedDocumentViewer"><see cref="FixedDocumentViewerBase"/></param>
        public FindDialogContext(FixedDocumentViewerBase fixedDocumentViewer)
            : base(fixedDocumentViewer)
        {
        }
    }
}
