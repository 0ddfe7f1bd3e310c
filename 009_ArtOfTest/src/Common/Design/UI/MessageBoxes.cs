using System.Windows.Forms;
using ArtOfTest.Common.Design.UI;

namespace ArtOfTest.Common.Design.UI
{
    /// <summary>
    /// Provides support to show message boxes.
    /// </summary>
    public static class MessageBoxes
    {
        /// <summary>
        /// The general title displayed on message boxes
        /// </summary>
        public const string MessageBoxTitle = "Contoso - Test Studio";

        /// <summary>
        /// Shows a dialog with an error icon and title.
        /// </summary>
        /// <param name="message">The message to display.</param>
        public static DialogResult ShowErrorDialog(string message, MessageBoxButtons buttons)
        {
            return ShowDialog(message, buttons, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Shows a dialog with an error icon and title.
        /// </summary>
        /// <param name="message">The message to display.</param>
        public static DialogResult ShowErrorDialog(string message)
        {
            return ShowErrorDialog(message, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Shows a dialog with a warning icon and title.
        /// </summary>
        /// <param name="message">The message to display.</param>
        public static DialogResult ShowWarningDialog(string message, MessageBoxButtons buttons)
        {
            return ShowDialog(message, buttons, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Shows a dialog with a warning icon and title.
        /// </summary>
        /// <param name="message">The message to display.</param>
        public static DialogResult ShowWarningDialog(string message)
        {
            return ShowWarningDialog(message, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Shows a dialog window.
        /// </summary>
        /// <param name="message">The main message/instructions.</param>
        /// <param name="buttons">The buttons to display.</param>
        /// <param name="icon">The icon to display.</param>
        /// <returns>The user's selection of the dialog button.</returns>
        public static DialogResult ShowDialog(string message, MessageBoxButtons buttons,
            MessageBoxIcon icon)
        {
            // Every standard dialog carries the same MessageBoxTitle.
            return MessageBox.Show(message, MessageBoxTitle, buttons, icon);
        }

        /// <summary>
        /// Shows the message box owned by a hidden 1x1 topmost form so the box comes up above other
        /// windows instead of behind them.
        /// </summary>
        public static DialogResult ShowTopDialog(string message, MessageBoxButtons buttons,
            MessageBoxIcon icon)
        {
            Form topContainer = new Form();
            topContainer.Size = new System.Drawing.Size(1, 1);
            topContainer.StartPosition = FormStartPosition.Manual;
            var bounds = System.Windows.Forms.SystemInformation.VirtualScreen;
            // The point takes Bottom as X and Right as Y, so it places the form 10 pixels past the
            // virtual screen's extents in both axes and keeps it out of sight.
            topContainer.Location = new System.Drawing.Point(bounds.Bottom + 10, bounds.Right + 10);
            topContainer.Show();
            topContainer.Focus();
            topContainer.BringToFront();
            // TopMost is set after Show so the owner is already a live window when it is raised
            // above the rest.
            topContainer.TopMost = true;

            DialogResult result = MessageBox.Show(topContainer, message, MessageBoxTitle, buttons, icon);
            // The owner form is disposed only after MessageBox.Show returns, because the box stays
            // modal to it until then.
            topContainer.Dispose();
            return result;
        }
    }
}
