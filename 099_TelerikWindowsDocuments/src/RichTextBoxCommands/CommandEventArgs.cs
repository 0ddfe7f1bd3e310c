using System;
using System.Windows.Input;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// Raised before a rich-text box command runs, with the command and its parameter; a handler may cancel it.
    /// </summary>
    public class CommandExecutingEventArgs : EventArgs
    {
        public CommandExecutingEventArgs(ICommand command, object commandParameter)
        {
            this.Command = command;
            this.CommandParameter = commandParameter;
        }

        public ICommand Command { get; private set; }

        public object CommandParameter { get; private set; }

        public bool Cancel { get; set; }
    }

    /// <summary>
    /// Raised after a rich-text box command ran.
    /// </summary>
    public class CommandExecutedEventArgs : EventArgs
    {
        public CommandExecutedEventArgs(ICommand command, object commandParameter)
        {
            this.Command = command;
            this.CommandParameter = commandParameter;
        }

        public ICommand Command { get; private set; }

        public object CommandParameter { get; private set; }
    }

    /// <summary>
    /// Raised when a rich-text box command threw, with the exception.
    /// </summary>
    public class CommandErrorEventArgs : EventArgs
    {
        public CommandErrorEventArgs(Exception exception)
        {
            this.Exception = exception;
        }

        public Exception Exception { get; private set; }
    }
}
