using System.Linq;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// The input handler the rich-text box uses when the composition gives none: a key runs the command that the box's
    /// own input bindings, else the default ones, bind to its gesture.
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

            RoutedCommand routedCommand = binding.Command as RoutedCommand;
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
