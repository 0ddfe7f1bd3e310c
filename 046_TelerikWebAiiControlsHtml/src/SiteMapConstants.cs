namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// This class provides a helping methods for finding RadSiteMap DOM elements on the page.
    /// </summary>
    public static class SiteMapConstants
    {
        /// <summary>
        /// This is the reserved metadata key used to save the sitemap in the Html.MetaData hashtable.
        /// </summary>
        public const string SiteMap = "RadSiteMap";
        /// <summary>
        /// This is the reserved metadata key used to save the sitemap node in the Html.MetaData hashtable.
        /// </summary>
        public const string SiteMapNodeKey = "RadSiteMapNode";


        /// <summary>
        /// This is the main CSS class for sitemap.
        /// </summary>
        public const string CssSiteMap = "RadSiteMap RadSiteMap";

        /// <summary>
        /// This is the main CSS class for sitemap node.
        /// </summary>
        public const string CssSiteMapNode = "rsm";

        /// <summary>
        /// This is the main CSS class for sitemap node list.
        /// </summary>
        public const string CssSiteMapList = "rsmList";

        /// <summary>
        /// This is the main CSS class for sitemap node link.
        /// </summary>
        public const string CssSiteMapNodeLink = "rsmLink";

    }
}
