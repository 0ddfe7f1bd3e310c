using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.TextSearch
{
    /// <summary>
    /// Finds a regular expression in the text of a document's span boxes (a box that is not a span's reads as U+FFFC,
    /// which a word boundary or a letter class does not match); each match is given as a range of positions.
    /// </summary>
    public class DocumentTextSearch
    {
        private const char ObjectReplacementCharacter = '\uFFFC';
        private readonly RadDocument document;

        public DocumentTextSearch(RadDocument document)
        {
            this.document = document;
        }

        public IEnumerable<TextRange> FindAll(string regexPattern)
        {
            DocumentPosition start = new DocumentPosition(this.document);
            start.MoveToFirstPositionInDocument();
            DocumentTextMap map = new DocumentTextMap(this.document, box => true);
            map.InitMap(start, null);
            start.Dispose();

            StringBuilder text = new StringBuilder();
            List<SpanLayoutBox> boxAt = new List<SpanLayoutBox>();
            List<int> indexInBoxAt = new List<int>();
            foreach (SpanLayoutBox box in map.Boxes)
            {
                string boxText = box == null ? ObjectReplacementCharacter.ToString() : box.Text;
                for (int i = 0; i < boxText.Length; i++)
                {
                    boxAt.Add(box);
                    indexInBoxAt.Add(i);
                }

                text.Append(boxText);
            }

            foreach (Match match in Regex.Matches(text.ToString(), regexPattern))
            {
                int last = match.Index + match.Length - 1;
                if (match.Length == 0 || boxAt[match.Index] == null || boxAt[last] == null)
                {
                    continue;
                }

                yield return new TextRange(map.CreatePosition(boxAt[match.Index], indexInBoxAt[match.Index]), map.CreatePosition(boxAt[last], indexInBoxAt[last] + 1));
            }
        }
    }
}
