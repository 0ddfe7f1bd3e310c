/*
 * Holds the light box keys and class names. The close, maximize and restore keys each pair
 * rltbIcon with an icon class, while previous and next are single classes.
 */
namespace Telerik.WebAii.Controls.Html
{
    #region RadLightBox Constants

    public static class LightBoxConstants
    {
        public const string CssLightBox = "RadLightBox";
        public const string CssLightBoxItem = "rltbItemBox";
           
        public const string LightBox = "RadLightBox";
        public const string CssCloseButtonKey = "rltbIcon rltbCloseIcon";
        public const string CssMaximizeButtonKey = "rltbIcon rltbMaximizeIcon";
        public const string CssRestoreButtonKey = "rltbIcon rltbRestoreIcon";
        public const string CssPrevButtonKey = "rltbPrevButton";
        public const string CssNextButtonKey = "rltbNextButton";
    }

    #endregion
}
