/*
 * Immutable snapshot of a paragraph's style name, whether its list id was set locally, and that
 * list id. The list style and style name commands record it before they run so that undo can
 * restore these values.
 */
namespace Telerik.Windows.Documents.Commands.Styles.Paragraphs
{
    internal class ParagraphState
    {
        private readonly string styleName;
        private readonly bool isListIdSetLocally;
        private readonly int listId;

        public string StyleName
        {
            get { return this.styleName; }
        }

        public bool IsListIdSetLocally
        {
            get { return this.isListIdSetLocally; }
        }

        public int ListId
        {
            get { return this.listId; }
        }

        internal ParagraphState(string styleName, bool isListIdSetLocally, int listId)
        {
            this.styleName = styleName;
            this.isListIdSetLocally = isListIdSetLocally;
            this.listId = listId;
        }
    }
}
