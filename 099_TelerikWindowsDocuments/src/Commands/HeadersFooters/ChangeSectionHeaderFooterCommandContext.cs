using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.HeadersFooters
{
    /// <summary>
    /// The section, the kind of header or footer (first page, default, even pages) and what to do with it. The section is
    /// kept by hierarchical index after the first execution, as the other element contexts do.
    /// </summary>
    internal abstract class SectionHeaderFooterCommandContextBase : DocumentCommandContextBase
    {
        private Section section;
        private HierarchicalIndex indexOfSection;

        protected SectionHeaderFooterCommandContextBase(RadDocument document, Section section, HeaderFooterType type)
            : base(document)
        {
            Utils.Guard.ThrowExceptionIfNull(section, "section");

            this.section = section;
            this.Type = type;
        }

        public HeaderFooterType Type { get; private set; }

        public Section GetSection()
        {
            return this.section ?? this.indexOfSection.GetElement<Section>(this.Document);
        }

        protected override void InitializeContextBeforeFirstExecute()
        {
            this.indexOfSection = HierarchicalIndex.GetHierarchicalIndexByBox(this.section.FirstLayoutBox, 0);
            this.section = null;
        }
    }

    /// <summary>
    /// Gives a section's header or footer of one kind a new content; the old one is kept for undo.
    /// </summary>
    internal class ChangeSectionHeaderFooterCommandContext<T> : SectionHeaderFooterCommandContextBase
        where T : HeaderFooterBase
    {
        public ChangeSectionHeaderFooterCommandContext(RadDocument document, Section section, HeaderFooterType type, T headerFooter)
            : base(document, section, type)
        {
            this.NewHeaderFooter = headerFooter;
        }

        public T NewHeaderFooter { get; private set; }

        public T OldHeaderFooter { get; set; }
    }

    /// <summary>
    /// Links a section's header or footer of one kind to that of the section before, or unlinks it (the value the
    /// callers that give none mean).
    /// </summary>
    internal class ChangeSectionHeaderFooterLinkToPreviousCommandContext<T> : SectionHeaderFooterCommandContextBase
        where T : HeaderFooterBase
    {
        public ChangeSectionHeaderFooterLinkToPreviousCommandContext(RadDocument document, Section section, HeaderFooterType type, bool value = false)
            : base(document, section, type)
        {
            this.Value = value;
        }

        public bool Value { get; private set; }

        public bool OldValue { get; set; }

        /// <summary>
        /// Gets or sets the header or footer that unlinking gave the section from the section it was linked to, because
        /// it had none of its own; undo takes it away again.
        /// </summary>
        public T TakenFromSource { get; set; }
    }
}
