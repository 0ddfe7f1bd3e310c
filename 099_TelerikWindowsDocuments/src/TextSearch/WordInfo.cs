using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Selection;

namespace Telerik.Windows.Documents.TextSearch
{
    /// <summary>
    /// A word of the document's text map and the range it stands in; marking it keeps the spell check result on
    /// its span boxes, so that it is not checked again until they change.
    /// </summary>
    public class WordInfo
    {
        public WordInfo(string word, TextRange wordPosition)
        {
            this.Word = word;
            this.WordPosition = wordPosition;
        }

        public string Word { get; private set; }

        public TextRange WordPosition { get; private set; }

        public void MarkAsCorrect()
        {
            this.SetSpellCheckResult(true);
        }

        public void MarkAsIncorrect()
        {
            this.SetSpellCheckResult(false);
        }

        private void SetSpellCheckResult(bool isCorrect)
        {
            DocumentSelection selection = new DocumentSelection(this.WordPosition.StartPosition.GetRadDocument());
            selection.SetSelectionStart(this.WordPosition.StartPosition);
            selection.AddSelectionEnd(this.WordPosition.EndPosition);
            foreach (SpanLayoutBox box in selection.GetSelectedBoxes<SpanLayoutBox>())
            {
                box.SpellCheckResult = isCorrect;
            }
        }
    }
}
