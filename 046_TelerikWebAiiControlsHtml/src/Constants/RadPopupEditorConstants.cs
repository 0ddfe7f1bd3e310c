namespace Telerik.WebAii.Controls.Html.Constants
{
    /// <summary>
    /// This class provides a helping methods for finding PopupEditor objects on the page.
    /// </summary>
    public static class RadPopupEditorConstants
    {
        /// <summary>
        /// This is the reserved metadata key used to save the Popupeditor in the Html.MetaData hashtable.
        /// </summary>
        public const string Key = "RadPopupEditor";
    }
}
