using System;
using System.Windows;

namespace Telerik.Windows.Controls.LayoutControl
{
    /// <summary>
    /// Event arguments when the <see cref="RadLayoutControl.LayoutControlSelectionChanged"/> event is raised.
    /// </summary>
    public class LayoutControlSelectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Only the control builds these arguments; handlers may narrow AllowedActions, which
        /// starts with resize, drag and the manipulation pane actions all allowed.
        /// </summary>
        internal LayoutControlSelectionChangedEventArgs(object oldItem, object newItem)
        {
            this.OldItem = oldItem;
            this.NewItem = newItem;
            // Every action is allowed by default, so a handler that leaves this alone keeps the
            // full editing behaviour.
            this.AllowedActions = LayoutControlAllowedActions.Resize |
                                  LayoutControlAllowedActions.Drag |
                                  LayoutControlAllowedActions.ManipulationPaneActions;
        }

        /// <summary>
        /// Gets the old selection.
        /// </summary>
        public object OldItem { get; private set; }

        /// <summary>
        /// Gets the new selection.
        /// </summary>
        public object NewItem { get; private set; }

        /// <summary>
        /// Gets or sets the allowed actions.
        /// </summary>
        /// <value>The allowed actions.</value>
        public LayoutControlAllowedActions AllowedActions { get; set; }
    }
}
