namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    /// <summary>
    /// Enields help set direction
    /// </summary>
    public enum CalendarDirection
    {
        /// <summary>
        /// Explicit values keep stored numbers stable.
        /// </summary>
        Previous = 0,
        Next = 1
    }
}
