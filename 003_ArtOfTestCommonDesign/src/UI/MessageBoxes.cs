using System.Linq;
using System.Windows.Forms;

namespace ArtOfTest.Common.Design.UI
{
    /// <summary>
    /// Windows Forms message boxes that all share one caption, so every dialog shown through here
    /// carries the same title.
    /// </summary>
    public static class MessageBoxes
    {
        // Used as the caption/title for all Test Studio dialog boxes.
        internal const string MessageBoxTitle = "Fabrikam - Test Studio";

        /// <summary>
        /// Shows an error message dialog box.
        /// </summary>
        /// <param name="message">The error text.</param>
        /// <param name="buttons">The buttons that should be available for the user to choose from.</param>
        /// <returns>The dialog result that can be used to perform handle user action.</returns>
        public static DialogResult ShowErrorDialog(string message, MessageBoxButtons buttons)
        {
            return ShowDialog(message, buttons, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Shows an error message dialog box.
        /// Only the OK button is enabled by default.
        /// </summary>
        /// <param name="message">The error text.</param>
        /// <returns>The dialog result that can be used to perform handle user action.</returns>
        public static DialogResult ShowErrorDialog(string message)
        {
            // Delegates so the icon choice for errors stays in one place.
            return ShowErrorDialog(message, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Shows a warning message dialog box.
        /// </summary>
        /// <param name="message">The warning text.</param>
        /// <param name="buttons">The buttons that should be available for the user to choose from.</param>
        /// <returns>The dialog result that can be used to perform handle user action.</returns>
        public static DialogResult ShowWarningDialog(string message, MessageBoxButtons buttons)
        {
            return ShowDialog(message, buttons, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Shows a warning message dialog box.
        /// Only the OK button is enabled by default.
        /// </summary>
        /// <param name="message">The warning text.</param>
        /// <returns>The dialog result that can be used to perform handle user action.</returns>
        public static DialogResult ShowWarningDialog(string message)
        {
            return ShowWarningDialog(message, MessageBoxButtons.OK);
        }

        /// <summary>
        /// All the helpers above end here. It blocks the calling thread until the user dismisses
        /// the box and returns the button chosen.
        /// </summary>
        public static DialogResult ShowDialog(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(message, MessageBoxTitle, buttons, icon);
        }
    }
}
