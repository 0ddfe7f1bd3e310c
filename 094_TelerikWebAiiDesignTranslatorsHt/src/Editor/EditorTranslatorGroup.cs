using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    /// <summary>
    /// The group that registers the editor's translators with the Loader, as each of the other
    /// controls' folders has one.
    /// </summary>
    public class EditorTranslatorGroup : RadTranslatorGroup
    {
        public override void LoadLocators()
        {
            base.Translators.Add(new EditorTranslator());
            base.Translators.Add(new EditorSplitButtonTranslator());
            base.Translators.Add(new EditorCommandTranslator());
            base.Translators.Add(new EditorDropDownTranslator());
            base.Translators.Add(new EditorDropDownBodyTranslator());
            base.Translators.Add(new EditorModeCommandTranslator());
            base.Translators.Add(new EditorSpinBoxTranslator());
            base.Translators.Add(new RadEditorCommentTranslator());
            base.Translators.Add(new RadEditorCommentsBoxTranslator());
            base.Translators.Add(new RadEditorCommentsTextBoxTranslator());
        }
    }
}
