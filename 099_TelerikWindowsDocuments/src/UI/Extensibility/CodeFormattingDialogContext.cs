/*
 * Holds the values a code-formatting dialog edits (the code text, its language, and the
 * line-numbering and alternating-line switches) together with the owning rich text box, which only
 * this assembly can replace.
 */
namespace Telerik.Windows.Documents.UI.Extensibility
{
    using Telerik.Windows.Controls;

    public class CodeFormattingDialogContext
    {
        public RadRichTextBox Owner { get; internal set; }

        public string Code { get; set; }

        public string Language { get; set; }

        public bool IsLineNumberingEnabled { get; set; }

        public bool IsAlternatingLinesEnabled { get; set; }

        public CodeFormattingDialogContext(RadRichTextBox owner)
        {
            this.Owner = owner;
        }
    }
}
