using System.Windows;

namespace Telerik.TestingFramework.Wpf
{
    /// <summary>
    /// The short form of a dialog invoker's prompt: a question with Yes and No (No unless the user answers Yes), from no
    /// view model in particular.
    /// </summary>
    public static class DialogInvokerExtensions
    {
        public static MessageBoxResult Prompt(this IDialogInvoker invoker, string prompt, string caption = null,
            MessageBoxButton buttons = MessageBoxButton.YesNo, MessageBoxResult defaultResult = MessageBoxResult.No,
            MessageBoxImage icon = MessageBoxImage.Question)
        {
            return invoker.Prompt(null, null, prompt, caption, buttons, defaultResult, icon, MessageBoxOptions.None);
        }
    }
}
