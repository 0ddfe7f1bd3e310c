using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.Paragraphs.TabStops
{
    /// <summary>
    /// The tab stops to add or remove (null: all) and the paragraphs (the selected ones when none are given). The
    /// paragraphs are kept by hierarchical index after the first execution; their tab stops before it are kept for undo.
    /// </summary>
    internal class ChangeParagraphTabStopsCommandContext : DocumentCommandContextBase
    {
        private List<Paragraph> paragraphs;
        private List<HierarchicalIndex> indexesOfParagraphs;

        public ChangeParagraphTabStopsCommandContext(RadDocument document, IEnumerable<TabStop> tabStops, IEnumerable<Paragraph> paragraphs = null)
            : base(document)
        {
            this.TabStops = tabStops != null ? tabStops.ToList() : null;
            this.paragraphs = paragraphs != null ? paragraphs.ToList() : null;
        }

        public IList<TabStop> TabStops { get; private set; }

        public List<List<TabStop>> OldTabStops { get; set; }

        public IList<Paragraph> GetParagraphs()
        {
            if (this.paragraphs != null)
            {
                return this.paragraphs;
            }

            return this.indexesOfParagraphs.Select(index => index.GetElement<Paragraph>(this.Document)).ToList();
        }

        protected override void InitializeContextBeforeFirstExecute()
        {
            if (this.paragraphs == null)
            {
                this.paragraphs = CommandHelper.GetSelectedParagraphs(this.Document).ToList();
            }

            this.indexesOfParagraphs = this.paragraphs.Select(paragraph => HierarchicalIndex.GetHierarchicalIndexByBox(paragraph.FirstLayoutBox, 0)).ToList();
            this.paragraphs = null;
        }
    }
}
