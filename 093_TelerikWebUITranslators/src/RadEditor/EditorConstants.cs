/*
 * Pairs the editor class keys with enums for editor, command, drop-down and spin box actions and
 * for the three editor modes.
 */
namespace Telerik.Web.UI.Translators.RadEditor
{
    /// <summary>
    /// Contains the constants that are used across the project related to the RadEditor Control.
    /// </summary>
    public static class EditorConstants
    {
        #region Class Keys

        public const string KeyEditorCommand = "RadEditorCommand";

        public const string KeyEditorDropDown = "RadEditorDropDown";

        public const string KeyEditor = "RadEditor";

        public const string KeyEditorModeCommand = "RadEditorModeCommand";

        public const string KeyEditorSpinBox = "RadEditorSpinBox";

		public const string KeyEditorSplitButton = "RadEditorSplitButton";

        #endregion
    }

    public enum RadEditorAction
    {
        SetHtml,

        ChangeMode
    }

    /// <summary>
    /// Has a single member, so Click is both its only named value and its default.
    /// </summary>
    public enum RadEditorCommandAction
    {
        Click
    }

    public enum RadEditorDropDownAction
    {
        Show,

        Hide
    }

    /// <summary>
    /// Design is zero and is therefore the value of an unset RadEditorMode field.
    /// </summary>
    public enum RadEditorMode
    {
        Design,

        Html,

        Preview
    }

    public enum RadEditorSpinBoxAction
    {
        Increase,

        Decrease
    }
}
