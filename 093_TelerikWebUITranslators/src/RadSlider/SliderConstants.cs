namespace Telerik.Web.UI.Translators.RadSlider
{
    /// <summary>
    /// Contains the constants that are used across the project related to the RadSlider Control.
    /// </summary>
    public static class SliderConstants
    {
        #region Id Prefixes

        /// <summary>
        /// Prefix put before the slider's id.
        /// </summary>
        public const string SliderIdPrefix = "RadSliderWrapper_";

        #endregion

        #region Css Styles

        /// <summary>
        /// Both handle classes contain a space, so they match a two-class attribute.
        /// </summary>
        public const string CssHandleDecrease = "handle decrease";

        public const string CssHandleIncrease = "handle increase";

        public const string CssSliderTrack = "track";

        public const string CssSliderRegion = "selectedregion";

        #endregion
    }
}
