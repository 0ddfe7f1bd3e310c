/*
 * Asks the user for a document password in a small window tied to the viewer. ShowDialog gives the
 * window an owner and theme from the viewer, then shows it unresizable and centred on that owner.
 * The password box is cleared and focused each time it loads. Confirming copies the typed text
 * into Password and closes, while cancelling just closes, so callers read Password once the dialog
 * is closed.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using System.Linq;

namespace SynoNia.Xaml.Controls.PdfViewer.Dialogs
{
    /// <summary>
    /// A RadWindow dialog that enters the password of the pdf document.
    /// </summary>
    public sealed partial class PasswordRequiredDialog : RadWindow, IPasswordRequiredDialog
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PasswordRequiredDialog"/> class.
        /// </summary>
        public PasswordRequiredDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets the entered password.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <param name="context">The context.</param>
        public void ShowDialog(FixedDocumentViewerDialogContext context)
        {
            // Owner and theme are set here before the window is shown, because centring on the
            // owner needs an owner.
            this.PrepareWindow(context.FixedDocumentViewer);

            this.ResizeMode = ResizeMode.NoResize;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            this.ShowDialog();
        }

        private void OnPasswordBoxLoaded(object sender, RoutedEventArgs e)
        {
            // Clearing on load means a value typed in an earlier showing never comes back.
            this.passwordBox.Password = string.Empty;
            this.passwordBox.Focus(FocusState.Programmatic);
        }

        private void OnConfirmButtonClick(object sender, RoutedEventArgs e)
        {
            this.ConfirmDialog();
        }

        private void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ConfirmDialog()
        {
            // Within this class Password is written only here, so a cancelled dialog leaves it
            // with whatever value it already had.
            this.Password = this.passwordBox.Password;
            this.Close();
        }

        private void PrepareWindow(Control parentControl)
        {
            // The provisional owner is the first ContentControl that GetParents yields, or null if
            // there is none.
            this.Owner = parentControl.GetParents().OfType<ContentControl>().FirstOrDefault();
            this.RequestedTheme = parentControl.ActualTheme;
            // If the dialog has a WindowBase parent, that window takes over as owner.
            var window = this.GetParent<WindowBase>();
            if (window != null)
            {
                this.Owner = window;
            }
        }
    }
}
