using System.Collections.Generic;
using System.Windows.Input;
using Telerik.Windows.Documents.RichTextBoxCommands;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// A presenter that binds the application commands (cut, copy, paste...) to the rich-text box's commands.
    /// </summary>
    public interface ISupportApplicationCommands
    {
        void SetApplicationCommandBindings(Dictionary<RoutedUICommand, RichTextBoxCommandBase> commandMappings);
    }
}
