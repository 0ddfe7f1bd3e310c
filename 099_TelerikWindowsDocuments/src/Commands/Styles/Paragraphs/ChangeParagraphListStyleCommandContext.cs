/*
 * Holds the list style for the list style command, where null means removing paragraphs from
 * lists. The boxed new value passed to the base is null. The two-argument constructor passes null
 * paragraphs.
 */
namespace Telerik.Windows.Documents.Commands.Styles.Paragraphs
{
    using System.Collections.Generic;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.Model.Revisions;

    internal class ChangeParagraphListStyleCommandContext : ChangeParagraphStylePropertyCommandContext<ParagraphState>
    {
        public ListStyle ListStyle { get; internal set; }

        public ChangeParagraphListStyleCommandContext(RadDocument document, ListStyle listStyle)
            : this(document, listStyle, null)
        {
        }

        public ChangeParagraphListStyleCommandContext(RadDocument document, ListStyle listStyle, IEnumerable<Paragraph> paragraphs)
            : base(document, null, paragraphs)
        {
            this.ListStyle = listStyle;
        }
    }
}
