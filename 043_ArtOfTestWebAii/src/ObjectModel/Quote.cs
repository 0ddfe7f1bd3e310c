namespace ArtOfTest.WebAii.ObjectModel
{
    /// <summary>
    /// Defines the type of quotes to use in search 
    /// criteria (StartWith, EndsWith, Contains .. etc)
    /// </summary>
    public enum Quote
    {
        /// <summary>
        /// Single quote (')
        /// </summary>
        Single,

        /// <summary>
        /// Double quote (")
        /// </summary>
        Double,

        /// <summary>
        /// No quotes should be used.
        /// </summary>
        None
    }
}
