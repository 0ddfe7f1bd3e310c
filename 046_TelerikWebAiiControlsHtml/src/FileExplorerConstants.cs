/*
 * Holds the file explorer key and class names, and its explorer modes.
 */
namespace Telerik.WebAii.Controls.Html
{
    #region FileExplorer Constants

    public static class FileExplorerConstants
    {
        public const string FileExplorerKey = "RadFileExplorer";
        public const string CssRadFileExplorer = "RadFileExplorer";
        public const string CssRadFileExplorerListViewItem = "rfeLink";
    }

    #endregion

    public enum FileExplorerExplorerMode
    {
        /// <summary>
        /// Values start at 1, so 0 matches no named member.
        /// </summary>
        Default = 1,
        FileTree = 2,
        Thumbnails = 3
    }
}
