namespace ArtOfTest.WebAii.WebExtensions.Enums
{
    /// <summary>
    /// This enum is used to determine the mode of web extension
    /// </summary>
    public enum WebExtensionMode
    {
        /// <summary>
        /// Execution Mode.
        /// </summary>
        Execution = 0,

        /// <summary>
        /// Recording Mode.
        /// </summary>
        Recording = 1
    }
}
