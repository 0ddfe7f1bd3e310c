using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands
{
    /// <summary>
    /// The hyperlink's address and target, and the content that shows it.
    /// </summary>
    internal class InsertHyperlinkCommandContext : InsertCommandBaseContext
    {
        public InsertHyperlinkCommandContext(RadDocument document, HyperlinkInfo hyperlinkInfo, DocumentFragment fragment)
            : base(document)
        {
            this.HyperlinkInfo = hyperlinkInfo;
            this.Fragment = fragment;
        }

        public HyperlinkInfo HyperlinkInfo { get; private set; }

        public DocumentFragment Fragment { get; private set; }
    }
}
