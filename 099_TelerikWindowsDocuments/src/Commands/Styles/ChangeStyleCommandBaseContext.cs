using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Revisions;

namespace Telerik.Windows.Documents.Commands.Styles
{
    /// <summary>
    /// The context of a change of a style property: the new value (no box clears the local value) and, by
    /// the index of each changed element, its old value and old revision information, for undo.
    /// </summary>
    internal class ChangeStyleCommandBaseContext<TPropertyValue> : DocumentCommandContextBase
    {
        public ChangeStyleCommandBaseContext(RadDocument document, ValueBox<TPropertyValue> newValue)
            : base(document)
        {
            this.NewValue = newValue;
            this.IndexToOldValues = new Dictionary<HierarchicalIndex, ValueBox<TPropertyValue>>();
        }

        public ValueBox<TPropertyValue> NewValue { get; private set; }

        public Dictionary<HierarchicalIndex, ValueBox<TPropertyValue>> IndexToOldValues { get; private set; }

        public Dictionary<HierarchicalIndex, RevisionInfo> IndexToOldRevisionInfos { get; set; }
    }

    /// <summary>
    /// The context of a change of a style property of document elements: the given elements or, if none
    /// are given, the selected ones. They are kept by index, taken before the first execution, so that
    /// redo and undo find them again after the layout changed.
    /// </summary>
    internal abstract class ChangeDocumentElementStylePropertyCommandContext<TElement, TProperty> : ChangeStyleCommandBaseContext<TProperty>
        where TElement : DocumentElement
    {
        private readonly IEnumerable<TElement> elements;

        private List<HierarchicalIndex> indices;

        protected ChangeDocumentElementStylePropertyCommandContext(RadDocument document, ValueBox<TProperty> newValue)
            : this(document, newValue, null)
        {
        }

        protected ChangeDocumentElementStylePropertyCommandContext(RadDocument document, ValueBox<TProperty> newValue, IEnumerable<TElement> elements)
            : base(document, newValue)
        {
            this.elements = elements;
        }

        protected abstract IEnumerable<TElement> GetSelectedDocumentElements();

        protected override void InitializeContextBeforeFirstExecute()
        {
            base.InitializeContextBeforeFirstExecute();
            this.indices = (this.elements ?? this.GetSelectedDocumentElements())
                .Select(element => HierarchicalIndex.GetHierarchicalIndexByBox(element.FirstLayoutBox, 0))
                .ToList();
        }

        /// <summary>
        /// The elements the command changes, found again by their indices.
        /// </summary>
        public IEnumerable<TElement> RestoreDocumentElementsFromIndices()
        {
            if (this.indices == null)
            {
                this.InitializeContextBeforeFirstExecute();
            }

            return this.indices.Select(index => index.GetElement<TElement>(this.Document)).ToList();
        }
    }
}
