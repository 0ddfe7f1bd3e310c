/*
 * Element names that RadColumn and RadCell pass to Find.ByName to locate header, resize thumb and
 * edit popup parts.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public static class TreeListViewElementNames
    {
        public const string ColumnViewElementName = "ColumnViewElement";
        public const string ColumnHeaderElementName = "HeaderElement";
        public const string ColumnResizeElementName = "ResizeElement";
        public const string CellEditPopupName = "EditPopup";

    }
}
