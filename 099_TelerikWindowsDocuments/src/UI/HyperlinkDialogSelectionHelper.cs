using System.Linq;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Selection;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// What the insert hyperlink dialog starts from: the hyperlink the selection's start (or the caret) is in, and
    /// the text to show (the selected text, on one line; the hyperlink's own text when the caret is in one and
    /// nothing is selected).
    /// </summary>
    internal static class HyperlinkDialogSelectionHelper
    {
        public static HyperlinkInfo GetCurrentHyperlinkInfo(RadDocument document)
        {
            HyperlinkRangeStart hyperlinkStart = GetCurrentHyperlinkStart(document);
            return hyperlinkStart == null ? null : hyperlinkStart.HyperlinkInfo;
        }

        public static string GetSelectedTextForHyperlinkDialog(RadDocument document)
        {
            string text;
            if (!document.Selection.IsEmpty)
            {
                text = document.Selection.GetSelectedText();
            }
            else
            {
                HyperlinkRangeStart hyperlinkStart = GetCurrentHyperlinkStart(document);
                if (hyperlinkStart == null)
                {
                    return string.Empty;
                }

                DocumentSelection selection = new DocumentSelection(document);
                selection.SelectAnnotationRange(hyperlinkStart);
                text = selection.GetSelectedText();
            }

            return (text ?? string.Empty).Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ').Trim();
        }

        private static HyperlinkRangeStart GetCurrentHyperlinkStart(RadDocument document)
        {
            DocumentPosition position = document.Selection.IsEmpty ? document.CaretPosition : document.Selection.Ranges.First.StartPosition;
            Inline inline = position.GetCurrentInline();
            if (inline == null)
            {
                return null;
            }

            return document.GetContainingAnnotationRanges<HyperlinkRangeStart>(inline).LastOrDefault();
        }
    }
}
