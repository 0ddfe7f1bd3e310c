namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// This class provides a helper methods for finding RadSlider DOM elements on the page.
    /// </summary>
    public static class SliderConstants
    {
        /// <summary>
        /// This is the reserved metadata key used to save the slider in the Html.MetaData hashtable.
        /// </summary>
        public const string KeySlider = "RadSlider";

        /// <summary>
        /// A prefix for the wrapper slider element.
        /// </summary>
        public const string SliderIdPrefix = "RadSliderWrapper_";

        /// <summary>
        /// This is the main CSS class for decrease handle.
        /// </summary>
        public const string CssHandleDecrease = "rslHandle rslDecrease";

        /// <summary>
        /// This is the main CSS class for increase handle.
        /// </summary>
        public const string CssHandleIncrease = "rslHandle rslIncrease";

        /// <summary>
        /// This is the main CSS class for slider track.
        /// </summary>
        public const string CssSliderTrack = "rslTrack";

        /// <summary>
        /// This is the main CSS class for selected track region.
        /// </summary>
        public const string CssSliderRegion = "rslSelectedregion";

        /// <summary>
        /// This is the main CSS class for the list of items.
        /// </summary>
        public const string CssSliderItem = "rslItem";

        /// <summary>
        /// This is the main CSS class for draggable handle.
        /// </summary>
        public const string CssDragHandle = "rslDraghandle";

        /// <summary>
        /// This is the main CSS class for larger tick.
        /// </summary>
        public const string CssLargeTick = "rslLargeTick";

        /// <summary>
        /// This is the main CSS class for smaller ticks.
        /// </summary>
        public const string CssSmallTick = "rslSmallTick";
    }

    /// <summary>
    /// Defines the direction of the slider values.
    /// </summary>
    public enum SliderDirection
    {
        /// <summary>
        /// Standard direction.
        /// </summary>
        Standard,

        /// <summary>
        /// Reversed direction.
        /// </summary>
        Reversed
    }

    /// <summary>
    /// Defines whether the slider is laid out horizontally or vertically.
    /// </summary>
    public enum SliderOrientation
    {
        /// <summary>
        /// The slider track runs horizontally.
        /// </summary>
        Horizontal,
        /// <summary>
        /// The slider track runs vertically.
        /// </summary>
        Vertical
    }
}
