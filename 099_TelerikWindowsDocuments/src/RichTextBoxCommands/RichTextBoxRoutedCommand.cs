using System.Reflection;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// A routed command of the rich-text box that stands for one of the box's commands: the property of the box's
    /// commands named as this command with "Command" after it (ToggleBold stands for ToggleBoldCommand).
    /// </summary>
    public class RichTextBoxRoutedCommand : RoutedUICommand
    {
        public RichTextBoxRoutedCommand(string name)
            : base(name, name, typeof(RichTextBoxCommands))
        {
        }

        /// <summary>
        /// The command of the given box this routed command stands for; null when the box has none of that name.
        /// </summary>
        public ICommand ResolveRichTextBoxCommand(RadRichTextBox radRichTextBox)
        {
            RichTextBoxCommands commands = radRichTextBox.Commands;
            PropertyInfo property = commands == null ? null : commands.GetType().GetProperty(this.Name + "Command", BindingFlags.Public | BindingFlags.Instance);
            return property == null ? null : property.GetValue(commands, null) as ICommand;
        }
    }
}
