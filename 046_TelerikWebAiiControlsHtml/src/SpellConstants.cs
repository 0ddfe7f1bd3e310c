/*
 * Holds identifiers for the spell-check dialog. These are its CSS class, the element ids of its
 * action buttons, the ids of their skinned link counterparts, and the CSS classes of a skinned
 * button and its inner element.
 */
namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Static class that contains all RadSpell related constants.
    /// </summary>
    public static class SpellConstants
    {
        public const string CssRadSpellDialog = "RadSpell RadSpell";

        public const string IdButtonIgnore = "dialogControl_Ignore";
        public const string IdButtonIgnoreAll = "dialogControl_IgnoreAll";
        public const string IdButtonAddCustom = "dialogControl_AddCustom";
        public const string IdButtonChange = "dialogControl_Change";
        public const string IdButtonChangeAll = "dialogControl_ChangeAll";
        public const string IdButtonCancel = "dialogControl_Cancel";
        public const string IdButtonUndo = "dialogControl_Undo";

        /// <summary>
        /// Each link id is _rfdSkinned placed before the matching button id, so
        /// dialogControl_Ignore gives _rfdSkinneddialogControl_Ignore.
        /// </summary>
        public const string IdLinkIgnore = "_rfdSkinneddialogControl_Ignore";
        public const string IdLinkIgnoreAll = "_rfdSkinneddialogControl_IgnoreAll";
        public const string IdLinkAddCustom = "_rfdSkinneddialogControl_AddCustom";
        public const string IdLinkChange = "_rfdSkinneddialogControl_Change";
        public const string IdLinkChangeAll = "_rfdSkinneddialogControl_ChangeAll";
        public const string IdLinkCancel = "_rfdSkinneddialogControl_Cancel";
        public const string IdLinkUndo = "_rfdSkinneddialogControl_Undo";


        /// <summary>
        /// Shared leading text of every IdLink value above.
        /// </summary>
        public const string IdLink = "_rfdSkinneddialogControl";

        public const string CssLink = "rfdSkinnedButton";
        public const string CssInner = "rfdInner";
    }
}
