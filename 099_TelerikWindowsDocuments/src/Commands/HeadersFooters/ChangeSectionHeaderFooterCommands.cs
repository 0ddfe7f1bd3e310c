using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.HeadersFooters
{
    /// <summary>
    /// Replaces the header or footer of one kind of a section; undo puts the old one back. The section is laid out
    /// again and the document told that its headers and footers changed.
    /// </summary>
    internal abstract class ChangeSectionHeaderFooterCommandBase<T> : UndoableDocumentCommandBase<ChangeSectionHeaderFooterCommandContext<T>>
        where T : HeaderFooterBase
    {
        protected abstract HeadersFootersBase<T> GetHeadersFooters(Section section);

        protected override void PreserveStateBeforeExecute(ChangeSectionHeaderFooterCommandContext<T> context)
        {
            context.OldHeaderFooter = this.GetHeadersFooters(context.GetSection())[context.Type];
        }

        protected override void ExecuteOverride(ChangeSectionHeaderFooterCommandContext<T> context)
        {
            this.SetHeaderFooter(context, context.NewHeaderFooter);
        }

        protected override void UndoOverride(ChangeSectionHeaderFooterCommandContext<T> context)
        {
            this.SetHeaderFooter(context, context.OldHeaderFooter);
        }

        private void SetHeaderFooter(ChangeSectionHeaderFooterCommandContext<T> context, T headerFooter)
        {
            context.Document.BeginStructureChange();

            Section section = context.GetSection();
            this.GetHeadersFooters(section)[context.Type] = headerFooter;
            section.DoOnHeadersFootersChanged();
            context.Document.HeadersFootersChanged();

            context.Document.EndStructureChange(false);
        }
    }

    internal class ChangeSectionHeaderCommand : ChangeSectionHeaderFooterCommandBase<Header>
    {
        protected override HeadersFootersBase<Header> GetHeadersFooters(Section section)
        {
            return section.Headers;
        }
    }

    internal class ChangeSectionFooterCommand : ChangeSectionHeaderFooterCommandBase<Footer>
    {
        protected override HeadersFootersBase<Footer> GetHeadersFooters(Section section)
        {
            return section.Footers;
        }
    }

    /// <summary>
    /// Links or unlinks the header or footer of one kind of a section to that of the section before; undo restores the
    /// old state. A section unlinked without a header or footer of its own keeps showing the one it was linked to.
    /// </summary>
    internal abstract class ChangeSectionHeaderFooterLinkToPreviousCommandBase<T> : UndoableDocumentCommandBase<ChangeSectionHeaderFooterLinkToPreviousCommandContext<T>>
        where T : HeaderFooterBase
    {
        protected abstract bool IsLinkedToPrevious(Section section, HeaderFooterType type);

        protected abstract void SetLinkedToPrevious(Section section, HeaderFooterType type, bool value);

        protected abstract HeadersFootersBase<T> GetHeadersFooters(Section section);

        protected abstract Section GetSourceSection(Section section, HeaderFooterType type);

        protected override void PreserveStateBeforeExecute(ChangeSectionHeaderFooterLinkToPreviousCommandContext<T> context)
        {
            context.OldValue = this.IsLinkedToPrevious(context.GetSection(), context.Type);
        }

        protected override void ExecuteOverride(ChangeSectionHeaderFooterLinkToPreviousCommandContext<T> context)
        {
            this.SetValue(context, context.Value);
        }

        protected override void UndoOverride(ChangeSectionHeaderFooterLinkToPreviousCommandContext<T> context)
        {
            this.SetValue(context, context.OldValue);
        }

        private void SetValue(ChangeSectionHeaderFooterLinkToPreviousCommandContext<T> context, bool value)
        {
            context.Document.BeginStructureChange();

            Section section = context.GetSection();
            HeadersFootersBase<T> own = this.GetHeadersFooters(section);
            if (!value && own[context.Type] == null)
            {
                context.TakenFromSource = this.GetHeadersFooters(this.GetSourceSection(section, context.Type))[context.Type];
                own[context.Type] = context.TakenFromSource;
            }
            else if (value && context.TakenFromSource != null && own[context.Type] == context.TakenFromSource)
            {
                own[context.Type] = null;
                context.TakenFromSource = null;
            }

            this.SetLinkedToPrevious(section, context.Type, value);
            context.Document.HeadersFootersChanged();
            context.Document.EndStructureChange(false);
        }
    }

    internal class ChangeSectionHeaderLinkToPreviousCommand : ChangeSectionHeaderFooterLinkToPreviousCommandBase<Header>
    {
        protected override bool IsLinkedToPrevious(Section section, HeaderFooterType type)
        {
            return section.IsHeaderLinkedToPrevious(type);
        }

        protected override void SetLinkedToPrevious(Section section, HeaderFooterType type, bool value)
        {
            section.SetHeaderLinkedToPrevious(type, value);
        }

        protected override HeadersFootersBase<Header> GetHeadersFooters(Section section)
        {
            return section.Headers;
        }

        protected override Section GetSourceSection(Section section, HeaderFooterType type)
        {
            return section.GetHeaderSourceSection(type);
        }
    }

    internal class ChangeSectionFooterLinkToPreviousCommand : ChangeSectionHeaderFooterLinkToPreviousCommandBase<Footer>
    {
        protected override bool IsLinkedToPrevious(Section section, HeaderFooterType type)
        {
            return section.IsFooterLinkedToPrevious(type);
        }

        protected override void SetLinkedToPrevious(Section section, HeaderFooterType type, bool value)
        {
            section.SetFooterLinkedToPrevious(type, value);
        }

        protected override HeadersFootersBase<Footer> GetHeadersFooters(Section section)
        {
            return section.Footers;
        }

        protected override Section GetSourceSection(Section section, HeaderFooterType type)
        {
            return section.GetFooterSourceSection(type);
        }
    }
}
