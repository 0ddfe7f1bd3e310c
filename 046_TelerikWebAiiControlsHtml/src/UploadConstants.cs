namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Static class that contains all Upload related constants.
    /// </summary>
    public static class UploadConstants
    {
        /// <summary>
        /// The string to use in RadUpload.GetControl method to retrieve RadUpload.
        /// </summary>
        public const string KeyUpload = @"RadUpload";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssRadUpload = @"RadUpload RadUpload";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssFileInput = @"ruFileInput";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssSelectButton = @"ruButton ruBrowse";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssClearButton = @"ruButton ruClear";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssRemoveButton = @"ruButton ruRemove";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssAddButton = @"ruButton ruAdd";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssDeleteButton = @"ruButton ruDelete";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssCheckBox = @"ruCheck";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssFakeInput = @"ruFakeInput";
    }
}
