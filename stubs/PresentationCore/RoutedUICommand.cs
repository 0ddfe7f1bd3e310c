// Stands in for WPF's System.Windows.Input.RoutedCommand and RoutedUICommand (PresentationCore) in tests under Mono: the
// test explorer's commands (ArtOfTest.WebAii.Design.UI.TestExplorerCommands) are of them, and the code service's
// method that adds a coded step names two, so it needs them to load; the tests run no command (no test view exists
// there), so a command only keeps its name and text and never runs.

namespace System.Windows.Input
{
    public class RoutedCommand : ICommand
    {
        public RoutedCommand(string name, Type ownerType)
        {
            Name = name;
            OwnerType = ownerType;
        }

        public string Name { get; private set; }

        public Type OwnerType { get; private set; }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return false;
        }

        public void Execute(object parameter)
        {
        }
    }

    public class RoutedUICommand : RoutedCommand
    {
        public RoutedUICommand(string text, string name, Type ownerType)
            : base(name, ownerType)
        {
            Text = text;
        }

        public string Text { get; set; }
    }
}
