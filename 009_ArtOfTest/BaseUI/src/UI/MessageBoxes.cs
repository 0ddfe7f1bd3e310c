using System.Windows;

namespace Telerik.TestStudio.BaseUI.UI
{
    /// <summary>
    /// Message boxes of the dialogs.
    /// </summary>
    public static class MessageBoxes
    {
        /// <summary>
        /// The general title displayed on message boxes
        /// </summary>
        public const string MessageBoxTitle = "Contoso - Test Studio";

        /// <summary>
        /// Shows a message with an error icon and an OK button.
        /// </summary>
        public static MessageBoxResult ShowErrorDialog(string message)
        {
            return MessageBox.Show(message, MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// Shows a message with an error icon and the given buttons (a WinForms message box, as the settings pages
        /// that pass WinForms buttons expect).
        /// </summary>
        public static System.Windows.Forms.DialogResult ShowErrorDialog(string message, System.Windows.Forms.MessageBoxButtons buttons)
        {
            return System.Windows.Forms.MessageBox.Show(message, MessageBoxTitle, buttons, System.Windows.Forms.MessageBoxIcon.Error);
        }

        /// <summary>
        /// Shows a message with a warning icon and an OK button.
        /// </summary>
        public static MessageBoxResult ShowWarningDialog(string message)
        {
            return MessageBox.Show(message, MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        /// <summary>
        /// Shows a message with a warning icon and the given buttons (a WinForms message box, as the settings pages
        /// that pass WinForms buttons expect).
        /// </summary>
        public static System.Windows.Forms.DialogResult ShowWarningDialog(string message, System.Windows.Forms.MessageBoxButtons buttons)
        {
            return System.Windows.Forms.MessageBox.Show(message, MessageBoxTitle, buttons, System.Windows.Forms.MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Shows a message with the given buttons and icon (a WinForms message box).
        /// </summary>
        public static System.Windows.Forms.DialogResult ShowDialog(string message, System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon)
        {
            return System.Windows.Forms.MessageBox.Show(message, MessageBoxTitle, buttons, icon);
        }

        /// <summary>
        /// Shows the message above other windows (as from a worker thread, which owns no window): the box is owned by
        /// a topmost 1x1 form placed off the screen.
        /// </summary>
        public static System.Windows.Forms.DialogResult ShowTopDialog(string message, System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon)
        {
            using (System.Windows.Forms.Form topContainer = new System.Windows.Forms.Form())
            {
                var bounds = System.Windows.Forms.SystemInformation.VirtualScreen;
                topContainer.Size = new System.Drawing.Size(1, 1);
                topContainer.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                topContainer.Location = new System.Drawing.Point(bounds.Right + 10, bounds.Bottom + 10);
                topContainer.Show();
                topContainer.TopMost = true;
                return System.Windows.Forms.MessageBox.Show(topContainer, message, MessageBoxTitle, buttons, icon);
            }
        }
    }
}
