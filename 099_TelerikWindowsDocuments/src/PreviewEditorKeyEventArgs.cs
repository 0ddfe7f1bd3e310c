using System;
using System.Windows.Input;

namespace Telerik.Windows.Documents
{
    /// <summary>
    /// Arguments that are passed to the PreviewKeyDown and PreviewKeyUp events for combining additional state information.
    /// </summary>
    public class PreviewEditorKeyEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PreviewEditorKeyEventArgs"/> class.
        /// </summary>
        /// <param name="originalArgs">
        /// The original args.
        /// </param>
        public PreviewEditorKeyEventArgs(KeyEventArgs originalArgs)
        {
            this.OriginalArgs = originalArgs;
        }

        /// <summary>
        /// Gets original key event args.
        /// </summary>
        public KeyEventArgs OriginalArgs { get; private set; }

        /// <summary>
        /// Gets the actual key was pressed.
        /// </summary>
        public Key Key
        {
            get
            {
                return this.OriginalArgs.Key;
            }
        }

        /// <summary>
        /// Gets or sets a flag indicating whether the custom handling for the key should be used.
        /// </summary>
        public bool SuppressDefaultAction { get; set; }

        /// <summary>
        /// Internal state for the editor's own handling, separate from the public
        /// SuppressDefaultAction.
        /// </summary>
        internal bool CanExecuteDefaultAction { get; set; }
    }
}
