using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// The WPF application commands (cut, copy, paste, undo, ...) a rich-text box handles itself; the box maps
    /// them to its own commands again whenever the collection changes.
    /// </summary>
    public class ApplicationCommandsCollection : ObservableCollection<RoutedUICommand>
    {
    }
}
