
namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// Unknown is 0, so an unset dialog type never looks like a real dialog kind.
    /// </summary>
    internal enum CDPDialogType
    {
        Unknown,
        /// <summary>
        /// Alert dialog.
        /// </summary>
        Alert,

        /// <summary>
        /// Confirm dialog.
        /// </summary>
        Confirm,

        /// <summary>
        /// BeforeUnload dialog.
        /// </summary>
        BeforeUnload,

        /// <summary>
        /// Prompt dialog.
        /// </summary>
        Prompt,
        
        /// <summary>
        /// File download dialog.
        /// </summary>
        Download,

        /// <summary>
        /// File upload dialog (a file chooser).
        /// </summary>
        Upload,

        /// <summary>
        /// HTTP logon dialog.
        /// </summary>
        Logon,
    }
}
