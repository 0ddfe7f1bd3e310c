/*
 * Combines several commands into one that runs them in order and can execute only when every
 * member can.
 */
using System.Windows.Input;

namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class CompositeCommand : FixedDocumentViewerCommandBase
    {
        private readonly ICommand[] commands;

        /// <summary>
        /// The items are copied into a new array, so later changes to the caller's array do not
        /// affect this command; a null array throws on Length.
        /// </summary>
        public CompositeCommand(FixedDocumentViewerBase viewer, params ICommand[] commands) : base(viewer)
        {
            int commandsCount = commands.Length;
            this.commands = new ICommand[commandsCount];

            for (int i = 0; i < commandsCount; i++)
            {
                this.commands[i] = commands[i];
            }
        }

        /// <summary>
        /// With no member commands the loop is skipped and the result is true.
        /// </summary>
        public override bool CanExecuteOverride(object parameter)
        {
            foreach (var command in this.commands)
            {
                if (!command.CanExecute(parameter))
                {
                    return false;
                }
            }

            return  true;
        }

        /// <summary>
        /// Members are executed without checking CanExecute, and an exception from one stops the
        /// rest.
        /// </summary>
        public override void Execute(object parameter)
        {
            foreach (var command in this.commands)
            {
                command.Execute(parameter);
            }
        }
    }
}
