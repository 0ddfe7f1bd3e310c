namespace ArtOfTest.WebAii.Wpf
{
    /// <summary>
    /// The native commands the framework sends to the in-process WPF agent of a window.
    /// </summary>
    internal enum WpfCommandType
    {
        /// <summary>
        /// Disconnect from the window and leave the application running.
        /// </summary>
        DetachApp,

        /// <summary>
        /// Disconnect and close the window.
        /// </summary>
        CloseWindow,

        /// <summary>
        /// Disconnect and close the window, ending the application (its last window).
        /// </summary>
        QuitApp
    }
}
