/*
 * Holds the tooltip wrapper id prefix and CSS class names, plus enums for how a tooltip hides,
 * what it is placed relative to, and which event shows it.
 */
namespace Telerik.Web.UI.Translators.RadToolTip
{
    public static class ToolTipConstants
    {
        #region Ids
        
        public const string ToolTipIdPrefix = "RadToolTipWrapper_";
		
        #endregion
        #region Css Styles

        public const string CssToolTip = "ToolTipWrapper";

        public const string CssCloseButton = "CloseButton";

        /// <summary>
        /// ManualClose also names a ToolTipHideEvent member, but the two are separate, and editing
        /// one leaves the other as it is.
        /// </summary>
        public const string ManualClose = "ManualClose";

        #endregion
    }

    public enum ToolTipHideEvent
    {
        Default,

        LeaveToolTip,
            
        ManualClose,

        LeaveTargetAndToolTip,
        
        FromCode
    }

    public enum ToolTipRelativeTo
    {
        Mouse,
        
        BrowserWindow,
        
        Element
    }

    public enum ToolTipShowEvent
    {
        OnMouseOver,

        OnClick,

        OnRightClick,

        OnFocus
    }
}
