using System;
using System.Windows;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Data of the Closed event of a window: the dialog and prompt results at the moment it closed.
    /// </summary>
    public class WindowClosedEventArgs : EventArgs
    {
        public bool? DialogResult { get; set; }

        public string PromptResult { get; set; }
    }

    /// <summary>
    /// Data of the PreviewClosed event of a window; setting Cancel to true keeps the window open.
    /// </summary>
    public class WindowPreviewClosedEventArgs : EventArgs
    {
        public bool? Cancel { get; set; }
    }

    /// <summary>
    /// Data of the HostCreated event: the native window that hosts the window.
    /// </summary>
    public class HostWindowCreatedEventArgs : EventArgs
    {
        public HostWindowCreatedEventArgs(Window hostWindow)
        {
            this.HostWindow = hostWindow;
        }

        public Window HostWindow { get; private set; }
    }

    /// <summary>
    /// The part a button of a window plays for the keyboard: Enter invokes the Accept button, Escape the Decline button.
    /// </summary>
    public enum ResponseButton
    {
        /// <summary>A button not marked (the attached property's default): neither key invokes it.</summary>
        None,
        Accept,
        Decline
    }

    /// <summary>
    /// The resize and title thumbs of a window, in the order of their template part names.
    /// </summary>
    internal enum ThumbType
    {
        NorthWest,
        NorthEast,
        SouthEast,
        SouthWest,
        West,
        North,
        East,
        South,
        Title,
        NONE
    }
}
