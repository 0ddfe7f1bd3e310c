/*
 * Collects the editor keys and CSS class names for its tools, drop-downs, mode buttons, spin
 * boxes, toolbar and comments. It also declares enums for editor actions, edit types, modes, spin
 * box actions, split button actions and toolbar modes. The Key constants name editor parts. The
 * Css constants are class names, and some of them are prefixes that end in an underscore.
 */
namespace Telerik.WebAii.Controls.Html
{
    #region RadEditor control constants

    public static class EditorConstants
    {
        public const string KeyEditor = "RadEditor";
        public const string KeyEditorCommand = "RadEditorCommand";
        public const string KeyEditorDropDown = "RadEditorDropDown";
        public const string KeyEditorDropDownBody = "RadEditorDropDownBody";
        public const string KeyEditorModeCommand = "RadEditorModeCommand";
        public const string KeyEditorSpinBox = "RadEditorSpinBox";
        public const string KeyEditorSplitButton = "RadEditorSplitButton";

        public const string CssSplitButton = "reSplitButton";
        public const string CssToolDisabled = "reTool_disabled";

        public const string CssEditor = "reWrapper";
        public const string CssEditorCommandInclude = "reTool";
        public const string CssEditorCommandExclude = "SplitButton";
        public const string CssSplitButtonHandler = "split_arrow";
        public const string CssToolSelected = "reTool_selected";

        public const string CssEditorDropDown = "reDropdown";  

        /// <summary>
        /// Ends with an underscore, and CssModeCommandSelected begins with this same text.
        /// </summary>
        public const string CssEditorModeCommand = "reMode_";
        public const string CssModeCommandSelected = "reMode_selected";
        /// <summary>
        /// A second class name for the selected mode, different from CssModeCommandSelected.
        /// </summary>
        public const string CssModeCommandSelectedLightweight = "reSelectedMode";

        public const string CssEditorSpinBox = "reSpinBox";
        public const string CssEditorSpinBoxTextBox = "radfd_skipme";
        public const string CssEditorSpinBoxIncrease = "reSpinBoxIncrease";
        public const string CssEditorSpinBoxDecrease = "reSpinBoxDecrease";
        /// <summary>
        /// Packs several command names into one string joined by underscores; split on '_', it
        /// yields Bold, Superscript, Subscript, Italic, Underline and StrikeThrough.
        /// </summary>
        public const string EditorCommandsUsingSelectedText = "Bold_Superscript_Subscript_Italic_Underline_StrikeThrough";
        
        public const string CssEditorDropDownBody = "reDropDownBody";
        public const string CssTableHelperCell = "reItemOver";
        /// <summary>
        /// ToolBarIdPrefix ends with an underscore and ToolBarIdPostfix starts with one, so each
        /// joins the text next to it at an underscore.
        /// </summary>
        public const string ToolBarIdPrefix = "RadWindowWrapper_";
        public const string ToolBarIdPostfix = "_toolbarMode";

        public const string CssEditorCommentsBox = "reCommentView";
        public const string CssEditorComment = "reComment";
        public const string KeyEditorComment = "RadEditorComment";
        public const string CssEditorCommentTextBox = "reCommentTextArea";
        public const string KeyEditorCommentTextBox = "RadEditorCommentTextBox";      
       
    }

    #endregion

    #region enumeration types

    public enum EditorActionType
    {
        SetHtml,
        ChangeMode,
        OnFocus
    }

    /// <summary>
    /// This enumeration defines the possible values of MvcEditorEditType
    /// </summary>
    ///
    public enum EditorEditType
    {
        /// <summary>
        /// Explicit values start at 1, so no member equals 0, which is what default(EditorEditType)
        /// yields.
        /// </summary>
        Normal = 1,
        Inline = 2 
    }

    /// <summary>
    /// This enumeration defines the possible values of MvcEditorMode
    /// </summary>
    ///
    public enum EditorMode
    {
        /// <summary>
        /// Design is 0, Html is 1 and Preview is 2, in declaration order.
        /// </summary>
        Design,
        Html,
        Preview        
    }

    public enum EditorSpinBoxActionType
    {
        Increase,
        Decrease
    }

    /// <summary>
    /// Defines the actions that can be performed on the split button.
    /// </summary>
    public enum EditorSplitButtonActionType
    {
        Click,
        Show,
        Hide,
        SelectItem
    }
    /// <summary>
    /// This enumeration defines the possible values of MvcEditorToolBarMode
    /// </summary>
    ///
    public enum EditorToolBarMode
    {
        Default,                
        PageTop,
        ShowOnFocus,        
        Floating
    }
    #endregion
}
