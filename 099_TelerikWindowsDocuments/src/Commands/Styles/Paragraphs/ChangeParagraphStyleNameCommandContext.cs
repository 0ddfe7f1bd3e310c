/*
 * Holds the style name for the style name command. It passes no new value and null paragraphs to
 * its base, so NewStyleName alone carries the change.
 */
namespace Telerik.Windows.Documents.Commands.Styles.Paragraphs
{
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.Model.Revisions;

    internal class ChangeParagraphStyleNameCommandContext : ChangeParagraphStylePropertyCommandContext<ParagraphState>
    {
        public string NewStyleName { get; internal set; }

        public ChangeParagraphStyleNameCommandContext(RadDocument document, string newStyleName)
            : base(document, null, null)
        {
            this.NewStyleName = newStyleName;
        }
    }
}
