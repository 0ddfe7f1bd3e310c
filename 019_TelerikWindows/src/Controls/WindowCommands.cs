using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The commands of a window: its header buttons (close, minimize, maximize, restore) and the dialog answers.
    /// </summary>
    public static class WindowCommands
    {
        static WindowCommands()
        {
            Close = new RoutedUICommand("Close", "Close", typeof(WindowCommands));
            Minimize = new RoutedUICommand("Minimize", "Minimize", typeof(WindowCommands));
            Maximize = new RoutedUICommand("Maximize", "Maximize", typeof(WindowCommands));
            Restore = new RoutedUICommand("Restore", "Restore", typeof(WindowCommands));
            Confirm = new RoutedUICommand("Confirm", "Confirm", typeof(WindowCommands));
            Cancel = new RoutedUICommand("Cancel", "Cancel", typeof(WindowCommands));
        }

        public static RoutedUICommand Close { get; private set; }

        public static RoutedUICommand Minimize { get; private set; }

        public static RoutedUICommand Maximize { get; private set; }

        public static RoutedUICommand Restore { get; private set; }

        public static RoutedUICommand Confirm { get; private set; }

        public static RoutedUICommand Cancel { get; private set; }
    }

    /// <summary>
    /// Puts a command on a template element: a button gets it as its Command, any other element runs it on a left click.
    /// </summary>
    internal static class CommandsHelper
    {
        public static void PutToElementLeftClick(ICommand command, FrameworkElement element)
        {
            if (element == null)
            {
                return;
            }

            ButtonBase button = element as ButtonBase;
            if (button != null)
            {
                button.Command = command;
                return;
            }

            element.InputBindings.Add(new MouseBinding(command, new MouseGesture(MouseAction.LeftClick)));
        }
    }
}
