namespace Telerik.WebAii.Design.Translators.Html.Window
{
    #region WindowActionType enum


    /// <summary>
    /// Action types that can be performed on a WebWindow
    /// </summary>
    public enum WindowActionType
    {
        /// <summary>
        /// Closes the window
        /// </summary>
        Close,
        /// <summary>
        /// Moves the window to a specified location
        /// </summary>
        MoveTo,
        /// <summary>
        /// Maximizes the window
        /// </summary>
        Maximize,
        /// <summary>
        /// Minimizes the window
        /// </summary>
        Minimize,
        /// <summary>
        /// Reloads the page (client side)
        /// </summary>
        Reload,
        /// <summary>
        /// Restores the window from maximized or minimized state
        /// </summary>
        Restore,
        /// <summary>
        /// Resizes the window
        /// </summary>
        Resize,
        /// <summary>
        /// Shows the window if it is closed
        /// </summary>
        Show,
        /// <summary>
        /// Pins/Unpins the window. This is available only in RadWindowManager
        /// </summary>
        TogglePin
    }


    #endregion

    #region WindowOffsetType enum

    /// <summary>
    /// Pixel offset type
    /// </summary>
    public enum WindowOffsetType
    {
        /// <summary>
        /// Vertical pixel offset (positive value moves the window down)
        /// </summary>
        Top,
        /// <summary>
        /// Horizontal pixel offset (positive value moves the window right)
        /// </summary>
        Left
    }


    #endregion

    #region WindowState enum


    /// <summary>
    /// Options for state of the window.
    /// </summary>
    public enum WindowState
    {
        /// <summary>
        /// The window is closed - not rendered in the UI.
        /// </summary>
        Closed,
        /// <summary>
        /// The window is maximized - taking the full width and heights of its window parent.
        /// </summary>
        Maximized,
        /// <summary>
        /// The window is minimized - it will have its caption rendered on the (taskbar) bottom of
        /// the window parent.
        /// </summary>
        Minimized,
        /// <summary>
        /// The window is modal - all the functionality of the other windows, including the 
        /// browser window hosting the application, is disabled until the modal window is closed.
        /// Window could be Restored from modality.
        /// </summary>
        Modal,
        /// <summary>
        /// The window is pinned - this state is only available when window manager has Sticky enabled.
        /// </summary>
        Pinned
    }


    #endregion
}
