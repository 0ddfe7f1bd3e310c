using System;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// A rich-text box command that runs a method of the box (the box's commands without a class of their own):
    /// what it runs, when else it can run, and whether it may run in a read-only box (the commands that only read,
    /// such as copy, select all, print, or show something).
    /// </summary>
    public class DelegateRichTextBoxCommand : RichTextBoxCommandBase
    {
        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;
        private readonly bool canExecuteInReadOnlyMode;

        public DelegateRichTextBoxCommand(RadRichTextBox editor, Action<object> execute)
            : this(editor, execute, null, false)
        {
        }

        public DelegateRichTextBoxCommand(RadRichTextBox editor, Action<object> execute, Func<object, bool> canExecute, bool canExecuteInReadOnlyMode)
            : base(editor)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            this.execute = execute;
            this.canExecute = canExecute;
            this.canExecuteInReadOnlyMode = canExecuteInReadOnlyMode;
        }

        protected override bool CanExecuteInReadOnlyMode
        {
            get
            {
                return this.canExecuteInReadOnlyMode;
            }
        }

        protected override bool CanExecuteOverride(object parameter)
        {
            return base.CanExecuteOverride(parameter) && (this.canExecute == null || this.canExecute(parameter));
        }

        protected override void ExecuteOverride(object parameter)
        {
            this.execute(parameter);
        }
    }
}
