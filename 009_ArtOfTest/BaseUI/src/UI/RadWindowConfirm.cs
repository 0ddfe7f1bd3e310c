using System.Windows;

namespace Telerik.TestStudio.BaseUI.UI
{
    /// <summary>
    /// Asks the user to confirm an action with Yes and No (the delete confirmations of the counter templates, test lists
    /// and results). Declared nowhere: written from its callers, as a plain WPF message box over the owner window.
    /// </summary>
    public static class RadWindowConfirm
    {
        /// <summary>
        /// True when the user answers Yes. Without an owner the box is shown on its own.
        /// </summary>
        public static bool ConfirmYesNo(Window owner, string message)
        {
            MessageBoxResult answer = owner == null
                ? MessageBox.Show(message, MessageBoxes.MessageBoxTitle, MessageBoxButton.YesNo, MessageBoxImage.Question)
                : MessageBox.Show(owner, message, MessageBoxes.MessageBoxTitle, MessageBoxButton.YesNo, MessageBoxImage.Question);
            return answer == MessageBoxResult.Yes;
        }
    }
}
