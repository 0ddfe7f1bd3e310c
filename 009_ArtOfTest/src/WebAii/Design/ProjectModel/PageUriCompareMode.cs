namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// How a recorded page's address is compared with the browser's (PageUri.CompareMode; the recorder
    /// takes it from UserSettings.UrlRecordMode). The project providers name it PageUriComparisonMode.
    /// </summary>
    public enum PageUriCompareMode
    {
        /// <summary>
        /// The whole address, path and query
        /// </summary>
        FullPathAndQuery,

        /// <summary>
        /// The address relative to the page's base URL (PageUri.BaseUrl)
        /// </summary>
        BaseUrl,

        /// <summary>
        /// The absolute address
        /// </summary>
        Absolute
    }
}
