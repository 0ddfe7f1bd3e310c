/*
 * Names window parts as const strings: the title bar buttons, the title thumb and grid, eight
 * resize thumbs and the content presenter.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public static class WindowElementNames
    {
        public const string CloseButtonName = "PART_CloseButton";
        public const string MaximizeButtonName = "PART_MaximizeButton";
        public const string MinimizeButtonName = "PART_MinimizeButton";
        public const string RestoreButtonName = "PART_RestoreButton";

        public const string TitleThumbName = "titleThumb";
        public const string TitleGridName = "HeaderContent";

        /// <summary>
        /// Resize thumb names are short direction strings, one per edge and corner, each value
        /// distinct.
        /// </summary>
        public const string ResizeUpThumbName = "N";
        public const string ResizeDownThumbName = "S";
        public const string ResizeLeftThumbName = "W";
        public const string ResizeRightThumbName = "E";
        public const string ResizeUpRightThumbName = "NE";
        public const string ResizeUpLeftThumbName = "NW";
        public const string ResizeDownLeftThumbName = "SW";
        public const string ResizeDownRightThumbName = "SE";

        /// <summary>
        /// Same string as TabControlElementNames.ContentPresenterElementName.
        /// </summary>
        public const string ContentPresenterElementName = "ContentElement";
    }
}
