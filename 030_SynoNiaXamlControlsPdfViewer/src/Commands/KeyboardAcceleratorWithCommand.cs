/*
 * A keyboard accelerator that runs an ICommand with a fixed parameter when invoked and keeps
 * IsEnabled in step with the command's CanExecute.
 */
using System.Windows.Input;
using Microsoft.UI.Xaml.Input;
using Windows.Foundation;

namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class KeyboardAcceleratorWithCommand : KeyboardAccelerator
    {
        public ICommand Command { get; }

        public object CommandParameter { get; }

        public KeyboardAcceleratorWithCommand(ICommand command, object commandParameter = null)
        {
            this.Command = command;
            this.CommandParameter = commandParameter;

            // Sets the initial enabled state before any change notification arrives; a null
            // command throws here.
            this.UpdateIsEnabled();

            // Every CanExecuteChanged notification re-evaluates CanExecute with the same stored
            // parameter.
            this.Command.CanExecuteChanged += (s, e) => this.UpdateIsEnabled();

            this.Invoked += (s, e) =>
            {
                this.Command.Execute(this.CommandParameter);
                // Marking the event handled stops further processing of the key press.
                e.Handled = true;
            };
        }

        private void UpdateIsEnabled()
        {
            this.IsEnabled = this.Command.CanExecute(this.CommandParameter);
        }
    }
}
