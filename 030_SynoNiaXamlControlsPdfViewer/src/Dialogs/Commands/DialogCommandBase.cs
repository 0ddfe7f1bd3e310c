using System;
using System.Windows.Input;

namespace SynoNia.Xaml.Controls.PdfViewer.Dialogs.Commands
{
    /// <summary>
    /// Defines an abstract class for all commands used by dialogs.
    /// </summary>
    internal abstract class DialogCommandBase : ICommand
    {
        readonly FixedDocumentViewerBase viewer;

        /// <summary>
        /// Initializes a new instance of the <see cref="DialogCommandBase"/> class.
        /// </summary>
        /// <param name="viewer">The viewer.</param>
        public DialogCommandBase(FixedDocumentViewerBase viewer)
        {
            this.viewer = viewer;
        }

        /// <summary>
        /// Occurred when the CanExecute state has changed.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Handlers are passed to CommandManager.RequerySuggested rather than stored here, so
            // CanExecute is queried again whenever CommandManager suggests it.
            add
            {
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        /// <summary>
        /// Gets the viewer.
        /// </summary>
        internal FixedDocumentViewerBase Viewer
        {
            get
            {
                return this.viewer;
            }
        }

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>
        /// This method returns <c>true</c> if the command can be executed, otherwise, <c>false</c>.
        /// </returns>
        public bool CanExecute(object parameter)
        {
            // Without a viewer the command is always disabled, and derived commands never see the
            // call.
            return this.viewer != null && this.CanExecuteOverride(parameter);
        }

        /// <summary>
        /// Defines the method that is called when the command is invoked.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public abstract void Execute(object parameter);


        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>
        /// This method returns <c>true</c> if the command can be executed, otherwise, <c>false</c>.
        /// </returns>
        protected abstract bool CanExecuteOverride(object parameter);

        /// <summary>
        /// Raises the CanExecuteChanged event.
        /// </summary>
        protected void OnCanExecuteChanged()
        {
            // Raises CanExecuteChanged through CommandManager, so every command listening on
            // RequerySuggested is queried again, not only this one.
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
