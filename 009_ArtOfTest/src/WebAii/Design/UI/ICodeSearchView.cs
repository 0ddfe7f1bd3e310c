/*
 * Shows, refreshes and clears a search view bound to a given code editor.
 */
using ArtOfTest.WebAii.Design.CodeGeneration;

namespace ArtOfTest.WebAii.Design.UI
{
    public interface ICodeSearchView
    {
        void ShowCodeEditorSearchView(ICodeEditor codeEditor);
        void UpdateCodeEditorSearchView(ICodeEditor codeEditor);
        void ClearSyntaxEditor();
    }
}
