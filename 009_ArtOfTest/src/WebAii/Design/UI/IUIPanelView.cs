using System.Windows.Input;

namespace ArtOfTest.WebAii.Design.UI
{

    /// <summary>
    /// A panel capable of handling commands
    /// </summary>
    public interface IUIPanelView
    {
        /// <summary>
        /// Executes a command
        /// </summary>
        /// <param name="command">Command description</param>
        /// <param name="e">Arguments for the command event</param>
        void HandleCommand(RoutedCommand command, ExecutedRoutedEventArgs e);

        /// <summary>
        /// Checks if a command can be executed
        /// </summary>
        /// <param name="command">Command description</param>
        /// <param name="e">Arguments for checking can execute of command</param>
        /// <returns>True if command can be executed</returns>
        bool CanExecute(RoutedCommand command, CanExecuteRoutedEventArgs e);
    }
}
