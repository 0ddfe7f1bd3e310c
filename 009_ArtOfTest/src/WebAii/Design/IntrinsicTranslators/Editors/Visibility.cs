namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Editors
{
    /// <summary>
    /// Defines visibility states
    /// </summary>
    enum Visibility
    {
        /// <summary>
        /// This enum shares its name with the WPF Visibility type, so inside this namespace the
        /// short name refers to this enum.
        /// </summary>
        Visible,
        NotVisible
    }
}
