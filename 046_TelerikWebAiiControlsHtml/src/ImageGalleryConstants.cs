/*
 * Holds the image gallery keys and the class names for its items, navigation, play and pause,
 * thumbnails, dot list, full screen and scroll buttons. A separate set of constants covers Lite
 * rendering.
 */
namespace Telerik.WebAii.Controls.Html
{
    #region RadImageGallery Constants

    public static class ImageGalleryConstants
    {
        public const string CssImageGallery = "RadImageGallery RadImageGallery";        
        public const string ImageGallery = "RadImageGallery";
        public const string ImageGalleryItem = "RadImageGalleryItem";
        public const string ImageGalleryItemCSS = "rigItemBox";
        /// <summary>
        /// CssNextButtonKey and CssPrevButtonKey each hold a single class. In the pairs that
        /// follow, the Key name holds an icon pair such as rigIcon rigPlayIcon, and the name
        /// without Key holds the button pair such as rigActionButton rigPlayButton.
        /// </summary>
        public const string CssNextButtonKey = "rigNextButton";
        public const string CssPrevButtonKey = "rigPrevButton";
        public const string CssPlayButtonKey = "rigIcon rigPlayIcon";
        public const string CssPauseButtonKey = "rigIcon rigPauseIcon";
        public const string CssPlayButton = "rigActionButton rigPlayButton";
        public const string CssPauseButton = "rigActionButton rigPauseButton";
        public const string CssThumbnailsList = "rigThumbnailsList";
        public const string CssDotList = "rigDotList";       
        public const string CssDotListCurrentItem = "rigCurrentItem"; 
        /// <summary>
        /// The full screen, thumbnail and scroll buttons follow the same rule: the button holds
        /// rigActionButton plus its own class, and its Key holds rigIcon plus an icon class.
        /// </summary>
        public const string CssEnterFullScreenButtonKey = "rigIcon rigFullScrIcon";
        public const string CssEnterFullScreenButton = "rigActionButton rigFullScrButton";
        public const string CssExitFullScreenButtonKey = "rigIcon rigExtFullScrIcon";
        public const string CssExitFullScreenButton = "rigActionButton rigExtFullScrButton";
        public const string CssHideThumbnailsButtonKey = "rigIcon rigHideThumbnIcon";
        public const string CssHideThumbnailsButton = "rigActionButton rigHideThumbnButton";
        public const string CssShowThumbnailsButton = "rigActionButton rigShowThumbnButton";
        public const string CssShowThumbnailsButtonKey = "rigIcon rigShowThumbnIcon";

        public const string CssScrollNextButton = "rigActionButton rigScrollNextButton";
        public const string CssScrollNextButtonKey = "rigIcon rigScrollNextIcon";
        public const string CssScrollPrevButton = "rigActionButton rigScrollPrevButton";
        public const string CssScrollPrevButtonKey = "rigIcon rigScrollPrevIcon";

        // Lite related constants
        public const string ImageGalleryKey = "RadImageGallery";

        /// <summary>
        /// The Lite next and previous buttons use rigActionButton pairs, while CssNextButtonKey and
        /// CssPrevButtonKey above hold the bare rigNextButton and rigPrevButton.
        /// </summary>
        public const string CssLiteNextButton = "rigActionButton rigNextButton";
        public const string CssLiteNextButtonKey = "rigIcon rigNextIcon";

        public const string CssLitePrevButton = "rigActionButton rigPrevButton";
        public const string CssLitePrevButtonKey = "rigIcon rigPrevIcon";

        public const string CssLiteCloseButton = "rigActionButton rigCloseButton";
        public const string CssLiteCloseButtonKey = "rigIcon rigCloseIcon";
    }

    #endregion
}
