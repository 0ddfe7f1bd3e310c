namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Button constants
    /// </summary>
    public static class ButtonConstants
    {
        /// <summary>
        /// The WebAii key that identifies RadButton.
        /// </summary>
        public const string ButtonKey = "RadButton";

        /// <summary>
        /// The WebAii key that identifies RadPushButton
        /// </summary>
        public const string PushButtonKey = "RadPushButton";

        /// <summary>
        /// The WebAii key that identifies RadLinkButton
        /// </summary>
        public const string LinkButtonKey = "RadLinkButton";

        /// <summary>
        /// The WebAii key that identifies RadToggleButton
        /// </summary>
        public const string ToggleButtonKey = "RadToggleButton";

        /// <summary>
        /// The WebAii key that identifies RadCheckBox
        /// </summary>
        public const string CheckBoxKey = "RadCheckBox";

        /// <summary>
        /// The WebAii key that identifies RadImageButton
        /// </summary>
        public const string ImageButtonKey = "RadImageButton";

        /// <summary>
        /// The css class added to the element
        /// </summary>
        public const string CssRadButton = "RadButton";

        /// <summary>
        /// The css class added to the element
        /// </summary>
        public const string CssPrimaryIcon = "rbPrimaryIcon";

        /// <summary>
        /// The css class added to the element
        /// </summary>
        public const string CssSecondaryIcon = "rbSecondaryIcon";

        /// <summary>
        /// The css class added to the element
        /// </summary>
        public const string CssText = "rbText";
    }
}
