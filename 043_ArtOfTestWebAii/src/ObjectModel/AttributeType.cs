namespace ArtOfTest.WebAii.ObjectModel
{
    /// <summary>
    /// Represents the type of an attribute.
    /// </summary>
    public enum AttributeType
    {
        /// <summary>
        /// Custom style attribute.
        /// </summary>
        Style,
        /// <summary>
        /// Event attribute. (onclick, onmouseenter ..etc)
        /// </summary>
        Event,
        /// <summary>
        /// Any other attribute.
        /// </summary>
        Other
    }
}
