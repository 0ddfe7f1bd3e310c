namespace Telerik.Web.UI.Translators.RadSplitter
{
    /// <summary>
    /// Contains the constants that are used across the project related to the RadSplitter control.
    /// </summary>
    public static class SplitterConstants
    {
        #region Css Styles
        
        /// <summary>
        /// Class used to find the splitter element.
        /// </summary>
        public const string CssSplitter = "RadSplitter";
        
        #endregion
    }

    public enum SplitterOrientation
    {
        Horizontal,

        Vertical
    }
}
