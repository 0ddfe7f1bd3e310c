using System;
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A control part that turns key presses into commands.
    /// </summary>
    public interface IKeyboardCommandExecutor
    {
        void HandleKeyDown(KeyEventArgs args);
    }

    /// <summary>
    /// A command or action to run for a key press, after a delay in milliseconds from the previous one.
    /// </summary>
    public class DelegateCommandWrapper
    {
        private readonly Action action;
        private readonly ICommand command;

        public DelegateCommandWrapper(Action action)
            : this(action, 0)
        {
        }

        public DelegateCommandWrapper(ICommand command)
            : this(command, 0)
        {
        }

        public DelegateCommandWrapper(Action action, int delay)
        {
            this.action = action;
            this.Delay = delay;
        }

        public DelegateCommandWrapper(ICommand command, int delay)
        {
            this.command = command;
            this.Delay = delay;
        }

        /// <summary>
        /// The wait in milliseconds after the previous command before this one runs.
        /// </summary>
        public int Delay { get; private set; }

        /// <summary>
        /// The key the command was made for.
        /// </summary>
        public Key InvocationKey { get; set; }

        public object CommandParameter { get; set; }

        /// <summary>
        /// What running the wrapper does: the action, or the command when it can execute (a routed command goes to
        /// the element with keyboard focus).
        /// </summary>
        public Action GetExecuteAction()
        {
            if (this.action != null)
            {
                return this.action;
            }

            return () =>
            {
                if (this.command != null && this.command.CanExecute(this.CommandParameter))
                {
                    this.command.Execute(this.CommandParameter);
                }
            };
        }
    }
}
