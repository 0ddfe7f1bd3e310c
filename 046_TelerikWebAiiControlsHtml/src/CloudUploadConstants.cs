/*
 * Groups string constants for the cloud upload control and an enum of its upload modules. Each Css
 * value is one class name or several separated by spaces. CssFileListFailed is built at compile
 * time from CssFileList.
 */
namespace Telerik.WebAii.Controls.Html
{
    #region RadCloudUpload Constants
    public static class CloudUploadConstants
    {
        public const string KeyCloudUpload = "RadCloudUpload";

        public const string CssRadCloudUpload = "RadCloudUpload RadCloudUpload";

        public const string CssFileInput = "rcuFileInput";
        public const string CssBodyDiv = "rcuBody";
        public const string CssFileName = "rcuFileName";

        public const string CssFileList = "rcuFileList";
        /// <summary>
        /// Evaluates to "rcuFileList rcuFailed", so any change to CssFileList changes this value
        /// too.
        /// </summary>
        public const string CssFileListFailed = CssFileList + " " + "rcuFailed";
        public const string CssProgress = "rcuLIUploading";
        public const string CssUploadSuccess = "rcuLISucceeded";
        public const string CssUploadFailed = "rcuLIFailed";

        public const string CssSelectButton = "rcuFileSelect";
        public const string CssCancelButton = "rcuButton rcuCancelButton";
        public const string CssRemoveButton = "rcuButton rcuRemoveButton";
        public const string CssSelectButtonWrap = "rcuFileWrap rcuButton";
        public const string CssIcon = "rcuIcon";
    }
    #endregion

    public enum CloudUploadModuleType
    {   
        IFrame,
        FileAPI         
    }
}
