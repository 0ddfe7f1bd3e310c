namespace ArtOfTest.WebAii.ObjectModel {
    /// <summary>
    /// Indicates the state of an HtmlControl.
    /// </summary>
    public enum ElementState
    {
        /// <summary>
        /// State has not been specifically set
        /// </summary>
        NotSet,
        /// <summary>
        /// Initalized as has a control proxy created for it
        /// </summary>
        ProxyInitialized,
        /// <summary>
        /// State initialized
        /// </summary>
        Initialized,
        /// <summary>
        /// State is light (not completely initialized)
        /// </summary>
        Light,
    }
}
