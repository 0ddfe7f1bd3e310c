/*
 * Holds the CSS class names for the upload control, its file inputs, its buttons and its check
 * box.
 */
namespace Telerik.Web.UI.Translators.RadUpload
{
    public static class UploadConstants
    {
        #region Css Styles

        public const string CssRadUpload = "radupload RadUpload";

        public const string CssFileInput = "ruFileInput";

        /// <summary>
        /// Each button class pairs the shared ruButton token with a token of its own, so ruButton
        /// alone cannot tell the five buttons apart.
        /// </summary>
        public const string CssSelectButton = "ruButton ruBrowse";

        public const string CssClearButton = "ruButton ruClear";
        
        public const string CssRemoveButton = "ruButton ruRemove";
        
        public const string CssAddButton = "ruButton ruAdd";
        
        public const string CssDeleteButton = "ruButton ruDelete";
        
        public const string CssCheckBox = "ruCheck";

        #endregion
    }
}
