using System;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Action types that can be called on RadSlidingPane
    /// </summary>
    public enum SlidingPaneActionType
    {
        /// <summary>
        /// Collapses the pane.
        /// </summary>
        Collapse,
        /// <summary>
        /// Expands the pane.
        /// </summary>
        Expand,
        /// <summary>
        /// Docks the pane.
        /// </summary>
        Dock,
        /// <summary>
        /// Undocks the pane.
        /// </summary>
        Undock
    }
}
