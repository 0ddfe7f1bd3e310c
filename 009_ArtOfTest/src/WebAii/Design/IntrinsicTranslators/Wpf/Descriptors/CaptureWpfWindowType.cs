namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Wpf.Descriptors
{
    /// <summary>
    /// Specifies the method of capturing the desktop
    /// </summary>
    public enum CaptureWpfWindowType
    {
        /// <summary>
        /// Explicit values keep stored numbers stable.
        /// </summary>
        Window = 0,
        Desktop = 1
    }
}
