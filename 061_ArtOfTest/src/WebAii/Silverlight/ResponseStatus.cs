namespace ArtOfTest.WebAii.Silverlight
{
    /// <summary>
    /// Provides status return codes.
    /// </summary>
    public enum ResponseStatus
    {
        /// <summary>
        /// To indicate everything was done OK.
        /// </summary>
        OK,

        /// <summary>
        /// A generic error that does not have another indicator.
        /// </summary>
        ERROR,

        /// <summary>
        /// Couldnt find a peer based on the search criteria.
        /// </summary>
        ELEMENT_NOT_FOUND
    }
}
