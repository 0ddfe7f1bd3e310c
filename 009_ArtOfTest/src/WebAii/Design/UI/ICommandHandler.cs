/*
 * Routes WPF routed commands: one method runs a command, the other reports whether it can run.
 */
using System.Windows.Forms.Integration;
using System.Windows.Input;

namespace ArtOfTest.WebAii.Design.UI
{
    public interface ICommandHandler
    {
        void HandleCommand(RoutedCommand command, ExecutedRoutedEventArgs e);
        bool CanExecute(RoutedCommand command, CanExecuteRoutedEventArgs e);
    }
}
