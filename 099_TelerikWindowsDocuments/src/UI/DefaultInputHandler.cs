using System.Linq;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.RichTextBoxCommands;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// The input handler the rich-text box uses when the composition gives none: a key runs the command that the box's
    /// own input bindings, else the default ones, bind to its gesture; a routed command of the box runs the box's
    /// command it stands for.
    /// </summary>
    internal class DefaultInputHandler : IRichTextBoxInputHandler
    {
        public bool HandleInput(RadRichTextBox radRichTextBox, PreviewEditorKeyEventArgs args)
        {
            KeyEventArgs keyArgs = args.OriginalArgs;
            InputBinding binding = radRichTextBox.InputBindings.Cast<InputBinding>().Concat(RadRichTextBox.DefaultInputBindings.Cast<InputBinding>())
                .FirstOrDefault(b => b.Gesture != null && b.Command != null && b.Gesture.Matches(radRichTextBox, keyArgs));
            if (binding == null)
            {
                return false;
            }

            ICommand command = binding.Command;
            RichTextBoxRoutedCommand richTextBoxCommand = command as RichTextBoxRoutedCommand;
            if (richTextBoxCommand != null)
            {
                command = richTextBoxCommand.ResolveRichTextBoxCommand(radRichTextBox);
                if (command == null || !command.CanExecute(binding.CommandParameter))
                {
                    return false;
                }

                command.Execute(binding.CommandParameter);
                return true;
            }

            RoutedCommand routedCommand = command as RoutedCommand;
            if (routedCommand != null)
            {
                if (!routedCommand.CanExecute(binding.CommandParameter, radRichTextBox))
                {
                    return false;
                }

                routedCommand.Execute(binding.CommandParameter, radRichTextBox);
                return true;
            }

            if (!binding.Command.CanExecute(binding.CommandParameter))
            {
                return false;
            }

            binding.Command.Execute(binding.CommandParameter);
            return true;
        }
    }
}
