using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Commands.Annotations.Revisions
{
    /// <summary>
    /// An element (paragraph, table, row, cell) whose tracked formatting change is accepted or rejected; it is kept by
    /// hierarchical index after the first execution.
    /// </summary>
    internal class DocumentElementFormattingRevisionCommandContext : DocumentCommandContextBase
    {
        private DocumentElement element;
        private HierarchicalIndex indexOfElement;

        public DocumentElementFormattingRevisionCommandContext(RadDocument document, DocumentElement element, bool acceptChanges)
            : base(document)
        {
            this.element = element;
            this.AcceptChanges = acceptChanges;
        }

        public bool AcceptChanges { get; private set; }

        /// <summary>
        /// Gets or sets a copy of the element as it was, for undo.
        /// </summary>
        public DocumentElement ElementBefore { get; set; }

        public DocumentElement GetElement()
        {
            return this.element ?? this.indexOfElement.GetElement<DocumentElement>(this.Document);
        }

        protected override void InitializeContextBeforeFirstExecute()
        {
            this.indexOfElement = HierarchicalIndex.GetHierarchicalIndexByBox(this.element.FirstLayoutBox, 0);
            this.element = null;
        }
    }

    /// <summary>
    /// Ends a tracked formatting change of an element, as SpanFormattingRevisionCommand does for spans: accepting keeps
    /// the formatting, rejecting gives the element its original properties and style back; either way the revision
    /// info goes. Undo gives the element the properties it had.
    /// </summary>
    internal class DocumentElementFormattingRevisionCommand : UndoableDocumentCommandBase<DocumentElementFormattingRevisionCommandContext>
    {
        protected override void PreserveStateBeforeExecute(DocumentElementFormattingRevisionCommandContext context)
        {
            context.ElementBefore = context.GetElement().CreateShallowCopy();
        }

        protected override void ExecuteOverride(DocumentElementFormattingRevisionCommandContext context)
        {
            context.Document.BeginStructureChange();
            DocumentElementPropertiesBase properties = context.GetElement().Properties;
            if (!context.AcceptChanges && properties.OriginalProperties != null)
            {
                properties.ClearProperties();
                properties.CopyPropertiesFrom(properties.OriginalProperties);
                properties.StyleName = properties.OriginalProperties.StyleName;
            }

            properties.ClearRevisionInfo();
            context.Document.EndStructureChange(false);
        }

        protected override void UndoOverride(DocumentElementFormattingRevisionCommandContext context)
        {
            context.Document.BeginStructureChange();
            context.GetElement().CopyPropertiesFrom(context.ElementBefore);
            context.Document.EndStructureChange(false);
        }
    }
}
