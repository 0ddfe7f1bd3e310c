namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Static class that contains all TagCloud related constants.
    /// </summary>
    public static class TagCloudConstants
    {
        /// <summary>
        /// The string to use in RadTagCloud.GetControl method to retrieve instance of TagCloud
        /// </summary>
        public const string TagCloudKey = @"RadTagCloud";

        /// <summary>
        /// CSS Class for the top level TagCloud div element
        /// </summary>
        public const string CssRadTagCloud = @"RadTagCloud";
    }
}
