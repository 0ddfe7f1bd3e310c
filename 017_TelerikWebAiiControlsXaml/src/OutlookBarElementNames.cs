/*
 * Holds the element name strings for an outlook bar's items presenter, header, splitter thumb and
 * minimized area.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    #region Using


    #endregion // Using

    public static class OutlookBarElementNames
    {
        public const string ItemsPresenterName = "ItemsPresenterElement";
        public const string HeaderContentControlName = "TitleElement";
        public const string HorizontalSplitterThumbName = "HorizontalSplitter";
        public const string MinimizedAreaControlName = "MinimizedAreaControl";
    }
}
