namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Defines how a drop down option is selected
    /// </summary>
    public enum SelectDropDownType
    {
        /// <summary>
        /// Picks which option property is matched when a drop down selection is replayed.
        /// </summary>
        ByIndex,
        ByValue,
        ByText
    }
}
